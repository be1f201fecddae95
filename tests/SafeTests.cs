using System;
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;

// Job 16: safe dials, the globe combination and the safe door pieces, played by drags and clicks in a level.
public class SafeTests : LevelPuzzleTest
{
    // The gems around a dial, from 0 degrees on in steps of 45.
    static readonly string[] Gems = { "Red", "Pink", "Blue", "Green", "Orange", "Purple", "Yellow", "Cyan" };
    SpriteMask[] masks;

    // Presses on a circle round a centre at the first angle, moves round it through the others in
    // steps of 10 degrees, one a frame, and releases at the last.
    static void Turn(Vector3 centre, float radius, params float[] angles)
    {
        Func<float, Vector2> at = a => Camera.main.WorldToScreenPoint(centre + Quaternion.Euler(0f, 0f, a) * Vector3.right * radius);
        Host.Pointer(at(angles[0]));
        Host.PointerDown();
        Frames(1);
        for (int k = 1; k < angles.Length; k++)
        {
            int n = Mathf.CeilToInt(Mathf.Abs(angles[k] - angles[k - 1]) / 10f);
            for (int i = 1; i <= n; i++) { Host.Pointer(at(Mathf.Lerp(angles[k - 1], angles[k], (float)i / n))); Frames(1); }
        }
        Frames(2);
        Host.PointerUp();
        Frames(1);
    }

    // A safe as a level holds it: the dial (a 2D circle, turned by its drag event) with the gem
    // check trigger at its rim, the eight gems round it with their masks, and the paper over it.
    T Dial<T>(Func<T, UnityAction> drag) where T : MonoBehaviour
    {
        T dial = null;
        Build(() =>
        {
            GameObject safe = Clickable("Safe", new Vector3(0f, 0f, 8.5f), Root.transform);
            safe.GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 0.1f);
            GameObject d = Make("Dial", safe.transform);
            d.transform.position = new Vector3(0f, 0f, 8f);
            d.AddComponent<CircleCollider2D>().radius = 1f;
            dial = d.AddComponent<T>();
            UnityEventTools.AddPersistentListener(d.AddComponent<ObjectClickEvents>().onDrag, drag(dial));
            GameObject check = Clickable("RotateCheck", new Vector3(1.5f, 0f, 8f), d.transform);
            check.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
            check.GetComponent<BoxCollider>().isTrigger = true;
            check.AddComponent<Rigidbody>().isKinematic = true;
            check.AddComponent<OnTriggerEnterEvent>().otherName = "Gem";
            masks = new SpriteMask[8];
            BoxCollider[] colliders = new BoxCollider[8];
            for (int i = 0; i < 8; i++)
            {
                GameObject gem = Clickable("Gem", new Vector3(0f, 0f, 8f) + Quaternion.Euler(0f, 0f, 45f * i) * Vector3.right * 1.5f, safe.transform);
                (colliders[i] = gem.GetComponent<BoxCollider>()).size = Vector3.one * 0.5f;
                masks[i] = Make<SpriteMask>(Gems[i], gem.transform);
                masks[i].enabled = false;
            }
            dynamic s = dial;
            s.rotateCheck = check;
            s.masks = masks;
            s.colliders = colliders;
            s.background = Background.GetComponent<BoxCollider>();
            s.lvl = Level.instance;
            s.anim = safe.AddComponent<Animator>();
            s.Papir = Clickable("Paper", new Vector3(2f, -3f, 8f), Root.transform);
            s.PapirAnim = s.Papir.AddComponent<Animator>();
            s.OpenSef = Make("OpenSafe", Root.transform);
            s.OpenSef.SetActive(false);
        });
        return dial;
    }

    // Turns the dial from gem to gem, as the player does: press where it points, turn, release.
    static void DialGems(params float[] angles)
    {
        for (int i = 0; i < angles.Length; i++) { Turn(new Vector3(0f, 0f, 8f), 0.6f, i == 0 ? 0f : angles[i - 1], angles[i]); Wait(0.6f); }
    }

    [Fact]
    public void SefRotateGemsInTheirOrderOpenTheSafe()
    {
        SefRotate dial = Dial<SefRotate>(d => d.OnDrag);
        UnityEventTools.AddPersistentListener(dial.onFinish, Level.instance.FinishLevel);
        DialGems(0f, -90f, 45f, 90f, -45f, 135f, -135f, -180f);
        Wait(2f);
        Assert.True(dial.OpenSef.activeSelf);
        Assert.True(LevelFinished);
        NoExceptions();
    }

    [Fact]
    public void SefRotateLikovnoGemsInItsOrderOpenTheSafe()
    {
        SefRotateLikovno dial = Dial<SefRotateLikovno>(d => d.OnDrag);
        UnityEventTools.AddPersistentListener(dial.onFinishSafe, Level.instance.FinishLevel);
        DialGems(0f, 180f, 225f, 135f, 315f, 90f, 270f, 405f);
        Wait(2f);
        Assert.True(dial.OpenSef.activeSelf);
        Assert.True(LevelFinished);
        NoExceptions();
    }

    [Fact]
    public void SefRotateAGemOutOfOrderStartsAgain()
    {
        SefRotate dial = Dial<SefRotate>(d => d.OnDrag);
        DialGems(0f, 45f);
        Assert.True(Sound(SoundsController.SOUND_IDS.ERROR).isPlaying);
        Assert.All(masks, m => Assert.False(m.enabled));
        Assert.False(dial.OpenSef.activeSelf);
        NoExceptions();
    }
}
