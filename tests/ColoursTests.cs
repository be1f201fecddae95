/*
 * Drives the colour puzzles of the loaded level through the host's pointer. Each fixture method
 * (ColourPieces, Flasks, Bottles, ArtRoom, Colouring) builds one puzzle inside Build and returns
 * the objects the tests then tap, drag and check. Helpers such as Mix, Pour, DragOnto,
 * MakeAndPlace and Paint turn one player move into taps or drags, plus the frames or wait that
 * move needs. Fields such as slot, emptyFlask, flasks, controllers, bottles, cauldron, target and
 * filled are set inside the build lambdas and read afterwards, so a fixture method must run before
 * the helpers that use them. Success is read from Level.doorOpened, and thrown errors are read
 * through NoExceptions.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;
using static PuzzleParts;

// Colours and painting, in the loaded level of the main scene (pieces at z = 8).
public class ColoursTests : MainSceneTest
{
    // Three colour pieces; each made colour comes out as a vial to drag onto its slot.
    GameObject slot;

    /// <summary>
    /// Builds the ClickedColor puzzle: three coloured pieces in a row, a mixer whose made colours
    /// go under the Vials parent, a vial prefab made through the host, and a trigger slot named
    /// Green at (0, 2.5). The locals made and v are filled inside the Build lambda and copied out
    /// only after Build returns.
    /// </summary>
    ClickedColor ColourPieces(out GameObject vial)
    {
        ClickedColor made = null;
        GameObject v = null;
        Build(() =>
        {
            string[] names = { "ColorBlue", "ColorRed", "ColorYellow" };
            // The x position is i * 1.5 - 1.5, which puts blue at -1.5, red at 0 and yellow at
            // 1.5, all at y = -3; each piece gets MoveColors.
            for (int i = 0; i < 3; i++) Piece(names[i], i * 1.5f - 1.5f, -3f).AddComponent<MoveColors>();
            made = Make<ClickedColor>("Mixer", Level.instance.transform);
            made.parent = Make("Vials", Level.instance.transform);
            // The tests look up made colours by name under this parent (Green, Orange, Purple), so
            // these children must end up here.
            made.parent.transform.position = new Vector3(3.716f, 0.506f, 9f);
            // v is handed out through the out parameter; the first test expects it inactive after
            // the first mix and active once green reaches the slot.
            made.vial = v = Make("Vial", Level.instance.transform);
            // The factory gives each vial a sprite, a 2D box collider and VialMove with posZ 8,
            // the plane the pieces stand on.
            made.prifab = Host.Prefab(() =>
            {
                GameObject p = new GameObject("vial");
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<BoxCollider2D>();
                p.AddComponent<VialMove>().posZ = 8f;
                return p;
            });
            slot = Piece("Green", 0f, 2.5f);
            // The slot's 2D collider is a trigger, and the drag of the made green ends over this
            // position.
            slot.AddComponent<BoxCollider2D>().isTrigger = true;
        });
        vial = v;
        return made;
    }

    /// <summary>
    /// One mixing move: it taps two pieces found by name, then runs one frame so the made colour
    /// exists before the caller looks it up. GameObject.Find returns only active objects, so both
    /// pieces must still be active.
    /// </summary>
    static void Mix(string a, string b) { Host.Tap(GameObject.Find(a)); Host.Tap(GameObject.Find(b)); Frames(1); }

    [Fact]
    public void ClickedColorMixesGreenOrangeAndPurpleInOrderAndFinishesTheLevel()
    {
        GameObject vial;
        // The order this test expects is green, orange, then purple; the door opens only after the
        // third colour and one more frame.
        ClickedColor made = ColourPieces(out vial);
        Mix("ColorBlue", "ColorYellow");
        GameObject green = made.parent.transform.Find("Green").gameObject;
        // Colours are read from the material's _Color property, and blue plus yellow must be
        // exactly Color.green, (0, 1, 0).
        Assert.Equal(Color.green, green.GetComponent<Renderer>().material.GetColor("_Color"));
        Assert.False(vial.activeSelf);
        // The made green is dragged from its own screen point onto the slot; only after this drop
        // is the vial expected to be active.
        Host.Drag(Screen(green.transform.position), Screen(slot.transform.position));
        Assert.True(vial.activeSelf);
        Mix("ColorRed", "ColorYellow");
        // Red plus yellow must give (1, 0.5, 0), found as the child Orange.
        Assert.Equal(new Color(1f, 0.5f, 0f), made.parent.transform.Find("Orange").GetComponent<Renderer>().material.GetColor("_Color"));
        Mix("ColorBlue", "ColorRed");
        // Blue plus red must be Color.magenta, (1, 0, 1), under the child name Purple.
        Assert.Equal(Color.magenta, made.parent.transform.Find("Purple").GetComponent<Renderer>().material.GetColor("_Color"));
        // This extra frame lets the level react to the third colour before doorOpened is read.
        Frames(1);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ClickedColorsMadeOutOfOrderDoNotFinishTheLevelButTheRightOrderAfterDoes()
    {
        GameObject vial;
        ColourPieces(out vial);
        // The same three colours in the wrong order: purple, then green, then orange.
        Mix("ColorBlue", "ColorRed");
        Mix("ColorBlue", "ColorYellow");
        Mix("ColorRed", "ColorYellow");
        // Two frames give the level every chance to react, and the door must still be shut.
        Frames(2);
        Assert.False(Level.doorOpened);
        // The count starts again: green, orange and purple in order now finish the level.
        Mix("ColorBlue", "ColorYellow");
        Mix("ColorRed", "ColorYellow");
        Mix("ColorBlue", "ColorRed");
        Frames(1);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Flasks 1 (blue), 2 (yellow) and 3 (red) under the mixer, the empty vial with a child for each
    // colour and mix, and targets "12" (green) and "23" (orange), each with its filled child.
    GameObject emptyFlask;
    /// <summary>
    /// The array is indexed by colour id 1 to 3, and index 0 stays empty; Pour treats a = 0 as "tap
    /// no flasks".
    /// </summary>
    GameObject[] flasks = new GameObject[4];

    /// <summary>
    /// Builds the ColorsMixer puzzle and returns its two targets, with "12" shown and "23" hidden.
    /// The empty flask and the coloured flasks are kept in emptyFlask and flasks for Pour.
    /// </summary>
    GameObject[] Flasks()
    {
        GameObject[] targets = new GameObject[2];
        Build(() =>
        {
            ColorsMixer mixer = Make<ColorsMixer>("ColorsMixer", Level.instance.transform);
            // One object is both the mixer's vial and the flask the player drags; its drag and
            // release call the EmptyFlask handlers.
            GameObject v = emptyFlask = Piece("EmptyFlask", 0f, -1f);
            EmptyFlask flask = v.AddComponent<EmptyFlask>();
            v.AddComponent<OnTriggerEnterEvent>();
            Events(v, null, flask.Drag, flask.Relese);
            flask.colorsMixer = mixer.gameObject;
            mixer.vial = v;
            // There is one inactive child for each single id and each pair of ids, with the ids
            // written in ascending order, for example 12 for flasks 1 and 2.
            foreach (string child in new[] { "1", "2", "3", "12", "13", "23" }) Make(child, v.transform).SetActive(false);
            for (int id = 1; id <= 3; id++)
            {
                // x = id * 1.5 - 3 places ids 1, 2 and 3 at -1.5, 0 and 1.5, parented to the
                // mixer.
                ColorFlask cf = Piece(id.ToString(), id * 1.5f - 3f, -3f, mixer.transform).AddComponent<ColorFlask>();
                cf.colorID = id.ToString();
                flasks[id] = cf.gameObject;
                Events(cf.gameObject, null, cf.Drag, cf.Relese);
            }
            for (int i = 0; i < 2; i++)
            {
                // Target 12 sits at x = -1.5 and target 23 at 1.5. Each gets an inactive Filled
                // child at index 0, which the tests read through GetChild(0).
                targets[i] = Piece(i == 0 ? "12" : "23", i * 3f - 1.5f, 2f);
                Make("Filled", targets[i].transform).SetActive(false);
            }
            // The second target starts hidden; the first test expects filling target 12 to reveal
            // it.
            targets[1].SetActive(false);
            flask.targets = targets;
        });
        return targets;
    }

    /// <summary>
    /// One pouring move: it taps flasks a and b unless a is 0, then taps the empty flask and then
    /// the target. Pour(0, 0, t) taps only the empty flask and t, so nothing new is poured.
    /// </summary>
    void Pour(int a, int b, GameObject target)
    {
        if (a > 0) { Host.Tap(flasks[a]); Host.Tap(flasks[b]); }
        Host.Tap(emptyFlask);
        Host.Tap(target);
    }

    [Fact]
    public void EmptyFlaskFilledWithEachTargetsMixFinishesTheLevel()
    {
        GameObject[] targets = Flasks();
        // Flasks 1 and 2 make the mix named 12, which matches the first target.
        Pour(1, 2, targets[0]);
        Assert.True(targets[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(targets[1].activeSelf);
        Pour(2, 3, targets[1]);
        Assert.True(targets[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AWrongMixFillsNoTarget()
    {
        GameObject[] targets = Flasks();
        // Ids 1 and 3 make 13, which matches neither target, so Filled stays off.
        Pour(1, 3, targets[0]);
        Assert.False(targets[0].transform.GetChild(0).gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AnEmptyFlaskFillsNoFurtherTarget()
    {
        GameObject[] targets = Flasks();
        Pour(1, 2, targets[0]);
        // After the first fill, only the empty flask and the second target are tapped; with no new
        // mix, target 23 stays unfilled and the door stays shut.
        Pour(0, 0, targets[1]);
        Assert.False(targets[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    // Two bottle controllers, primary bottles 1 (blue) and 2 (yellow), the green bottle that
    // controller 1 makes, the cauldron that washes it and the green target.
    BocaController[] controllers = new BocaController[2];
    /// <summary>
    /// Index 0 is the green bottle. Indices 1 and 2 are the primary bottles, whose idBoce equals
    /// their index.
    /// </summary>
    GameObject[] bottles = new GameObject[3];
    GameObject cauldron, target, filled;

    /// <summary>
    /// A bottle piece with the given idBoce; its press, drag, release and click events call the
    /// matching Boca handlers.
    /// </summary>
    static Boca Bottle(string name, float x, float y, int id)
    {
        Boca b = Piece(name, x, y).AddComponent<Boca>();
        b.idBoce = id;
        Events(b.gameObject, b.Pressed, b.OnDraging, b.Relese, b.Click);
        return b;
    }

    /// <summary>
    /// Builds two bottle controllers, the cauldron, the green bottle, the two primary bottles and
    /// the green target, and wires their clicks and trigger through persistent listeners.
    /// </summary>
    void Bottles()
    {
        Build(() =>
        {
            cauldron = Piece("Kazan", 2.2f, 3f);
            for (int i = 0; i < 2; i++)
            {
                GameObject c = Piece("Controller" + i, i * 3f - 1.5f, 1f);
                // The controller's box collider becomes a trigger; controller 0 sits at x = -1.5
                // and controller 1 at 1.5, both at y = 1.
                c.GetComponent<BoxCollider>().isTrigger = true;
                c.AddComponent<SpriteRenderer>();
                Make<SpriteRenderer>("Mouth", c.transform);
                BocaController bc = controllers[i] = c.AddComponent<BocaController>();
                bc.prvaBojaObj = Make<SpriteRenderer>("First", c.transform).gameObject;
                bc.kazan = cauldron;
                // Each controller first gets placeholder objects for its three mixes.
                bc.zelena = Make("Green" + i); bc.ljubicanstvena = Make("Purple" + i); bc.narandzasta = Make("Orange" + i);
            }
            Boca green = Bottle("pomesana1", 0f, 3f, 0);
            green.bocaController = controllers[0].gameObject;
            // Controller 0's green placeholder is then replaced by the real green bottle, which
            // also points back at controller 0.
            controllers[0].zelena = bottles[0] = green.gameObject;
            // Every mix result starts hidden, the real green bottle included.
            foreach (BocaController bc in controllers) { bc.zelena.SetActive(false); bc.ljubicanstvena.SetActive(false); bc.narandzasta.SetActive(false); }
            bottles[1] = Bottle("boca", -1.5f, -2f, 1).gameObject;
            bottles[2] = Bottle("boca", 0f, -2f, 2).gameObject;
            // A click on the cauldron calls controller 0's ResetOnClick.
            UnityEventTools.AddPersistentListener(cauldron.AddComponent<ObjectClickEvents>().onClick, controllers[0].ResetOnClick);
            target = Piece("GreenTarget", -2.2f, 3f);
            filled = Make("Filled", target.transform);
            filled.SetActive(false);
            OnTriggerEnterObj place = target.AddComponent<OnTriggerEnterObj>();
            place.otherObjEnter = green.gameObject;
            // When the green bottle enters the target, the trigger event makes a persistent call
            // to filled.SetActive(true).
            UnityEventTools.AddBoolPersistentListener(place.onOtherEnter, filled.SetActive, true);
            // A click on the target passes the target itself to controller 0's FinalPlaseClick.
            UnityEventTools.AddObjectPersistentListener<GameObject>(target.AddComponent<ObjectClickEvents>().onClick, controllers[0].FinalPlaseClick, target);
        });
    }

    /// <summary>
    /// A pressed drag in small steps. It presses over the bottle, then for each waypoint moves the
    /// pointer five times to halfway between the bottle's current screen point and the waypoint,
    /// running one frame per step, and releases. Each step starts from where the bottle is now, so
    /// a bottle that follows the pointer halves its gap every step, down to 1/32 after five steps.
    /// </summary>
    void DragOnto(GameObject bottle, params Vector3[] through)
    {
        Host.Pointer(Screen(bottle.transform.position));
        Host.PointerDown();
        Frames(1);
        foreach (Vector3 p in through)
            for (int s = 0; s < 5; s++) { Host.Pointer(Vector2.Lerp(Host.ScreenPointOf(bottle), Screen(p), 0.5f)); Frames(1); }
        Host.PointerUp();
        Frames(1);
    }

    [Fact]
    public void BocaBlueAndYellowPouredIntoAControllerMakeGreenThatFillsItsTarget()
    {
        Bottles();
        DragOnto(bottles[1], controllers[0].transform.position);
        // Blue goes in first, then yellow, both into controller 0.
        DragOnto(bottles[2], controllers[0].transform.position);
        // Once both colours are in, controller 0 is expected to be inactive and the green bottle
        // shown.
        Assert.False(controllers[0].gameObject.activeSelf);
        Assert.True(bottles[0].activeSelf);
        // Selecting the green bottle and then clicking the target fills it.
        Click(bottles[0]);
        Click(target);
        Assert.True(filled.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AMixedBocaDraggedOverAnotherControllerIsWashedByItsOwn()
    {
        Bottles();
        DragOnto(bottles[1], controllers[0].transform.position);
        DragOnto(bottles[2], controllers[0].transform.position);
        // The green bottle passes over controller 1 and then on to (2.5, -1).
        DragOnto(bottles[0], controllers[1].transform.position, new Vector3(2.5f, -1f, 8f));
        Click(bottles[0]);
        // The cauldron click runs controller 0's ResetOnClick, which should bring controller 0
        // back and hide the green bottle.
        Click(cauldron);
        Assert.True(controllers[0].gameObject.activeSelf);
        Assert.False(bottles[0].activeSelf);
        NoExceptions();
    }

    // Lvl1ArtRoom: the three colour pieces make a vial on the shelf, which is dragged onto its slot.
    GameObject[] ArtRoom()
    {
        GameObject[] slots = new GameObject[3];
        Build(() =>
        {
            Transform level = Level.instance.transform;
            GameObject empty = Make<SpriteRenderer>("EmptyVial", level).gameObject;
            GameObject bucket = Piece("Backet", 3f, 3f);
            GameObject shelf = Make("Shelf", level);
            shelf.transform.position = new Vector3(4.24f, 0.83f, 8.01f);
            // Entries 0 to 2 name the pieces and entries 3 to 5 name the slots, so slot i is named
            // after the mix at 3 + i.
            string[] names = { "ColorBlue", "ColorRed", "ColorYellow", "Green", "Orange", "Purple" };
            GameObject[] pieces = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                pieces[i] = Piece(names[i], i * 1.5f - 1.5f, -3f);
                slots[i] = Piece(names[3 + i], i * 1.5f - 1.5f, 2.5f);
                slots[i].GetComponent<BoxCollider>().isTrigger = true;
            }
            GameObject vial = null;
            // vial is set only inside this lambda, and the loop below uses it, so the lambda must
            // have run by then.
            GameObject prefab = Host.Prefab(() => { vial = new GameObject("vial"); vial.AddComponent<SpriteRenderer>(); vial.AddComponent<BoxCollider>(); return vial; });
            foreach (GameObject go in new[] { pieces[0], pieces[1], pieces[2], vial })
            {
                Lvl1ArtRoom a = go.AddComponent<Lvl1ArtRoom>();
                a.prefabVial = prefab; a.parent = shelf; a.emptyVial = empty; a.backet = bucket;
                a.colorBlue = pieces[0]; a.colorRed = pieces[1]; a.colorYellow = pieces[2];
                // The vial gets press and drag handlers but no release handler; each piece gets
                // all three.
                Events(go, a.ColorPresed, a.ColorDrag, go == vial ? null : (UnityAction)a.ColorRealised);
            }
        });
        return slots;
    }

    /// <summary>
    /// Taps two pieces, then finds the made vial under Shelf by the slot's name and drags it onto
    /// the slot in 10 steps. Transform.Find succeeds only if the vial is named like its slot, for
    /// example Green.
    /// </summary>
    static void MakeAndPlace(string a, string b, GameObject slot)
    {
        Host.Tap(GameObject.Find(a));
        Host.Tap(GameObject.Find(b));
        GameObject vial = GameObject.Find("Shelf").transform.Find(slot.name).gameObject;
        Host.Drag(Host.ScreenPointOf(vial), Screen(slot.transform.position), 10);
    }

    [Fact]
    public void Lvl1ArtRoomVialsOfAllThreeMixesOnTheirSlotsFinishTheLevel()
    {
        GameObject[] slots = ArtRoom();
        MakeAndPlace("ColorBlue", "ColorYellow", slots[0]);
        MakeAndPlace("ColorRed", "ColorYellow", slots[1]);
        // After orange is placed, ColorLockedOrange is looked up by name and must carry (1, 0.5,
        // 0).
        Assert.Equal(new Color(1f, 0.5f, 0f), GameObject.Find("ColorLockedOrange").GetComponent<Renderer>().material.GetColor("_Color"));
        MakeAndPlace("ColorBlue", "ColorRed", slots[2]);
        Frames(1);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Cetkica: a red (0) and a blue (1) pot, and two fields that must be blue and red.
    SpriteRenderer[] Colouring()
    {
        SpriteRenderer[] fields = new SpriteRenderer[2];
        Build(() =>
        {
            // Hints(22) runs before the brush is set up, and every step id given below (2, 3, 6
            // and 11) is under 22.
            Hints(22);
            Cetkica brush = Piece("Cetkica", 2f, -3f).AddComponent<Cetkica>();
            brush.vrh = Make<SpriteRenderer>("Vrh", brush.transform);
            brush.vrhovi = new[] { MainScene.Blank("red"), MainScene.Blank("blue") };
            brush.bojeVrhova = new[] { Color.red, Color.blue };
            // Pot i gives the tip colour bojeVrhova[i] (0 red, 1 blue). Field i must end up as
            // ispravneBojeZaPolja[i]: field 0 blue, field 1 red.
            brush.ispravneBojeZaPolja = new[] { Color.blue, Color.red };
            brush.stepIDzaPolja = new[] { 2, 3 };
            brush.stepZaOdabirBoja = new[] { 6, 11 };
            brush.bojanka = Piece("Bojanka", 0f, 0f).AddComponent<MiniGameContrloller>();
            // The colouring board is moved back to z = 12, behind the pieces at z = 8.
            brush.bojanka.transform.position = new Vector3(0f, 0f, 12f);
            brush.Leptir = Make("Leptir", Level.instance.transform);
            for (int i = 0; i < 2; i++)
            {
                // Clicking pot i calls ClickOnPalleteColor(i), and clicking a field passes that
                // field to ClickOnField.
                UnityEventTools.AddIntPersistentListener(Piece("Pot" + i, i * 1.5f - 1.5f, -3f).AddComponent<ObjectClickEvents>().onClick, brush.ClickOnPalleteColor, i);
                fields[i] = Piece("Field" + i, i * 2f - 1f, 1f).AddComponent<SpriteRenderer>();
                UnityEventTools.AddObjectPersistentListener<GameObject>(fields[i].gameObject.AddComponent<ObjectClickEvents>().onClick, brush.ClickOnField, fields[i].gameObject);
            }
            brush.poljaZaBojenje = fields;
        });
        return fields;
    }

    /// <summary>
    /// Picks the pot, then the field, and waits 0.1 s before the caller checks the result.
    /// </summary>
    void Paint(int pot, SpriteRenderer field) { Host.Tap(GameObject.Find("Pot" + pot)); Host.Tap(field.gameObject); Wait(0.1f); }

    [Fact]
    public void CetkicaPaintingEachFieldItsColourFinishesTheLevel()
    {
        SpriteRenderer[] fields = Colouring();
        // Pot 1 is blue, field 0's right colour; the door must stay shut until field 1 is red as
        // well.
        Paint(1, fields[0]);
        Assert.Equal(Color.blue, fields[0].color);
        Assert.False(Level.doorOpened);
        Paint(0, fields[1]);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ACetkicaFieldInTheWrongColourDoesNotFinishTheLevel()
    {
        SpriteRenderer[] fields = Colouring();
        // Red goes on both fields, which is wrong for field 0 and right for field 1, so the level
        // stays unfinished.
        Paint(0, fields[0]);
        Paint(0, fields[1]);
        Assert.Equal(Color.red, fields[0].color);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }
}
