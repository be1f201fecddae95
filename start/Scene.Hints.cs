using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;

// Hints: each blank level carries its background and a HintWithAssets with one step. The background
// lies behind the level, tagged "Background", with a collider that a drag pans the camera over. The
// step sends the level's hint pointer from its start to the hint target; tapping the target does it.
public static partial class MainScene
{
    static partial void BuildHints(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        // The level hint texts that the language file sets.
        TextHints texts = Panel("HintTexts", LevelUI.transform).AddComponent<TextHints>();
        texts.txts = new UnityEngine.UI.Text[8];
        for (int i = 0; i < 8; i++) texts.txts[i] = Text("HintText" + i, texts.transform, "");

        // Level 99's skip reaches into children of its own prefab that a blank level lacks, so it keeps none.
        for (int id = 0; id < 99; id++)
        {
            GameObject root = Resources.Load<GameObject>(id.ToString());
            if (root.GetComponent<HintWithAssets>() != null) continue;
            Host.Prefab(() => { HintStep(root); return root; });
        }
    }

    static void HintStep(GameObject root)
    {
        GameObject background = Child(root, "Background");
        background.tag = "Background";
        background.transform.localPosition = new Vector3(0f, 0f, 16f);
        background.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.1f);
        background.AddComponent<ObjectClickEvents>();
        BackgroundController bc = background.AddComponent<BackgroundController>();

        GameObject start = Child(root, "HintStart");
        start.transform.localPosition = new Vector3(4f, -6f, 8f);
        GameObject target = Child(root, "HintTarget");
        target.transform.localPosition = new Vector3(4f, -8f, 8f);
        target.AddComponent<BoxCollider>();

        GameObject pointerGo = Child(root, "HintPointer");
        PointerMove pointer = pointerGo.AddComponent<PointerMove>();
        Child(pointerGo, "Hand").AddComponent<SpriteRenderer>();
        pointer.sr1 = Blank("PointerReleased");
        pointer.sr2 = Blank("PointerPressed");
        pointerGo.SetActive(false);

        HintWithAssets hint = root.AddComponent<HintWithAssets>();
        hint.bc = bc;
        hint.steps = new[] { new UnityEngine.Events.UnityEvent() };
        hint.stepsHint = new[] { 0 };
        hint.stepObject = new GameObject[1];
        UnityEventTools.AddObjectPersistentListener<Transform>(hint.steps[0], pointer.SetStartTransform, start.transform);
        UnityEventTools.AddObjectPersistentListener<Transform>(hint.steps[0], pointer.StartPos, start.transform);
        UnityEventTools.AddObjectPersistentListener<Transform>(hint.steps[0], pointer.SetDestinationTransform, target.transform);

        ObjectClickEvents targetClick = target.AddComponent<ObjectClickEvents>();
        UnityEventTools.AddIntPersistentListener(targetClick.onClick, hint.SetStepDone, 0);
        UnityEventTools.AddPersistentListener(targetClick.onClick, pointer.FadeOutDelay);
    }
}
