/*
 * Builds safe puzzles in a level and plays them as a player would. There is a dial turned gem to
 * gem by circular drags, a globe turned right and left, door pieces clicked and dragged onto
 * slots, and style plates clicked to open the safe and show a key. Turn moves the pointer round
 * Centre, and DialGems chains such turns between gem angles. Dial builds either dial type and
 * fills their shared fields through dynamic. The constructor runs before each test, because xUnit
 * makes a new instance per test, so it resets the statics every time. masks, safeSprite and
 * safeOpen are filled by the builders and read by the asserts.
 */
using System;
using System.Reflection;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;

// Safe dials, the globe combination and the safe door pieces, played by drags and clicks in a level.
public class SafeTests : LevelPuzzleTest
{
    static readonly Vector3 Centre = new Vector3(0f, 0f, 8f);
    SpriteMask[] masks;
    SpriteRenderer safeSprite;
    /// <summary>
    /// The sprite is compared by reference, so the asserts need this same instance.
    /// </summary>
    readonly Sprite safeOpen = MainScene.Blank("SafeOpen");

    // The safe door pieces count in statics that outlive a level, as in Unity; each test starts them at zero.
    public SafeTests()
    {
        MovePeaces.counter = 0;
        KeyIsClicked.keyIsClicked = false;
        // RotateOnMouseClick's counter is a private static and can only be reset through
        // reflection.
        typeof(RotateOnMouseClick).GetField("counter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
    }

    // Presses on a circle round the centre at the first angle, moves round through the others,
    // 10 degrees a frame, and releases at the last.
    static void Turn(float radius, params float[] angles)
    {
        // Maps an angle in degrees to the screen point at that radius round Centre. At radius 0.6,
        // 90 degrees gives world (0, 0.6, 8).
        Func<float, Vector2> at = a => Camera.main.WorldToScreenPoint(Centre + Quaternion.Euler(0f, 0f, a) * Vector3.right * radius);
        Host.Pointer(at(angles[0]));
        Host.PointerDown();
        for (int k = 1; k < angles.Length; k++)
            for (float a = angles[k - 1]; a != angles[k]; a = Mathf.MoveTowards(a, angles[k], 10f)) { Frames(1); Host.Pointer(at(a)); }
        Host.Pointer(at(angles[angles.Length - 1]));
        // The pointer rests on the last point for three frames before the release.
        Frames(3);
        Host.PointerUp();
        Frames(1);
    }

    // A safe as a level holds it: the dial (a 2D circle turned by its drag event) with the gem check
    // trigger at its rim, the gems round it from 0 degrees in steps of 45 with their masks, the paper.
    T Dial<T>(Func<T, UnityAction> drag, Func<T, UnityEvent> onFinish) where T : MonoBehaviour
    {
        T dial = null;
        Build(() =>
        {
            // The safe sits at z 8.5, behind the dial at z 8.
            GameObject safe = Solid("Safe", Root.transform, new Vector3(0f, 0f, 8.5f), Vector2.one * 4f);
            GameObject d = Make("Dial", safe.transform);
            d.transform.position = Centre;
            d.AddComponent<CircleCollider2D>().radius = 1f;
            dial = d.AddComponent<T>();
            UnityEventTools.AddPersistentListener(d.AddComponent<ObjectClickEvents>().onDrag, drag(dial));
            UnityEventTools.AddPersistentListener(onFinish(dial), Level.instance.FinishLevel);
            // The check is a child of the dial at its rim 1.5 out, so it turns with the dial over
            // the gems.
            GameObject check = Solid("RotateCheck", d.transform, new Vector3(1.5f, 0f, 8f), Vector2.one * 0.3f, true);
            check.AddComponent<OnTriggerEnterEvent>().otherName = "Gem";
            string[] gems = { "Red", "Pink", "Blue", "Green", "Orange", "Purple", "Yellow", "Cyan" };
            masks = new SpriteMask[8];
            BoxCollider[] colliders = new BoxCollider[8];
            for (int i = 0; i < 8; i++)
            {
                // Gem i lies 1.5 from the centre at 45 * i degrees: gem 0 at the right, gem 2 at
                // the top, gem 6 at 270 degrees.
                GameObject gem = Solid("Gem", safe.transform, Centre + Quaternion.Euler(0f, 0f, 45f * i) * Vector3.right * 1.5f, Vector2.one * 0.5f);
                colliders[i] = gem.GetComponent<BoxCollider>();
                masks[i] = Make<SpriteMask>(gems[i], gem.transform);
                masks[i].enabled = false;
            }
            // dynamic is used because T is only known to be a MonoBehaviour. Every member set
            // below must exist on the dial type, or the runtime binder throws.
            dynamic s = dial;
            s.rotateCheck = check;
            s.masks = masks;
            s.colliders = colliders;
            s.background = Background.GetComponent<BoxCollider>();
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
        // Each turn starts at the previous gem's angle, at radius 0.6 inside the dial's collider
        // of radius 1.
        for (int i = 0; i < angles.Length; i++) { Turn(0.6f, i == 0 ? 0f : angles[i - 1], angles[i]); Wait(0.6f); }
    }

    [Fact]
    public void SefRotateGemsInTheirOrderOpenTheSafe()
    {
        SefRotate dial = Dial<SefRotate>(d => d.OnDrag, d => d.onFinish);
        // -90 is the same place as gem 6 at 270, and -180 the same as gem 4.
        DialGems(0f, -90f, 45f, 90f, -45f, 135f, -135f, -180f);
        AssertLevelFinishes();
        Assert.True(dial.OpenSef.activeSelf);
    }

    [Fact]
    public void SefRotateLikovnoGemsInItsOrderOpenTheSafe()
    {
        SefRotateLikovno dial = Dial<SefRotateLikovno>(d => d.OnDrag, d => d.onFinishSafe);
        // 405 is one full turn past gem 1.
        DialGems(0f, 180f, 225f, 135f, 315f, 90f, 270f, 405f);
        AssertLevelFinishes();
        Assert.True(dial.OpenSef.activeSelf);
    }

    [Fact]
    public void SefRotateAGemOutOfOrderStartsAgain()
    {
        SefRotate dial = Dial<SefRotate>(d => d.OnDrag, d => d.onFinish);
        // Going from gem 0 straight to gem 1 is out of order: the test expects the error sound and
        // every mask off.
        DialGems(0f, 45f);
        Assert.True(Sound(SoundsController.SOUND_IDS.ERROR).isPlaying);
        Assert.All(masks, m => Assert.False(m.enabled));
        Assert.False(dial.OpenSef.activeSelf);
        NoExceptions();
    }

    // The globe as a level holds it: turned by its press, drag and release events; its tooth (the
    // Grinic trigger) at the top; the marker on the left and the grinic at the bottom. It is turned
    // right once, then left three times.
    Grinic GlobeTurnedRightOnceLeftThrice()
    {
        Grinic g = null;
        Build(() =>
        {
            GameObject game = Make("GlobeGame", Root.transform);
            game.AddComponent<Animator>();
            GameObject scene = Solid("GlobeScene", game.transform, new Vector3(0f, 0f, 8.6f), Vector2.one * 4f);
            ObjectClickEvents globe = Touchable("Globe", Make("Stand", scene.transform).transform, Centre, 2f);
            GlobusRotaton rot = globe.gameObject.AddComponent<GlobusRotaton>();
            UnityEventTools.AddPersistentListener(globe.onPressedEvent, rot.Clicked);
            UnityEventTools.AddPersistentListener(globe.onDrag, rot.Presed);
            UnityEventTools.AddPersistentListener(globe.onRelesedEvent, rot.RotationBackToFirstPosition);
            // The tooth is a child of the globe, so it turns with it.
            g = Solid("Tooth", globe.transform, new Vector3(0f, 1.2f, 8f), Vector2.one * 0.2f, true).AddComponent<Grinic>();
            g.marker = Solid("Marker", scene.transform, new Vector3(-1.2f, 0f, 8f), Vector2.one * 0.4f);
            g.grinic = Solid("Grinic", scene.transform, new Vector3(0f, -1.2f, 8f), Vector2.one * 0.4f);
            g.globus = globe.gameObject;
            g.globusScene = scene;
            g.background = Background.gameObject;
            g.level = Root;
            g.pointer = Make("Arrow", scene.transform);
            g.lines = new[] { Make("Line1", scene.transform), Make("Line2", scene.transform), Make("Line3", scene.transform) };
            foreach (GameObject l in g.lines) l.SetActive(false);
        });
        Turn(0.5f, 0f, 175f);
        Wait(1.5f);
        // -890 degrees is just under two and a half turns the other way.
        Turn(0.5f, 0f, -890f);
        Wait(1.5f);
        return g;
    }

    [Fact]
    public void GrinicRightOnceLeftThreeTimesRightTwiceFinishesTheLevel()
    {
        Grinic g = GlobeTurnedRightOnceLeftThrice();
        // 535 degrees is one full turn plus 175.
        Turn(0.5f, 0f, 535f);
        AssertLevelFinishes();
        Assert.All(g.lines, l => Assert.True(l.activeSelf));
    }

    [Fact]
    public void GrinicATurnTheWrongWayInTheLastMoveStartsAgain()
    {
        Grinic g = GlobeTurnedRightOnceLeftThrice();
        // The last move goes back from 175 to -170 before going on to 535, so it includes a turn
        // the wrong way.
        Turn(0.5f, 0f, 175f, -170f, 535f);
        Wait(3f);
        Assert.All(g.lines, l => Assert.False(l.activeSelf));
        Assert.False(LevelFinished);
        NoExceptions();
    }

    [Fact]
    public void GlobusRotaton1DraggedRightAboveTheCentreTurnsClockwise()
    {
        Build(() =>
        {
            ObjectClickEvents globe = Touchable("Globe", Root.transform, Centre, 2f);
            GlobusRotaton1 rot = globe.gameObject.AddComponent<GlobusRotaton1>();
            rot.speed = 30f;
            UnityEventTools.AddPersistentListener(globe.onPressedEvent, rot.Pressed);
            UnityEventTools.AddPersistentListener(globe.onDrag, rot.Rotation);
        });
        // The drag runs left to right at y 0.5, above the centre. A clockwise turn leaves z
        // between 180 and 359.
        Host.Drag(Camera.main.WorldToScreenPoint(new Vector3(-0.5f, 0.5f, 8f)), Camera.main.WorldToScreenPoint(new Vector3(0.5f, 0.5f, 8f)));
        Assert.InRange(Find("Globe").transform.eulerAngles.z, 180f, 359f);
        NoExceptions();
    }

    [Fact]
    public void MovePeacesTurnOnAClickAndFourPlacedFinishTheLevel()
    {
        GameObject box = null;
        Build(() =>
        {
            box = Make("Box", Root.transform);
            GameObject keypad = Make("KeyPad", box.transform);
            keypad.AddComponent<Animator>();
            Make<CallAnimationPuzzleGame>("Caller", Root.transform).puzzle = keypad;
            Transform pieces = Make("Pieces", keypad.transform).transform;
            for (int i = 0; i < 4; i++)
            {
                GameObject piece = Make("P" + i, pieces);
                // Pieces lie at x -1.2, -0.4, 0.4 and 1.2, below the centre. The slots mirror that
                // order above it, so slot i is across from piece 3 - i.
                piece.transform.position = new Vector3(-1.2f + 0.8f * i, -1.5f, 5.1f);
                piece.AddComponent<BoxCollider2D>().size = Vector2.one * 0.5f;
                piece.AddComponent<Rigidbody2D>().isKinematic = true;
                piece.AddComponent<MovePeaces>();
                // The slot shares its piece's name, but it is a direct child of Root.
                // Root.transform.Find("P" + i) below therefore finds the slot, not the piece.
                GameObject slot = Make("P" + i, Root.transform);
                slot.transform.position = new Vector3(1.2f - 0.8f * i, 1.2f, 5.1f);
                slot.AddComponent<BoxCollider2D>().isTrigger = true;
            }
        });
        Transform pieces = box.transform.Find("KeyPad/Pieces");
        // A click turns the piece a quarter turn, to 90 degrees.
        Click(pieces.GetChild(0).gameObject);
        Assert.Equal(90f, pieces.GetChild(0).eulerAngles.z, 1);
        for (int i = 0; i < 4; i++)
            Host.Drag(Host.ScreenPointOf(pieces.GetChild(i).gameObject), Host.ScreenPointOf(Root.transform.Find("P" + i).gameObject));
        AssertLevelFinishes();
        Assert.False(box.activeSelf);
    }

    // The safe with its style plates, each turning the pointer and checking its style on a click,
    // and the key inside it, that opens the door.
    void StyleSafe()
    {
        Build(() =>
        {
            GameObject game = Clickable("SafeGame", new Vector3(0f, 0f, 8.6f), Root.transform);
            game.AddComponent<Animator>();
            game.AddComponent<ChildColliderController>();
            ObjectClickEvents key = Touchable("Key", Make("Inside", game.transform).transform, new Vector3(0f, -1.5f, 8f));
            KeyIsClicked door = Make<KeyIsClicked>("DoorLock", Root.transform);
            door.finish = Root;
            OnClick(key, door.OpenDoorOnClick);
            // The key starts hidden and is expected to show only when the right style opens the
            // safe.
            key.gameObject.SetActive(false);
            safeSprite = Make<SpriteRenderer>("SafeSprite", game.transform);
            string[] styles = { "Gothic", "Baroque", "Cubism" };
            for (int i = 0; i < styles.Length; i++)
            {
                ObjectClickEvents plate = Touchable(styles[i], game.transform, new Vector3(-1f + i, 1.5f, 8f));
                RotateOnMouseClick r = plate.gameObject.AddComponent<RotateOnMouseClick>();
                r.pointer = Make("Pointer" + i, game.transform).transform;
                r.safe = safeSprite.gameObject;
                r.background = Make("Dim" + i, game.transform);
                r.safeOpen = safeOpen;
                r.key1 = key.gameObject;
                // Each plate passes its own style name to Check on a click.
                OnClick(plate, r.Check, styles[i]);
            }
        });
    }

    [Fact]
    public void RotateOnMouseClickGothicOpensTheSafeAndItsKeyOpensTheDoor()
    {
        StyleSafe();
        Click("Gothic");
        Frames(1);
        Assert.Same(safeOpen, safeSprite.sprite);
        Click("Key");
        AssertLevelFinishes();
        // The key's click is spent: the restarted level with its door lock does not finish by itself.
        Tap("RestartButton");
        Frames(2);
        // Rebuilds only a door lock in the restarted level, to show it does not finish without a
        // new key click.
        Build(() => Make<KeyIsClicked>("DoorLock", Level.instance.transform).finish = Level.instance.gameObject);
        Wait(3f);
        Assert.False(Level.doorOpened);
        Assert.False(LevelFinished);
        NoExceptions();
    }

    [Fact]
    public void RotateOnMouseClickAnotherStyleLeavesTheSafeShut()
    {
        StyleSafe();
        Click("Baroque");
        Frames(2);
        Assert.NotSame(safeOpen, safeSprite.sprite);
        // Transform.Find also reaches inactive children, so it can read the hidden key where
        // GameObject.Find could not.
        Assert.False(Find("SafeGame").transform.Find("Inside/Key").gameObject.activeSelf);
        NoExceptions();
    }
}
