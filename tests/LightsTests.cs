/*
 * Tests lights, a fuse box and a wire box on a level with the inventory bar, each scene built
 * inside BuildLevel. Clicks reach the game components through persistent listeners added with
 * UnityEventTools, so the tests drive the same events a scene would. The light tests check that a
 * code object shows only after both the screen step and the laptop step are done in the dark. The
 * fuse test moves the tester, then the fuse, from the bar into the box. The wire fields are filled
 * by BuildWireBox, which each wire test calls first.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Lights, fuses and wires, on a level with the inventory bar.
public class LightsTests : InventoryTest
{
    /// <summary>
    /// The colour the room takes with the lights off. Tests cast it to Color because
    /// SpriteRenderer.color holds a Color, not a Color32.
    /// </summary>
    static readonly Color32 Dark = new Color32(40, 40, 40, 255);

    /// <summary>
    /// Adds the calls as listeners in argument order, so one click on the screen runs Roll and then
    /// CheckPlatno.
    /// </summary>
    GameObject On(string name, Vector3 position, params UnityAction[] calls)
    {
        GameObject go = Clickable(name, position, root);
        ObjectClickEvents click = go.AddComponent<ObjectClickEvents>();
        foreach (UnityAction call in calls) UnityEventTools.AddPersistentListener(click.onClick, call);
        return go;
    }

    /// <summary>
    /// Made inactive from the start, so a test can watch the game show it.
    /// </summary>
    GameObject Hidden(string name)
    {
        GameObject go = Make(name, root);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void TheSwitchesDarkenTheRoomAndTheCodeShowsOnlyInTheDarkAfterBothSteps()
    {
        // These are declared null outside the lambda because BuildLevel's lambda assigns them and
        // the test reads them afterwards.
        GameObject sw = null, lampSw = null, screen = null, laptop = null, code = null, glow = null, lamp = null;
        SpriteRenderer wall = null;
        BoxCollider keypad = null;
        BuildLevel(() =>
        {
            wall = Make<SpriteRenderer>("Wall", root);
            glow = Hidden("Glow");
            glow.AddComponent<LightFollow>();
            lamp = Make("Lamp", root);
            code = Hidden("Code");
            keypad = Clickable("Keypad", new Vector3(6f, 6f, 8f), root).GetComponent<BoxCollider>();
            keypad.enabled = false;
            Prekidac p = Make<Prekidac>("Prekidac", root);
            p.objectsColor = new[] { wall };
            p.objectToShow = new[] { glow };
            p.objectToHide = new[] { lamp };
            p.keypad = keypad;
            p.sifra = code;
            p.lightOffColor = Dark;
            sw = On("Switch", new Vector3(0f, 0f, 8f), p.Switch);
            screen = On("Platno", new Vector3(-4f, 0f, 8f), p.Roll, p.CheckPlatno);
            laptop = On("Laptop", new Vector3(4f, 0f, 8f), p.Laptop, p.Check);
            LightSwitch ls = Make<LightSwitch>("LampSwitch", root);
            ls.objectsColor = new SpriteRenderer[0];
            ls.keypad = keypad;
            lampSw = On("LampSwitch", new Vector3(0f, -4f, 8f), ls.Switch);
        });

        // The first lamp-switch click leaves the keypad collider disabled, and the second click
        // enables it.
        Click(lampSw);
        Assert.False(keypad.enabled);
        Click(lampSw);
        Assert.True(keypad.enabled);

        // The laptop step is done with the lights still on, and after 1.5 s the code stays hidden.
        Click(laptop);
        Wait(1.5f);
        Assert.False(code.activeSelf);
        // The switch recolours the wall to Dark, shows the glow and hides the lamp. The code still
        // stays hidden with only the earlier laptop step done.
        Click(sw);
        Assert.Equal((Color)Dark, wall.color);
        Assert.True(glow.activeSelf);
        Assert.False(lamp.activeSelf);
        Wait(1.5f);
        Assert.False(code.activeSelf);
        // With both steps done in the dark the code shows. LightFollow has moved the glow to
        // within one screen unit of the screen's point.
        Click(screen);
        Wait(0.5f);
        Assert.True(code.activeSelf);
        Assert.True(Vector2.Distance(Host.ScreenPointOf(glow), Host.ScreenPointOf(screen)) < 1f);

        // Turning the lights on hides the code again and restores white. Turning them off shows
        // the code with no steps repeated, so both steps stay counted.
        Click(sw);
        Assert.Equal(Color.white, wall.color);
        Assert.False(code.activeSelf);
        Click(sw);
        Assert.True(code.activeSelf);
        NoExceptions();
    }

    /// <summary>
    /// Runs once with the laptop step first and once with the screen step first.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EitherStepAloneInTheDarkKeepsTheCodeHiddenAndAMissingSpriteDoesNotStopTheLightsComingOn(bool laptopFirst)
    {
        GameObject sw = null, screen = null, laptop = null, code = null;
        SpriteRenderer wall = null;
        BuildLevel(() =>
        {
            wall = Make<SpriteRenderer>("Wall", root);
            code = Hidden("Code");
            Prekidac p = Make<Prekidac>("Prekidac", root);
            // The null entry checks that the switch still recolours the wall past a missing
            // sprite, both to white and back to Dark.
            p.objectsColor = new[] { wall, null };
            p.sifra = code;
            p.lightOffColor = Dark;
            sw = On("Switch", new Vector3(0f, 0f, 8f), p.Switch);
            screen = On("Platno", new Vector3(-4f, 0f, 8f), p.Roll, p.CheckPlatno);
            laptop = On("Laptop", new Vector3(4f, 0f, 8f), p.Laptop, p.Check);
        });

        // In the dark, a single step leaves the code hidden after 1.5 s.
        Click(sw);
        Click(laptopFirst ? laptop : screen);
        Wait(1.5f);
        Assert.False(code.activeSelf);
        // On and off again, past the missing sprite.
        Click(sw);
        Assert.Equal(Color.white, wall.color);
        Click(sw);
        Assert.Equal((Color)Dark, wall.color);
        // The other step, done after an off and on cycle, completes the pair, so the first step
        // was kept across the toggles.
        Click(laptopFirst ? screen : laptop);
        Wait(1.5f);
        Assert.True(code.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheFuseBoxTakesTheTesterAndTheFuseFromTheBarAndTheFuseInPlaceFinishesTheLevel()
    {
        GameObject box = null, tested = null, fuseIn = null, testerSprite = null, piece = null, socket = null;
        // The two pickups are stored in an array so both can be picked into the bar after the
        // build.
        GameObject[] found = new GameObject[2];
        AssetBarItem tester = null, fuse = null;
        BuildLevel(() =>
        {
            GameObject testerItem = Item("Glinerica", null), fuseItem = Item("Osigurac", null);
            tester = Slot("GlinericaAsset", testerItem);
            fuse = Slot("OsiguracAsset", fuseItem);
            found[0] = Found("Glinerica", new Vector3(-11f, 9f, 8f), tester);
            found[1] = Found("Osigurac", new Vector3(-11f, 6f, 8f), fuse);
            tested = Hidden("Tested");
            fuseIn = Hidden("FuseIn");
            testerSprite = Hidden("TesterSprite");
            Make("Spark", testerSprite.transform);

            GameObject trigger = Make("FuseTrigger", root);
            // Entering the trigger shows Tested, which marks the tester check as done.
            UnityEventTools.AddBoolPersistentListener(trigger.AddComponent<TriggerEventTwo>().onOtherEnter, tested.SetActive, true);
            AssetItemMouseController fuseMove = fuseItem.GetComponent<AssetItemMouseController>();
            // Releasing the fuse on its destination shows FuseIn and removes the fuse's slot from
            // the bar. The test sees this as the fuse slot going inactive.
            UnityEventTools.AddBoolPersistentListener(fuseMove.onDestinationRelesed, fuseIn.SetActive, true);
            UnityEventTools.AddObjectPersistentListener(fuseMove.onDestinationRelesed, assetBar.RemoveFromAssets, fuse.transform.parent.gameObject);

            Glinerica check = Make<Glinerica>("Glinerica", root);
            check.glinericaSprite = testerSprite;
            check.osiguracSprite = Hidden("FuseSprite");
            check.glinericaAsset = tester;
            check.osiguracAsset = fuse;
            // Clicking the tester slot gives its background a visible colour, checked later
            // through its alpha.
            UnityEventTools.AddPersistentListener(tester.GetComponent<UIObjectClickEvents>().onPointerClick, check.BackGroundColorYellow);

            FuseBox fb = Make<FuseBox>("FuseBoxLogic", root);
            fb.TriggerObj = trigger;
            fb.atmc = fuseMove;
            // One box click runs the broken check, the fuse check and the tester check, in that
            // order.
            box = On("FuseBox", new Vector3(0f, 0f, 8f), fb.CheckPokvaren, fb.CheckOsigurac, check.CheckClick);
            fb.anim = box.AddComponent<Animator>();

            // The fuse piece and its socket inside the box; the socket sits three levels under it.
            piece = Clickable("Osigurac", new Vector3(-4f, -4f, 8f), root);
            Glinerica pieceG = piece.AddComponent<Glinerica>();
            piece.AddComponent<Animator>();
            UnityEventTools.AddPersistentListener(piece.AddComponent<ObjectClickEvents>().onClick, pieceG.Click);
            // The socket is given the level and the box's animator, so clicking the piece and then
            // the socket opens the door.
            Transform row = Make("Row", Make("Inside", box.transform).transform).transform;
            socket = Clickable("Socket", new Vector3(4f, -4f, 8f), row);
            socket.AddComponent<SpriteRenderer>();
            socket.AddComponent<Animator>();
            Glinerica socketG = socket.AddComponent<Glinerica>();
            socketG.lvl = level;
            socketG.anim = fb.anim;
            UnityEventTools.AddPersistentListener(socket.AddComponent<ObjectClickEvents>().onClick, socketG.OnOsiguracClick);
        });
        // Both items go into the bar before the box is first clicked.
        foreach (GameObject f in found) Pick(f);

        // With nothing selected, a box click shows neither Tested nor FuseIn.
        Click(box);
        Assert.False(tested.activeSelf || fuseIn.activeSelf);

        // With the tester selected, a box click shows Tested and the tester sprite. The sprite
        // hides again within 0.5 s and the bar selection is cleared.
        Click(tester.gameObject);
        Assert.True(tester.backgroundColor.GetComponent<Image>().color.a > 0f);
        Click(box);
        Assert.True(tested.activeSelf);
        Assert.True(testerSprite.activeSelf);
        Wait(0.5f);
        Assert.False(testerSprite.activeSelf);
        Assert.True(AssetBar.selected == null);

        Click(fuse.gameObject);
        Click(box);
        Assert.True(fuseIn.activeSelf);
        Assert.False(fuse.gameObject.activeSelf);

        // Once the door is open, the box is hidden within 2.5 s.
        Click(piece);
        Click(socket);
        Assert.True(Level.doorOpened);
        Wait(2.5f);
        Assert.False(box.activeSelf);
        NoExceptions();
    }

    // The wire box: ten wires in five pairs (indexes 0-9), the whole blue (10) and red (11) wires,
    // and the pliers in the bar.
    static readonly string[] WireSprites = { "zica 1", "zica 1", "zica 2", "zica 2", "zica 3", "zica 3", "zica 4", "zica 4", "zica 5", "zica 5", "zica plava cela", "zica crvena cela" };
    /// <summary>
    /// Indexed the same way as WireSprites. BuildWireBox fills these fields and the wire tests read
    /// them.
    /// </summary>
    GameObject[] wires = new GameObject[12];
    GameObject housing;
    AssetBarItem pliers;

    /// <summary>
    /// Builds the wire box and then picks the pliers and clicks the housing, so each wire test
    /// starts with the box open and the pliers in the bar.
    /// </summary>
    void BuildWireBox()
    {
        GameObject pliersFound = null;
        BuildLevel(() =>
        {
            root.gameObject.AddComponent<KljestaStart>();
            HintWithAssets hint = root.GetComponent<HintWithAssets>();
            hint.steps = new UnityEvent[16];
            hint.stepsHint = new int[16];
            hint.stepObject = new GameObject[16];
            GameObject pliersItem = Item("Kljesta", null);
            pliers = Slot("Kljesta Asset", pliersItem);
            pliersFound = Found("Kljesta", new Vector3(-11f, -12f, 8f), pliers);
            OnTriggerEnterEvent underPliers = pliersItem.AddComponent<OnTriggerEnterEvent>();
            // Reacts to objects named "Zica", which is the name every wire is given below.
            underPliers.otherName = "Zica";

            housing = Clickable("Kuciste", new Vector3(0f, -12f, 8f), root);
            MiniGameContrloller closing = housing.AddComponent<MiniGameContrloller>();
            for (int i = 0; i < 4; i++) UnityEventTools.AddBoolPersistentListener(closing.onClose, housing.SetActive, true);
            GameObject cutter = Make("KljestaCut", root);
            for (int i = 0; i < 2; i++) Make<SpriteRenderer>("Blade" + i, cutter.transform);
            KljestaSecenje cut = cutter.AddComponent<KljestaSecenje>();

            BoxCollider[] colliders = new BoxCollider[12];
            Kljesta[] all = new Kljesta[13];
            for (int i = 0; i < 12; i++)
            {
                // Wires 0-9 sit in two rows of five, at x = -10 + 2.5·(i%5) and y = -4 - 3·(i/5).
                // For example, i=7 gives (-5, -7). Wires 10 and 11 sit at y=10, with x of -10 and
                // -7.
                Vector3 at = i < 10 ? new Vector3(-10f + 2.5f * (i % 5), -4f - 3f * (i / 5), 8f) : new Vector3(-10f + 3f * (i - 10), 10f, 8f);
                wires[i] = Clickable("Zica", at, root);
                // Wires 2k and 2k+1 get sprites from the same WireSprites name.
                wires[i].AddComponent<SpriteRenderer>().sprite = MainScene.Blank(WireSprites[i]);
                for (int h = 0; h < 2; h++) Make<SpriteRenderer>("Half" + h, wires[i].transform);
                colliders[i] = wires[i].GetComponent<BoxCollider>();
                all[i] = wires[i].AddComponent<Kljesta>();
                UnityEventTools.AddPersistentListener(wires[i].AddComponent<ObjectClickEvents>().onClick, all[i].Cut);
            }
            // The thirteenth Kljesta sits on the pliers item and handles release through
            // CutRelease when the pointer lifts from the pliers slot.
            all[12] = pliersItem.AddComponent<Kljesta>();
            UnityEventTools.AddPersistentListener(pliers.GetComponent<UIObjectClickEvents>().onPointerUp, all[12].CutRelease);
            SpriteRenderer redOff = Make<SpriteRenderer>("RedOff", root), blueOff = Make<SpriteRenderer>("BlueOff", root);
            // Every Kljesta shares the same colliders, pliers slot, trigger watcher, cutter, hint,
            // housing, background and off sprites. Each one's onFinish calls level.FinishLevel.
            foreach (Kljesta k in all)
            {
                k.colliders = colliders;
                k.kljestaAsset = pliers;
                k.otee = underPliers;
                k.kljestaAnimacijaCut = cut;
                k.hintWithAssets = hint;
                k.kuciste = closing;
                k.background = root.Find("Background").GetComponent<BoxCollider>();
                k.ugasenaCrvena = redOff;
                k.ugasenaPlava = blueOff;
                UnityEventTools.AddPersistentListener(k.onFinish, level.FinishLevel);
            }

            Kuciste box = housing.AddComponent<Kuciste>();
            box.tablaAnim = Make("Tabla", root).AddComponent<SetAnimationBool>();
            box.tablaAnim.gameObject.AddComponent<Animator>();
            box.background = root.Find("Background").GetComponent<BackgroundController>();
            box.trigger = all[0];
            box.kljesta = pliersItem.GetComponent<BoxCollider>();
            UnityEventTools.AddPersistentListener(housing.AddComponent<ObjectClickEvents>().onClick, box.Click);
        });
        Pick(pliersFound);
        Click(housing);
    }

    [Fact]
    public void CuttingTheWiresInMatchingPairsWithThePliersOpensTheBox()
    {
        // Opening the box disables the housing's collider and sets Front on the Tabla animator.
        BuildWireBox();
        Assert.False(housing.GetComponent<BoxCollider>().enabled);
        Assert.True(GameObject.Find("Tabla").GetComponent<Animator>().GetBool("Front"));
        Click(pliers.gameObject);
        // Clicking wires 0 to 9 in order cuts the pairs (0,1), (2,3) and so on. After the last
        // cut, wire 9 is hidden and the door is open.
        for (int i = 0; i < 10; i++)
        {
            Click(wires[i]);
            Wait(0.5f);
        }
        Assert.False(wires[9].GetComponent<SpriteRenderer>().enabled);
        Assert.True(Level.doorOpened);
        // Unity's overloaded == is true here because the pliers slot has been destroyed.
        Assert.True(pliers == null);
        NoExceptions();
    }

    [Fact]
    public void AWrongPairOrAWholeWireStartsTheWiresAgain()
    {
        BuildWireBox();
        Click(pliers.gameObject);
        // Wire 2 is not wire 0's pair, so cutting it restores wire 0's sprite and collider and
        // clears the bar selection.
        Click(wires[0]);
        Wait(0.5f);
        Assert.False(wires[0].GetComponent<SpriteRenderer>().enabled);
        Click(wires[2]);
        Assert.True(wires[0].GetComponent<SpriteRenderer>().enabled);
        Assert.True(wires[0].GetComponent<BoxCollider>().enabled);
        Assert.True(AssetBar.selected == null);

        // Dragging the pliers onto the whole blue wire hides only that wire and disables the other
        // wires' colliders, such as wire 3's. After 1.5 s all of them are back and the door stays
        // closed.
        DragOnto(pliers, wires[10]);
        Assert.False(wires[10].GetComponent<SpriteRenderer>().enabled);
        Assert.True(wires[11].GetComponent<SpriteRenderer>().enabled);
        Assert.False(wires[3].GetComponent<BoxCollider>().enabled);
        Wait(1.5f);
        Assert.True(wires[10].GetComponent<SpriteRenderer>().enabled);
        Assert.True(wires[3].GetComponent<BoxCollider>().enabled);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }
}
