/*
 * Exercises the scene event components by wiring persistent UnityEvent listeners inside Build
 * callbacks, the way the Inspector would. Each test then drives the scene with clicks, pointer
 * moves, taps and timed waits, and asserts on active flags, animator states, colours, materials
 * and mesh counts. A listener bound to AudioSource.Play acts as a counter, and its playCount tells
 * how many times an event fired. SceneEventTests runs inside the main scene, and
 * SceneEventRuleTests builds bare objects on GameTest. Every test ends with NoExceptions, so any
 * exception raised along the way fails it.
 */
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// The scene event helpers, wired as a level wires them in the Inspector.
public class SceneEventTests : MainSceneTest
{
    [Fact]
    public void AClickRelayRunsADelayedHelperAndATriggerRelayFiresOnTheNamedObjectOnly()
    {
        // The objects are created inside the Build lambda, so they are kept in these locals for
        // the steps and asserts that follow Build.
        GameObject lever = null, key = null, lamp = null;
        Build(() =>
        {
            lever = Clickable("Lever", new Vector3(0f, 1.5f, 8f));
            ObjectFunctions fn = lever.AddComponent<ObjectFunctions>();
            fn.delay = 0.5f;
            // Key is created inline as the listener's argument, so each click passes it to
            // ActivateObjectDelay, which runs with the 0.5 s delay set just above.
            UnityEventTools.AddObjectPersistentListener(lever.AddComponent<ObjectClickEvents>().onClick, fn.ActivateObjectDelay, key = Clickable("Key", new Vector3(0f, -1.5f, 8f)));
            // Key starts inactive, because its later activation is what the test observes.
            key.SetActive(false);
            // Stone sits at the same point as Key and Zone but is not named "Key", so its overlap
            // with the zone must not light the lamp.
            Clickable("Stone", new Vector3(0f, -1.5f, 8f));
            GameObject zone = Clickable("Zone", new Vector3(0f, -1.5f, 8f));
            zone.GetComponent<BoxCollider>().isTrigger = true;
            OnTriggerEnterEvent relay = zone.AddComponent<OnTriggerEnterEvent>();
            relay.otherName = "Key";
            // Lamp starts hidden, and the relay passes true to SetActive when an object named Key
            // enters the zone.
            UnityEventTools.AddBoolPersistentListener(relay.onOtherEnter, (lamp = Make("Lamp")).SetActive, true);
            lamp.SetActive(false);
        });

        Click(lever);
        Frames(5);
        // Five frames in, the 0.5 s delay has not elapsed, and the lamp staying off shows that
        // Stone's overlap with the trigger did not fire the relay.
        Assert.False(key.activeSelf || lamp.activeSelf);
        Wait(0.5f);
        // Once Key appears inside Zone, the relay fires, so both flags turn true together.
        Assert.True(key.activeSelf && lamp.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void DelayedHelpersActHideDestroyAndRepeatAfterTheirDelays()
    {
        // Waits in this test add up: the checks fall at 0.35 s, 0.6 s and 1.6 s after Build.
        GameObject hidden = null, gone = null, animated = null, selfOff = null, selfOn = null;
        GameObject[] fx = null;
        AudioSource beforePlay = null, ticks = null;
        Build(() =>
        {
            OnStart start = Make<OnStart>("Starter");
            // One DestroyAndDeactivateDelay with a 0.5 s delay serves two listeners: one hides
            // Hidden and the other destroys Gone.
            DestroyAndDeactivateDelay dd = start.gameObject.AddComponent<DestroyAndDeactivateDelay>();
            dd.delay = 0.5f;
            UnityEventTools.AddObjectPersistentListener(start.onStart, dd.DeactivateWithDelay, hidden = Make("Hidden"));
            UnityEventTools.AddObjectPersistentListener(start.onStart, dd.DestroyWithDelay, gone = Make("Gone"));
            SetActiveAndFasleDelay sa = start.gameObject.AddComponent<SetActiveAndFasleDelay>();
            sa.delayTime = 0.25f;
            sa.nameOfTheAnimation = "Open";
            (sa.gObject = animated = Make("Animated")).AddComponent<Animator>();
            UnityEventTools.AddPersistentListener(start.onStart, sa.AnimationDisableObject);
            EffectActivator effects = start.gameObject.AddComponent<EffectActivator>();
            effects.effects = fx = new[] { Make("Spark"), Make("Smoke") };
            // Each effect has its own switch-on delay, paired by index: Spark at 0.1 s and Smoke
            // at 0.2 s.
            effects.turnOnDeley = new[] { 0.1f, 0.2f };
            UnityEventTools.AddPersistentListener(start.onStart, effects.StartEffects);
            ObjectFunctions off = Make<ObjectFunctions>("SelfOff"), on = Make<ObjectFunctions>("SelfOn");
            UnityEventTools.AddFloatPersistentListener(start.onStart, off.DectivateSelfAfter, 0.5f);
            UnityEventTools.AddFloatPersistentListener(start.onStart, on.ActivateSelfAfter, 0.5f);
            selfOff = off.gameObject; selfOn = on.gameObject;
            // This timer is built while only the main screen is shown, before any level starts.
            DoAfter idle = Make<DoAfter>("IdleTimer");
            idle.secounds = 0.2f;
            UnityEventTools.AddPersistentListener(idle.Event, (beforePlay = Make<AudioSource>("BeforePlay")).Play);
        });

        Wait(0.35f);
        // At 0.35 s the "Open" animation is playing and Animated is still active, Hidden has not
        // yet reached its 0.5 s delay, and both effects have passed their delays.
        Assert.Equal("Open", animated.GetComponent<Animator>().currentState);
        Assert.True(animated.activeSelf && hidden.activeSelf && fx[0].activeSelf && fx[1].activeSelf);
        Wait(0.25f);
        Assert.False(animated.activeSelf || hidden.activeSelf || selfOff.activeSelf);
        // Gone == null uses Unity's overloaded equality, which is true once the object has been
        // destroyed.
        Assert.True(gone == null && selfOn.activeSelf);
        Wait(1f);
        Assert.False(fx[0].activeSelf || fx[1].activeSelf);
        // After 1.6 s, well past its 0.2 s period, the idle timer has never fired, so a timer
        // built before the level is shown does nothing.
        Assert.Equal(0, beforePlay.playCount);

        // A timer started while the level is on screen fires, and again each period when looping.
        Tap("PlayButton");
        Build(() =>
        {
            DoAfter timer = Make<DoAfter>("LevelTimer");
            timer.secounds = 0.2f;
            timer.looping = true;
            UnityEventTools.AddPersistentListener(timer.Event, (ticks = Make<AudioSource>("Ticks")).Play);
        });
        Wait(0.65f);
        // A 0.2 s looping period over 0.65 s fires at 0.2, 0.4 and 0.6 s, which gives 3 plays.
        Assert.Equal(3, ticks.playCount);
        NoExceptions();
    }

    [Fact]
    public void TheDrumMixPlaysAgainWhenTimeIsResumedMidwayThroughIt()
    {
        OnStart drums = null;
        GameObject drum = null, resume = null;
        Build(() =>
        {
            drums = Make<OnStart>("Drums");
            UnityEventTools.AddPersistentListener((drum = Clickable("Drum", new Vector3(-2f, 0f, 8f))).AddComponent<ObjectClickEvents>().onClick, drums.PlayMix);
            UnityEventTools.AddPersistentListener((resume = Clickable("Resume", new Vector3(2f, 0f, 8f))).AddComponent<ObjectClickEvents>().onClick, drums.StartTime);
        });
        // DRUM_BIG belongs to the main scene and is not built here, and its playCount counts how
        // many times the mix started.
        AudioSource big = Find("DRUM_BIG").GetComponent<AudioSource>();

        // Time resumed midway stops the mix; the next tap plays it from its start.
        Click(drum);
        // One second in, the mix is still playing when time is resumed.
        Wait(1f);
        Click(resume);
        Click(drum);
        // One play comes from the first tap and one from the tap after the resume.
        Assert.Equal(2, big.playCount);
        NoExceptions();
    }

    [Fact]
    public void TheGiftScreenHidesTheOpenLevelPanelsAndOnClosingShowsThemAgainButNotOnesAlreadyClosed()
    {
        // The gift screen's own OnStart is taken from the game's CommunicationController instead
        // of being built, so the real screen is exercised.
        OnStart gift = CommunicationController.communicationController.giftScreenOnStart;
        GameObject bar = null, closed = null;
        Build(() =>
        {
            // Wired as the game's gift screen: it hides the dialogs when shown and restores them when closed.
            gift.transform.parent.gameObject.AddComponent<Animator>();
            UnityEventTools.AddPersistentListener(gift.onEnable, gift.DeactivateSiblings);
            UnityEventTools.AddPersistentListener(gift.onDisable, gift.ActivateSiblings);
            // The level canvas: the dim layer first, an open bar and a panel already closed.
            Transform level = Canvas();
            UI("Dim", level, new Vector2(540f, 960f), new Vector2(1080f, 1920f)).AddComponent<Image>();
            bar = UI("AssetBar", level, new Vector2(1000f, 960f), new Vector2(80f, 800f));
            (closed = UI("HintPanel", level, new Vector2(540f, 960f), new Vector2(600f, 600f))).SetActive(false);
            // LevelCanvas is added only after its children exist, so the dim layer, the open bar
            // and the closed panel are all present when it is added.
            level.gameObject.AddComponent<LevelCanvas>();
        });
        // One frame passes before the gift screen opens, so the newly built level canvas has
        // started first.
        Frames(1);

        // The message is sent the way the Android plugin would send it: to the object named
        // Komunikacija, calling GiftScreenOnStart with argument "2".
        Android.UnitySendMessage("Komunikacija", "GiftScreenOnStart", "2");
        Assert.True(Find("GiftScreen").activeSelf);
        Assert.False(bar.activeSelf);
        Tap("CloseGift");
        Frames(2);
        Assert.True(bar.activeSelf);
        // HintPanel was already inactive before the gift screen opened, so the restore must leave
        // it off.
        Assert.False(closed.activeSelf);
        NoExceptions();
    }
}

// The rules the relays, lifecycle events and fades rest on.
public class SceneEventRuleTests : GameTest
{
    /// <summary>
    /// The listener is persistent and bound to Play, so each time the event fires, the counter's
    /// playCount goes up by one.
    /// </summary>
    static void On(UnityEvent e, AudioSource counter) { UnityEventTools.AddPersistentListener(e, counter.Play); }
    /// <summary>
    /// new int[n] only fixes the length, and every element produces a new source named "Counter".
    /// </summary>
    static AudioSource[] Counters(int n) { return Array.ConvertAll(new int[n], i => Make<AudioSource>("Counter")); }
    /// <summary>
    /// The counts come back in the same order as the counters, so they can be compared with an
    /// expected array.
    /// </summary>
    static int[] Counts(AudioSource[] c) { return Array.ConvertAll(c, a => a.playCount); }

    /// <summary>
    /// Builds a pickable 2D object with a white sprite whose alpha defaults to opaque; passing 0
    /// starts it fully transparent.
    /// </summary>
    static GameObject Sprite2D(string name, Vector3 position, float alpha = 1f)
    {
        GameObject go = Make(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        return go;
    }

    [Fact]
    public void ADraggedObjectDroppedOnItsZoneFiresOnReleaseAndLeavingFiresExit()
    {
        GameObject key = null, stone = null, zone = null, lamp = null;
        Build(() =>
        {
            MainCamera();
            // Key sits at z -1, in front of the other sprites at z 0.
            key = Sprite2D("Key", new Vector3(-2f, 0f, -1f));
            // A drag on Key calls DragObject.Draging, which moves Key with the pointer.
            UnityEventTools.AddPersistentListener(key.AddComponent<ObjectClickEvents2D>().onDrag, key.AddComponent<DragObject>().Draging);
            stone = Sprite2D("Stone", new Vector3(2f, 1f, 0f));
            zone = Sprite2D("Zone", new Vector3(2f, 0f, 0f));
            // The 3×3 trigger centred at (2,0) also covers Stone at (2,1), which again checks that
            // only an object named Key counts.
            zone.GetComponent<BoxCollider2D>().size = new Vector2(3f, 3f);
            zone.GetComponent<BoxCollider2D>().isTrigger = true;
            OnTriggerEnterEvent relay = zone.AddComponent<OnTriggerEnterEvent>();
            relay.otherName = "Key";
            relay.onRelese = true;
            UnityEventTools.AddBoolPersistentListener(relay.onOtherEnter, (lamp = Make("Lamp")).SetActive, true);
            UnityEventTools.AddBoolPersistentListener(relay.onOtherExit, lamp.SetActive, false);
            lamp.SetActive(false);
        });
        // Both screen points are taken before anything moves, so drop stays over the zone and
        // start stays over Key's first place.
        Vector2 start = Host.ScreenPointOf(key), drop = Host.ScreenPointOf(zone);

        Click(stone);
        Host.Pointer(start); Host.PointerDown(); Frames(1);
        Host.Pointer(drop); Frames(3);
        // Key is over the zone but the pointer is still held, so no enter event has fired yet.
        Assert.False(lamp.activeSelf);
        Host.PointerUp(); Frames(1);
        Assert.True(lamp.activeSelf);
        // Dragging Key back out of the zone fires onOtherExit, which passes false to the lamp.
        Host.Drag(drop, start);
        Assert.False(lamp.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void OnStartFiresStartEnableAndDisableEventsSkippingTheFirstEnable()
    {
        GameObject panel = null, safe = null;
        AudioSource[] c = null;
        Build(() =>
        {
            // Counters 0–2 track OnStart's start, enable and disable events, and counters 3–4
            // track OnEnableOnDisable's enable and disable.
            c = Counters(5);
            OnStart start = Make<OnStart>("Panel");
            panel = start.gameObject;
            start.useOnStartFirstTime = true;
            On(start.onStart, c[0]); On(start.onEnable, c[1]); On(start.onDisable, c[2]);
            OnEnableOnDisable toggle = panel.AddComponent<OnEnableOnDisable>();
            On(toggle.onEnableEvent, c[3]); On(toggle.onDisableEvent, c[4]);
            safe = Make<openSef>("Safe", panel.transform).gameObject;
        });

        Frames(1);
        // On the first frame OnStart fires onStart but skips its own onEnable, while
        // OnEnableOnDisable still counts the first enable.
        Assert.Equal(new[] { 1, 0, 0, 1, 0 }, Counts(c));
        // The openSef child named Safe is inactive after the first frame.
        Assert.False(safe.activeSelf);
        panel.SetActive(false);
        panel.SetActive(true);
        // After one disable and re-enable, every enable and disable event has fired once more, and
        // onStart stays at 1.
        Assert.Equal(new[] { 1, 1, 1, 2, 1 }, Counts(c));
        NoExceptions();
    }

    [Fact]
    public void AClickedButtonFadesReachTheirEndAlphaAndAReleaseOffItStartsNone()
    {
        Image glow = null;
        SpriteRenderer ghost = null, label = null, sign = null;
        AudioSource[] c = null;
        GameObject button = null;
        Build(() =>
        {
            MainCamera();
            c = Counters(2);
            glow = UI("Glow", Canvas(), new Vector2(100f, 100f), new Vector2(50f, 50f)).AddComponent<Image>();
            FadeInImage fadeImage = glow.gameObject.AddComponent<FadeInImage>();
            fadeImage.onlyTo = true;
            fadeImage.percent = 0.5f;
            FadeOutSprite fadeOut = (ghost = Sprite2D("Ghost", new Vector3(3f, 0f, 0f)).GetComponent<SpriteRenderer>()).gameObject.AddComponent<FadeOutSprite>();
            FadeInSprite fadeIn = (label = Sprite2D("Label", new Vector3(-3f, 0f, 0f)).GetComponent<SpriteRenderer>()).gameObject.AddComponent<FadeInSprite>();
            On(label.gameObject.AddComponent<NatpisCheck>().OnHalfColor, c[0]);
            // Sign starts fully transparent and is faded in through FadeOutSprite.FadeIn with
            // argument 0.2.
            FadeOutSprite signFade = (sign = Sprite2D("Sign", new Vector3(0f, 3f, 0f), 0f).GetComponent<SpriteRenderer>()).gameObject.AddComponent<FadeOutSprite>();
            On(signFade.onFadeOut, c[1]);
            UnityEvent click = (button = Sprite2D("Button", Vector3.zero)).AddComponent<ObjectClickEvents2D>().onClick;
            UnityEventTools.AddPersistentListener(click, fadeImage.FadeIn);
            UnityEventTools.AddPersistentListener(click, fadeOut.FadeOut);
            UnityEventTools.AddPersistentListener(click, fadeIn.FadeIn);
            UnityEventTools.AddFloatPersistentListener(click, signFade.FadeIn, 0.2f);
        });

        // A press on the button that is released far off it starts no fade, so Glow and Label both
        // still read 0.
        Host.Drag(Host.ScreenPointOf(button), new Vector2(900f, 1500f));
        Assert.True(glow.color.a == 0f && label.color.a == 0f);
        Click(button);
        Wait(1.5f);
        // The range allows a small overshoot above the 0.5 target.
        Assert.InRange(glow.color.a, 0.5f, 0.53f);
        Assert.True(ghost.color.a <= 0f && label.color.a >= 1f && sign.color.a >= 1f);
        // NatpisCheck's OnHalfColor and Sign's onFadeOut each fired exactly once during the fades.
        Assert.Equal(new[] { 1, 1 }, Counts(c));
        NoExceptions();
    }

    [Fact]
    public void AnimationHelpersSetTheirParametersStatesAndParticlesAfterTheirDelays()
    {
        Animator door = null, fan = null, key = null, eye = null;
        BoxCollider handle = null;
        ParticleSystem sparks = null;
        GameObject[] pieces = new GameObject[2];
        Build(() =>
        {
            OnStart start = Make<OnStart>("Starter");
            SetAnimationBool opener = (door = Make<Animator>("Door")).gameObject.AddComponent<SetAnimationBool>();
            opener.delay = 0.3f;
            (handle = Make<BoxCollider>("Handle", door.transform)).enabled = false;
            UnityEventTools.AddStringPersistentListener(start.onStart, opener.setBoolTrueDelay, "Open");
            AnimatorDisable stopper = (fan = Make<Animator>("Fan")).gameObject.AddComponent<AnimatorDisable>();
            stopper.delay = 0.3f;
            UnityEventTools.AddPersistentListener(start.onStart, stopper.EnableAnimatorDelay);
            Klavir_Script piano = (key = Make<Animator>("C4")).gameObject.AddComponent<Klavir_Script>();
            piano.delay = 0.3f;
            UnityEventTools.AddBoolPersistentListener(start.onStart, piano.ResetAnimationDelay, true);
            AnimationTimerPlay blinker = Make<AnimationTimerPlay>("Blinker");
            blinker.anim = eye = Make<Animator>("Eye");
            blinker.boolName = "Blink";
            // Setting min and max to the same value fixes the random delay at 0.5 s, and the same
            // is done for the particle burst below.
            blinker.minDelay = blinker.maxDelay = 0.5f;
            ParticleDelay burst = (sparks = Make<ParticleSystem>("Sparks")).gameObject.AddComponent<ParticleDelay>();
            burst.minDelay = burst.maxDelay = 0.5f;
            InformatikaLevel09 blink = start.gameObject.AddComponent<InformatikaLevel09>();
            for (int i = 0; i < 2; i++)
                for (int c = 0; c < 3; c++) Make("Part" + c, (pieces[i] = pieces[i] ?? Make("Piece" + i)).transform).AddComponent<SpriteRenderer>();
            blink.red = pieces[0]; blink.blue = pieces[1];
            UnityEventTools.AddPersistentListener(start.onStart, blink.StartDelay);
        });

        Frames(1);
        // One frame in, the 0.3 s delay keeps "Open" unset, and Part2 of the red piece is still
        // active.
        Assert.True(handle.enabled && !door.GetBool("Open") && pieces[0].transform.GetChild(2).gameObject.activeSelf);
        Wait(0.35f);
        // At 0.35 s the door's "Open" bool is set and the fan's Animator is disabled.
        Assert.True(door.GetBool("Open") && !fan.enabled);
        Assert.Equal("C4", key.currentState);
        Wait(0.2f);
        // At 0.55 s the fixed 0.5 s delays have passed, so Blink is set and the sparks are
        // playing.
        Assert.True(eye.GetBool("Blink") && sparks.isPlaying);
        Wait(1.5f);
        // At 2.05 s Blink has been cleared again.
        Assert.False(eye.GetBool("Blink"));
        // For both pieces, Part2 ends inactive and Part1 ends at sorting order -5.
        Assert.All(pieces, p => Assert.True(!p.transform.GetChild(2).gameObject.activeSelf && p.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder == -5));
        NoExceptions();
    }

    [Fact]
    public void RenderHelpersSetTheirMaterialsAndSortingLayers()
    {
        SpriteRenderer blended = null, painted = null;
        Renderer text = null, particles = null;
        Material paint = new Material { name = "Paint" };
        Build(() =>
        {
            (blended = Make<SpriteRenderer>("Blended")).gameObject.AddComponent<BlendModes.BlendModeEffect>();
            ChangeMaterial change = Make<ChangeMaterial>("Changer");
            change.sr = painted = Make<SpriteRenderer>("Painted");
            change.mat = paint;
            // OnStart passes 0.2 to Change, and the wait of 0.25 s below allows for that delay.
            UnityEventTools.AddFloatPersistentListener(Make<OnStart>("Starter").onStart, change.Change, 0.2f);
            TextLayer layer = (text = Make<MeshRenderer>("Label")).gameObject.AddComponent<TextLayer>();
            layer.NazivLayera = "UI"; layer.sortingOrder = 7;
            LayerForParticle particleLayer = (particles = Make<MeshRenderer>("Smoke")).gameObject.AddComponent<LayerForParticle>();
            particleLayer.layer = "Effects"; particleLayer.red_broj = 3;
        });

        Wait(0.25f);
        // BlendModeEffect gives the sprite a shared material with this name.
        Assert.Equal("BlendModes/SpriteDefault/Grab/Normal", blended.sharedMaterial.name);
        // The renderer must hold the very Material instance assigned to ChangeMaterial, not an
        // equal copy.
        Assert.Same(paint, painted.material);
        // TextLayer applies NazivLayera and sortingOrder, and LayerForParticle applies layer and
        // red_broj, to the renderer on the same object.
        Assert.True(text.sortingLayerName == "UI" && text.sortingOrder == 7 && particles.sortingLayerName == "Effects" && particles.sortingOrder == 3);
        NoExceptions();
    }

    // What the canvas would draw: the mesh after the modifiers before it on the object.
    class MeshProbe : BaseMeshEffect
    {
        /// <summary>
        /// These fields hold the vertex and index counts of the last mesh that was passed through.
        /// </summary>
        public int vertices, indices;
        public override void ModifyMesh(VertexHelper vh) { vertices = vh.currentVertCount; indices = vh.currentIndexCount; }
    }

    [Fact]
    public void PolygonImageDrawsThePolygonOfItsSpriteAndLeavesARectangleAsItIs()
    {
        Sprite pentagon = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        // The custom geometry has five vertices and three triangles fanned from vertex 0, which
        // makes 3×3 = 9 indices.
        pentagon.OverrideGeometry(new[] { new Vector2(50, 100), new Vector2(100, 60), new Vector2(80, 0), new Vector2(20, 0), new Vector2(0, 60) }, new ushort[] { 0, 1, 2, 0, 2, 3, 0, 3, 4 });
        MeshProbe polygon = null, quad = null;
        Build(() =>
        {
            Transform canvas = Canvas();
            GameObject a = UI("Badge", canvas, new Vector2(100f, 100f), new Vector2(100f, 100f));
            a.AddComponent<Image>().sprite = pentagon;
            a.AddComponent<PolygonImage>();
            // The probe is added after PolygonImage, so it reads the mesh PolygonImage produced.
            polygon = a.AddComponent<MeshProbe>();
            GameObject b = UI("Panel", canvas, new Vector2(300f, 100f), new Vector2(100f, 100f));
            // This sprite keeps its default rectangular geometry.
            b.AddComponent<Image>().sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            b.AddComponent<PolygonImage>();
            quad = b.AddComponent<MeshProbe>();
        });
        // The pentagon is drawn as its own geometry: 5 vertices and 9 indices.
        Assert.Equal(5, polygon.vertices);
        Assert.Equal(9, polygon.indices);
        // The rectangle stays a quad made of two triangles: 4 vertices and 6 indices.
        Assert.Equal(4, quad.vertices);
        Assert.Equal(6, quad.indices);
        NoExceptions();
    }
}
