/*
 * Builds single level props under the loaded level and drives them with the host's taps, drags,
 * frames and waits, checking positions, sounds, animator states and Level.doorOpened. Each test
 * assembles its objects inside Build, wires them with persistent UnityEvent listeners the way the
 * Inspector wires a level, and reads results from locals captured out of the lambda. The
 * constructor first clears the static selection and difference flags, because statics survive from
 * one test to the next. LevelPropMoverTests runs without the main scene, using its own perspective
 * camera.
 */
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using S = SoundsController.SOUND_IDS;

// Clocks, spot the difference and the level props, in the loaded level.
public class LevelPropTests : MainSceneTest
{
    public LevelPropTests()
    {
        // Statics as a fresh launch has them.
        AssetBar.selected = null;
        ClickedDifference.dot1 = ClickedDifference.dot2 = ClickedDifference.dot3 = ClickedDifference.dot4 = ClickedDifference.dot5 = false;
    }

    static Transform LevelRoot { get { return Level.instance.transform; } }
    static void On(UnityEvent e, UnityAction call) { UnityEventTools.AddPersistentListener(e, call); }
    /// <summary>
    /// Gets a sound's AudioSource from the scene's SoundsController by enum index, so playCount and
    /// isPlaying can be checked.
    /// </summary>
    static AudioSource Sound(S id) { return SoundsController.soundsController.GameSounds[(int)id].Clip; }
    static Vector2 ScreenAt(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    // A level object under the loaded level with ObjectClickEvents, as levels click them through TouchController.
    static ObjectClickEvents Prop(string name, Vector3 world, Transform parent = null)
    {
        // Props are parented to the level root unless another parent is given.
        return Clickable(name, world, parent ?? LevelRoot).AddComponent<ObjectClickEvents>();
    }

    // The level's background, which the asset bar and the mini-games check.
    static void Background() { Make<ObjectClickEvents>("Background", LevelRoot).gameObject.AddComponent<BackgroundController>(); }

    // An inventory slot on the main canvas for an item in the level; a tap selects it.
    static AssetBarItem Asset(string name, GameObject item, float x)
    {
        // Every call sets the LevelController's SelectStatePrefab again.
        LevelController.instance.SelectStatePrefab = Host.Prefab(() => { GameObject s = new GameObject("SelectState"); s.AddComponent<Image>(); return s; });
        // The slot and its item image are both 80×80 and centred at (x, 300) on the main canvas,
        // with the image as the slot's child.
        GameObject slot = UI(name + "Slot", MainScene.MainCanvas, new Vector2(x, 300f), new Vector2(80f, 80f));
        GameObject go = UI(name, slot.transform, new Vector2(x, 300f), new Vector2(80f, 80f));
        go.AddComponent<Image>();
        go.AddComponent<FadeInImage>();
        AssetBarItem asset = go.AddComponent<AssetBarItem>();
        asset.item = item;
        item.AddComponent<AssetItemMouseController>();
        // Tapping the image calls Select on the asset.
        On(go.AddComponent<UIObjectClickEvents>().onPointerClick, asset.Select);
        return asset;
    }

    [Fact]
    public void FindingTheFiveDifferencesFinishesTheLevel()
    {
        // The build is a lambda so it can run again for the later replay and again after the
        // restart.
        Func<ObjectClickEvents[]> build = () =>
        {
            ObjectClickEvents[] diffs = new ObjectClickEvents[5];
            Build(() =>
            {
                Background();
                GameObject game = Make("Differences", LevelRoot);
                // The picture is the game's first child, and the test reads it back later through
                // GetChild(0).
                Clickable("Picture", new Vector3(0f, 3f, 8f), game.transform).AddComponent<FiveDifferencesGameAnimation>().gameObject.AddComponent<Animator>();
                ClickedDifference checker = game.AddComponent<ClickedDifference>();
                checker.mainChecker = true;
                checker.level = Level.instance.gameObject;
                (checker.efekat1 = Make<ChangePositionsDeley>("Effect1", game.transform)).offsetPositions = new Vector3[3];
                (checker.efekat2 = Make<ChangePositionsDeley>("Effect2", game.transform)).offsetPositions = new Vector3[2];
                checker.efekat1.gameObject.SetActive(false);
                checker.efekat2.gameObject.SetActive(false);
                // Difference i sets dot i + 1 to true on the main checker.
                UnityAction<bool>[] found = { checker.setDot1, checker.setDot2, checker.setDot3, checker.setDot4, checker.setDot5 };
                for (int i = 0; i < 5; i++)
                    UnityEventTools.AddBoolPersistentListener((diffs[i] = Prop("Difference" + i, new Vector3(-2f + i, -1f, 8f), game.transform)).onClick, found[i], true);
            });
            return diffs;
        };
        ObjectClickEvents[] d = build();
        Animator picture = d[0].transform.parent.GetChild(0).GetComponent<Animator>();
        Click(picture.gameObject);
        // Clicking the picture must put its animator in the DifferencesPicturesAnimation state.
        Assert.Equal("DifferencesPicturesAnimation", picture.currentState);
        foreach (ObjectClickEvents diff in d) Click(diff.gameObject);
        Assert.False(Level.doorOpened);
        // The door opens only after a delay: it is shut right after the fifth find, and open with
        // the picture's collider off 2.1 s later.
        Wait(2.1f);
        Assert.True(Level.doorOpened);
        Assert.False(picture.GetComponent<BoxCollider>().enabled);

        // Three found, then the level restarted: the next visit needs all five again.
        Tap("PlayButton");
        d = build();
        for (int i = 0; i < 3; i++) Click(d[i].gameObject);
        Tap("RestartButton");
        d = build();
        Click(d[3].gameObject);
        Click(d[4].gameObject);
        Wait(2.1f);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void SwattingEveryFlyFinishesTheLevelAndFliesFaceWhereTheyFly()
    {
        GameObject[] flies = new GameObject[2];
        AssetBarItem swatter = null;
        GameObject swatterMove = null;
        Build(() =>
        {
            Background();
            MuvaChecker checker = Make<MuvaChecker>("FlyChecker", LevelRoot);
            checker.lvl = Level.instance;
            // The same swatter object is held by both the checker and the asset slot.
            checker.muhotepMove = swatterMove = Clickable("SwatterMove", new Vector3(0f, -3f, 8f), LevelRoot);
            checker.muhotepAsset = (swatter = Asset("Swatter", swatterMove, 100f)).gameObject;
            Transform swarm = Make("Swarm", LevelRoot).transform;
            swarm.position = new Vector3(1f, 0f, 8f);
            for (int i = 0; i < 2; i++)
            {
                // The flies sit at world x -0.5 and 2. minX takes each fly's local x under the
                // swarm at x = 1, which is -1.5 and 1.
                Muva fly = Prop("Fly" + i, new Vector3(-0.5f + 2.5f * i, 0f, 8f), swarm).gameObject.AddComponent<Muva>();
                fly.speed = 0.2f; fly.range = 0.3f;
                fly.minX = fly.transform.localPosition.x; fly.maxX = 4f; fly.minY = -4f; fly.maxY = 4f;
                // A click hides the fly first and then runs the checker, in the order the
                // listeners were added.
                UnityEventTools.AddBoolPersistentListener(fly.GetComponent<ObjectClickEvents>().onClick, (flies[i] = fly.gameObject).SetActive, false);
                On(fly.GetComponent<ObjectClickEvents>().onClick, checker.Check);
            }
            checker.muve = flies;
        });

        Frames(1);
        // After one frame, each fly's x scale must be positive.
        Assert.All(flies, f => Assert.True(f.transform.localScale.x > 0f));
        Click(swatter.gameObject);
        Click(flies[0]);
        Assert.False(Level.doorOpened);
        // After the first fly, the swatter stays selected.
        Assert.Equal(swatter.gameObject, AssetBar.selected);
        Click(flies[1]);
        Assert.True(Level.doorOpened);
        Assert.False(swatter.gameObject.activeInHierarchy);
        // The swatter's world object has been destroyed, which Unity's == reports as null.
        Assert.True(swatterMove == null);
        NoExceptions();
    }

    [Fact]
    public void TheFuelledMowerPushedAlongItsTrackCutsTheLawn()
    {
        Transform garden = null;
        Kosilica mower = null;
        SpriteRenderer sign = null;
        BoxCollider grass = null;
        AssetBarItem fuel = null;
        Build(() =>
        {
            Background();
            garden = Make("Garden", LevelRoot).transform;
            garden.position = new Vector3(-3f, 0f, 8f);
            // The grass trigger sits at garden x 3, which is world x 0, and starts disabled.
            grass = Clickable("KosilicaTrigger", garden.TransformPoint(new Vector3(3f, -2.06f, 0f)), garden).GetComponent<BoxCollider>();
            grass.isTrigger = true;
            grass.size = new Vector3(0.5f, 1f, 1f);
            grass.enabled = false;
            // The mower starts at garden-local x 1.44, which is world x -1.56.
            ObjectClickEvents ev = Prop("Kosilica", garden.TransformPoint(new Vector3(1.44f, -2.06f, 0f)), garden);
            mower = ev.gameObject.AddComponent<Kosilica>();
            (mower.Natpis = Make<SpriteRenderer>("Sign", garden)).color = new Color(1f, 1f, 1f, 0f);
            sign = mower.Natpis;
            mower.kosilicaTrigger = grass;
            mower.leaf = Host.Prefab(() => new GameObject("Leaf"));
            On(ev.onPressedEvent, mower.Press); On(ev.onRelesedEvent, mower.Release); On(ev.onClick, mower.Click);
            On(ev.onDrag, ev.gameObject.AddComponent<DragObject>().Draging);
            fuel = Asset("FuelAsset", Clickable("FuelCan", new Vector3(0f, 3f, 8f), LevelRoot), 100f);
            mower.aimc = fuel.item.GetComponent<AssetItemMouseController>();
            On(mower.aimc.onDestinationRelesed, mower.Fuel);
        });
        // The drag targets are at garden-local x 5.5 and 0.5, on the mower's row at y = -2.06.
        Vector2 right = ScreenAt(garden.TransformPoint(new Vector3(5.5f, -2.06f, 0f))), left = ScreenAt(garden.TransformPoint(new Vector3(0.5f, -2.06f, 0f)));

        // Without fuel it only coughs, and pushing it cuts nothing.
        Host.Drag(ScreenAt(mower.transform.position), right, 10);
        // Even a push past the end leaves the mower at local x 4.787 on the same row.
        Assert.Equal(4.787f, mower.transform.localPosition.x, 3);
        Assert.Equal(-2.06f, mower.transform.localPosition.y, 3);
        Assert.Equal(1, Sound(S.LAWNMOWER_NO_FUEL).playCount);
        Assert.Equal(0f, sign.color.a);

        // Selecting the fuel and then clicking the mower enables the grass trigger.
        Click(fuel.gameObject);
        Click(mower.gameObject);
        Assert.True(grass.enabled);
        // Three pushes, going left, right, then left.
        for (int i = 0; i < 3; i++) Host.Drag(ScreenAt(mower.transform.position), i % 2 == 0 ? left : right, 10);
        Assert.True(sign.color.a >= 1f);
        Assert.False(grass.enabled);
        // Three Leaf clones end up under the garden, matching three plays of the running sound.
        Assert.Equal(3, Array.FindAll(garden.GetComponentsInChildren<Transform>(), t => t.name == "Leaf(Clone)").Length);
        Assert.Equal(3, Sound(S.LAWNMOWER_RUNNING).playCount);
        Assert.False(Sound(S.LAWNMOWER_RUNNING).isPlaying);
        NoExceptions();
    }

    /// <summary>
    /// Passes when the two points lie within 1e-3 of each other.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, actual.ToString()); }

    /// <summary>
    /// Makes a clock face under the level root with Hours, Minutes and Seconds children, returned
    /// in that order.
    /// </summary>
    static Transform[] Hands(string clock)
    {
        Transform face = Make(clock, LevelRoot).transform;
        return new[] { Make("Hours", face).transform, Make("Minutes", face).transform, Make("Seconds", face).transform };
    }

    static void Shows(Transform hand, float clockwiseDegrees)
    {
        // A clockwise angle is a negative z rotation, so 15 minutes, at 90°, must match Euler z =
        // -90, within 0.1°.
        Assert.True(Quaternion.Angle(hand.localRotation, Quaternion.Euler(0f, 0f, -clockwiseDegrees)) < 0.1f, hand.parent.name + " " + hand.name);
    }

    [Fact]
    public void ClockHandsShowTheTimeAndTheClockTicksUntilTheLoadingScreenShows()
    {
        Transform[] plain = Hands("Clock"), anim = Hands("ClockAnim"), math = Hands("ClockMath");
        GameObject loading = Make("LoadingScreen");
        Build(() =>
        {
            loading.AddComponent<LoadingScreenHelper>();
            // The loading screen gets four parts with only Part3 off; turning Part3 on is what
            // should stop the tick.
            for (int i = 0; i < 4; i++) Make("Part" + i, loading.transform).SetActive(i != 3);
            Clock c = plain[0].parent.gameObject.AddComponent<Clock>();
            c.hoursArm = plain[0].gameObject; c.minutesArm = plain[1].gameObject; c.secondsArm = plain[2].gameObject;
            ClockAnim a = anim[0].parent.gameObject.AddComponent<ClockAnim>();
            a.hours = anim[0]; a.minutes = anim[1]; a.seconds = anim[2];
            ClockMath m = math[0].parent.gameObject.AddComponent<ClockMath>();
            m.hourArm = math[0].gameObject; m.minuteArm = math[1].gameObject; m.secondArm = math[2].gameObject;
        });

        DateTime now;
        // Reads the time and runs a frame, repeating until the second did not change during the
        // frame, so now matches what the hands were set to.
        do { now = DateTime.Now; Frames(1); } while (DateTime.Now.Second != now.Second);
        foreach (Transform[] hands in new[] { plain, anim, math })
        {
            // Minutes and seconds both use 6° per unit, so 30 s gives 180°.
            Shows(hands[1], now.Minute * 6f);
            Shows(hands[2], now.Second * 6f);
        }
        // Only ClockAnim's hour hand is checked, at 30° per whole hour; for example 15 h gives
        // 450°, which is the same rotation as 90°.
        Shows(anim[0], now.Hour * 30f);
        while (DateTime.Now.Second == now.Second) Frames(1);
        // One frame after the second changes, the tick sound must be playing.
        Frames(1);
        Assert.True(Sound(S.ART_CLOCK).isPlaying);
        // Activating Part3 must stop the tick by the next frame.
        loading.transform.GetChild(3).gameObject.SetActive(true);
        Frames(1);
        Assert.False(Sound(S.ART_CLOCK).isPlaying);
        NoExceptions();
    }

    [Fact]
    public void TheCoolerSlidesOnItsRailAndBubblesTheWoodpeckerPecksInBurstsAndTheAtlasOpens()
    {
        Aparat cooler = null;
        AudioSource pecks = null;
        Animator atlas = null;
        GameObject atlasButton = null, rat = null;
        BoxCollider2D page = null;
        AssetBarItem cheese = null;
        Build(() =>
        {
            Transform room = Make("Room", LevelRoot).transform;
            room.position = new Vector3(0f, 0f, 8f);
            ObjectClickEvents ev = Prop("Cooler", new Vector3(0.5f, -0.74f, 8f), room);
            cooler = ev.gameObject.AddComponent<Aparat>();
            cooler.bubble = Make<ParticleSystem>("Bubbles", room);
            // Bubbles are set to start 0.3 s after the press.
            cooler.timeBubbles = 0.3f;
            On(ev.onPressedEvent, cooler.Press);
            On(ev.onDrag, ev.gameObject.AddComponent<DragObject>().Draging);
            Detlic bird = Make<Animator>("Woodpecker", room).gameObject.AddComponent<Detlic>();
            // The first burst comes 0.1 s after start, with three hits and 1 s between bursts.
            bird.DelayFromStart = 0.1f; bird.timesToHit = 3; bird.timeToDelay = 1f;
            On(bird.OnHitWood, (pecks = Make<AudioSource>("Pecks", room)).Play);
            atlas = Make<Animator>("Atlas", room);
            AtlasAnimationCall call = (atlasButton = Clickable("AtlasButton", new Vector3(-1.5f, 2f, 8f), room)).AddComponent<AtlasAnimationCall>();
            call.atlas = atlas.gameObject;
            (page = (call.background = Make("AtlasPage", room)).AddComponent<BoxCollider2D>()).enabled = false;
            page.transform.position = new Vector3(0f, 2f, 9f);
            page.size = new Vector2(4f, 1f);
            On(page.gameObject.AddComponent<ObjectClickEvents2D>().onClick, call.Close);
            rat = Prop("Rat", new Vector3(1.5f, 2f, 8f), room).gameObject;
            On(rat.GetComponent<ObjectClickEvents>().onClick, rat.AddComponent<MisZvukHelper>().CheckIfSelected);
            Background();
            cheese = Asset("Cheese", Clickable("CheeseItem", new Vector3(0f, -3f, 8f), room), 200f);
        });

        // Waits are measured from start so the bubble check lands 0.8 s after the drag began.
        float start = Time.time;
        Host.Drag(ScreenAt(cooler.transform.position), ScreenAt(new Vector3(2.5f, 1f, 8f)));
        // The cooler only slides along its row: it ends at local (1.11, -0.74) even though the
        // pointer went further right and upward.
        Near(new Vector3(1.11f, -0.74f, 0f), cooler.transform.localPosition);
        Assert.Equal(1, Sound(S.MOVING_WATERCOOLER).playCount);
        Wait(start + 0.8f - Time.time);
        Assert.True(cooler.bubble.isPlaying);
        // There are three pecks by 0.8 s and six after another 1.7 s.
        Assert.Equal(3, pecks.playCount);
        Assert.Equal("Detlic", pecks.transform.parent.Find("Woodpecker").GetComponent<Animator>().currentState);
        Assert.Equal(1, Sound(S.WOODPECKER_3X).playCount);
        Wait(1.7f);
        Assert.Equal(6, pecks.playCount);

        Click(atlasButton);
        Assert.False(atlasButton.activeSelf);
        Assert.Equal("OpenAtlas", atlas.currentState);
        Click(page.gameObject);
        // Closing through the page shows the button again and disables the page collider.
        Assert.True(atlasButton.activeSelf && !page.enabled);
        Assert.Equal("OpenAtlasBack", atlas.currentState);

        Click(rat);
        Assert.Equal(1, Sound(S.RAT_SQUEAK).playCount);
        // Selecting the cheese turns the rat's collider off.
        Click(cheese.gameObject);
        Assert.False(rat.GetComponent<BoxCollider>().enabled);
        NoExceptions();
    }

    [Fact]
    public void TheLensMovesTheBackgroundAndTheMeterStripScrollsAndWraps()
    {
        GameObject lens = null, meter = null;
        Transform background = null, strip = null;
        Build(() =>
        {
            ObjectClickEvents ev = Prop("Lens", new Vector3(0f, -2f, 8f));
            On(ev.onDrag, (lens = ev.gameObject).AddComponent<DragObject>().Draging);
            BackgroundZoom zoom = Make<BackgroundZoom>("Background", LevelRoot);
            zoom.lupa = lens;
            zoom.pomeraj = 2f;
            background = zoom.transform;
            ObjectClickEvents m = Prop("Meter", new Vector3(0f, 2f, 8f));
            Strujomer s = (meter = m.gameObject).AddComponent<Strujomer>();
            strip = (s.traka = Make("Strip", meter.transform)).transform;
            // The strip is set up with speed 1, obrtY 1, limits of ±0.9 and rotationScale1 0.4.
            s.brzina = 1f; s.obrtY = 1f; s.localUp = 0.9f; s.localDown = -0.9f; s.rotationScale1 = 0.4f;
            On(m.onPressedEvent, s.Clicked);
            On(m.onDrag, s.DragingUpDown);
        });

        Host.Drag(ScreenAt(lens.transform.position), ScreenAt(new Vector3(1f, -1.5f, 8f)));
        // Moving the lens from (0, -2) to (1, -1.5) must leave the background at (-2, 3).
        Near(new Vector3(-2f, 3f, 0f), background.position);
        Host.Drag(ScreenAt(meter.transform.position), ScreenAt(new Vector3(0f, 1.5f, 8f)));
        // Dragging the meter down by 0.5 moves the strip to local y -0.5 and scales it to 0.8.
        Assert.Equal(-0.5f, strip.localPosition.y, 3);
        Assert.Equal(0.8f, strip.localScale.y, 3);
        Host.Drag(ScreenAt(meter.transform.position), ScreenAt(new Vector3(0f, 0.5f, 8f)), 10);
        // A further, stepped drag down must wrap the strip to a position above zero.
        Assert.True(strip.localPosition.y > 0f);
        NoExceptions();
    }
}

// The movers: an object walks to the clicked point, and dragged objects follow the pointer.
public class LevelPropMoverTests : GameTest
{
    [Fact]
    public void MoversWalkToTheClickAndFollowTheDrag()
    {
        GameObject walker = null, cube = null, other = null;
        Build(() =>
        {
            // The camera is perspective here, so screen points come from WorldToScreenPoint at
            // each object's depth.
            MainCamera().orthographic = false;
            walker = Make("Walker");
            walker.transform.position = new Vector3(0f, -3f, 5f);
            walker.AddComponent<moveOnMouseClick>();
            cube = Clickable("Cube", new Vector3(2f, 0f, 2f));
            UnityEventTools.AddPersistentListener(cube.AddComponent<ObjectClickEvents>().onDrag, cube.AddComponent<Test>().OnObjectDrag);
            other = Clickable("Other", new Vector3(-2f, 0f, 2f));
            other.GetComponent<BoxCollider>().isTrigger = true;
            other.AddComponent<TestScript>().drugaKocka = cube;
        });
        Camera c = Camera.main;
        // The tap aims at world (-3, -3, 5) on the walker's plane; after 2 s the walker must be at
        // x -2.5 and still at z 5.
        Host.Tap(c.WorldToScreenPoint(new Vector3(-3f, -3f, 5f)));
        Wait(2f);
        Assert.Equal(-2.5f, walker.transform.position.x, 1);
        Assert.Equal(5f, walker.transform.position.z, 1);

        Host.Drag(c.WorldToScreenPoint(cube.transform.position), c.WorldToScreenPoint(new Vector3(3f, -1f, 2f)));
        Assert.Equal(3f, cube.transform.position.x, 2);
        Assert.Equal(-1f, cube.transform.position.y, 2);
        // Dragging the trigger Other onto the cube must write Cube to the host log.
        Host.Drag(c.WorldToScreenPoint(other.transform.position), c.WorldToScreenPoint(cube.transform.position));
        Frames(2);
        Assert.Contains("Cube", Host.Log);
        NoExceptions();
    }
}
