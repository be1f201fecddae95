using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;

// Puzzle pieces for the level tests of the main scene: objects under the loaded level at z = 8 in
// front of the main camera, their click events wired as the Inspector holds them, and strokes of
// the pointer through world points.
static class PuzzleParts
{
    public static GameObject Piece(string name, float x, float y, Transform parent = null, float size = 1f)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent ?? Level.instance.transform, false);
        go.transform.position = new Vector3(x, y, 8f);
        go.AddComponent<BoxCollider>().size = Vector3.one * size;
        return go;
    }

    public static ObjectClickEvents Events(GameObject go, UnityAction press, UnityAction drag, UnityAction release, UnityAction click = null)
    {
        ObjectClickEvents e = go.AddComponent<ObjectClickEvents>();
        if (press != null) UnityEventTools.AddPersistentListener(e.onPressedEvent, press);
        if (drag != null) UnityEventTools.AddPersistentListener(e.onDrag, drag);
        if (release != null) UnityEventTools.AddPersistentListener(e.onRelesedEvent, release);
        if (click != null) UnityEventTools.AddPersistentListener(e.onClick, click);
        return e;
    }

    public static Vector2 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    // Presses on the first point and moves the pointer through the others in steps of 0.1.
    public static void Stroke(bool release, params Vector3[] points)
    {
        Host.Pointer(Screen(points[0]));
        Host.PointerDown();
        Host.Frame();
        for (int i = 1; i < points.Length; i++)
        {
            int n = Mathf.CeilToInt(Vector3.Distance(points[i - 1], points[i]) / 0.1f);
            for (int s = 1; s <= n; s++) { Host.Pointer(Screen(Vector3.Lerp(points[i - 1], points[i], (float)s / n))); Host.Frame(); }
        }
        if (release) { Host.PointerUp(); Host.Frame(); }
    }

    // The level's hint steps, as a level that uses HintWithAssets holds them (one hint each).
    public static HintWithAssets Hints(int steps)
    {
        HintWithAssets hint = Level.instance.gameObject.AddComponent<HintWithAssets>();
        hint.steps = new UnityEvent[steps];
        for (int i = 0; i < steps; i++) hint.steps[i] = new UnityEvent();
        hint.stepsHint = new int[steps];
        hint.stepObject = new GameObject[steps];
        return hint;
    }

    public static int Played(SoundsController.SOUND_IDS id) { return SoundsController.soundsController.GameSounds[(int)id].Clip.playCount; }
}
