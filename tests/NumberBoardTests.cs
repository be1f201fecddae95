/*
 * Builds number puzzles and displays in the loaded level and plays them through taps, drags and
 * waits. There is a Calculator board whose tiles are swapped by taps, a ThreeLineCalculate board
 * filled by tapping a tile and then a slot, and a CountDown that drives two segment displays. A
 * tile carries its value only as the name of the sprite Digit makes. Its Jednacina gets the board
 * it reports to (calc or tlc) and a click wired to GetClickTriangle. The tests Wait before reading
 * Level.doorOpened so the boards' checks can end. Hidden reads a display back as the indices of
 * its active masks.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Number boards and displays, under the level's root.
public class NumberBoardTests : LevelPieceTest
{
    /// <summary>
    /// The sprite's name is the number's text, so 10 gives "10".
    /// </summary>
    static Sprite Digit(int n) { return MainScene.Blank(n.ToString()); }

    // A tile read by its sprite's name, swapped by taps (Jednacina) and checked by the board.
    static GameObject Tile(int value, Transform parent, Vector3 at, Calculator calc, ThreeLineCalculate tlc)
    {
        GameObject t = Piece("Tile", parent, at.x, at.y);
        t.AddComponent<SpriteRenderer>().sprite = Digit(value);
        t.AddComponent<Animator>();
        t.AddComponent<OnTriggerEnterEvent>().otherName = "Tile";
        Jednacina j = t.AddComponent<Jednacina>();
        j.calc = calc;
        j.tlc = tlc;
        OnClick(t, j.GetClickTriangle);
        return t;
    }

    /// <summary>
    /// A trigger box moved 0.05 along z from a tile placed at the same x and y, so a slot and its
    /// tile do not sit at the same depth.
    /// </summary>
    static GameObject Slot(string name, Transform parent, float x, float y)
    {
        GameObject s = Piece(name, parent, x, y);
        s.transform.position += new Vector3(0f, 0f, 0.05f);
        s.GetComponent<BoxCollider>().isTrigger = true;
        return s;
    }

    // Calculator: eleven slots, five lines of three through the centre slot 5, each to sum 18.
    // Solved, the slots hold 1, 2, 3, 5, 4, 6, 8, 7, 9, 10, 11; here 1 and 6 start swapped.
    [Fact]
    public void TilesSwappedSoEveryLineSumsTo18FinishTheLevelAndATileDroppedOffTheTilesGoesBack()
    {
        // Start values for slots 0 to 10 in order. Only slots 0 and 5 differ from the solved
        // order, holding 6 and 1.
        int[] start = { 6, 2, 3, 5, 4, 1, 8, 7, 9, 10, 11 };
        GameObject[] tiles = new GameObject[11];
        Build(() =>
        {
            GameObject board = Piece("Board", Make("Game", LevelRoot).transform, 0f, 0f, 6f);
            board.transform.position = new Vector3(0f, 0f, 9f);
            board.AddComponent<Animator>();
            Calculator calc = board.AddComponent<Calculator>();
            calc.lvl = Level.instance;
            calc.objFunct = board.AddComponent<ObjectFunctions>();
            calc.board = board.GetComponent<BoxCollider>();
            calc.boxcolider = true;
            calc.numbers = new GameObject[11];
            calc.boxcolliders = new BoxCollider[11];
            calc.pos = new Vector3[11];
            for (int i = 0; i < 11; i++)
            {
                // Four slots a row: x is i % 4 - 1.5 and y is 1.5 - i / 4, with integer division.
                // Slot 0 is at (-1.5, 1.5), slot 5 at (-0.5, 0.5) and slot 10 at (0.5, -0.5).
                calc.numbers[i] = Slot("Slot" + i, board.transform, i % 4 - 1.5f, 1.5f - i / 4);
                calc.numbers[i].AddComponent<NumberCheck>();
                // Each tile starts on its slot's position; the Calculator board passes no
                // ThreeLineCalculate.
                tiles[i] = Tile(start[i], board.transform, calc.numbers[i].transform.position, calc, null);
                calc.boxcolliders[i] = tiles[i].GetComponent<BoxCollider>();
            }
            // Tile 3 also moves by drag, and goes back when dropped off the other tiles.
            Jednacina drag = tiles[3].GetComponent<Jednacina>();
            drag.places = new BoxCollider[0];
            ObjectClickEvents e = tiles[3].GetComponent<ObjectClickEvents>();
            UnityEventTools.AddPersistentListener(e.onPressedEvent, drag.GetPos);
            UnityEventTools.AddPersistentListener(e.onDrag, drag.OnDraging);
            // UnityEvent calls persistent listeners in the order they were added, so Return runs
            // before ChangePosition on every release.
            UnityEventTools.AddPersistentListener(e.onRelesedEvent, drag.Return);
            UnityEventTools.AddPersistentListener(e.onRelesedEvent, drag.ChangePosition);
        });
        Vector3 home = tiles[3].transform.position;
        // Slot 3 is at x 1.5, so its tile spans 1 to 2; x 2.8 is to the right of every tile. The
        // drop lands on no tile, and tile 3 is expected back where it started.
        Host.Drag(Host.ScreenPointOf(tiles[3]), Camera.main.WorldToScreenPoint(new Vector3(2.8f, 1.5f, 8f)));
        Assert.Equal(home, tiles[3].transform.position);
        NoExceptions();
        // Swapping the 2 and the 3 leaves the board unsolved, so the door stays shut after the
        // wait.
        Tap(tiles[1], tiles[2]);
        Wait(1.5f);
        Assert.False(Level.doorOpened);
        // The first pair swaps the 2 and the 3 back, and the second pair swaps the 6 and the 1
        // into their solved slots. Tile 5 then stands on slot 0's x of -1.5.
        Tap(tiles[2], tiles[1], tiles[0], tiles[5]);
        Assert.Equal(-1.5f, tiles[5].transform.position.x, 3);
        Wait(1.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // ThreeLineCalculate: nine slots, three lines of four to sum 20 (slots 0-3, 0 4 5 6, 3 8 7 6).
    // Slot 8 starts empty; a tray holds a 3 and the 4 that belongs there. A tile goes into a slot by
    // a tap on it and a tap on the slot.
    [Fact]
    public void TilesPlacedSoEveryLineSumsTo20FinishTheLevelAndAWrongTileDoesNot()
    {
        // Values for slots 0 to 7; slot 8 has no tile.
        int[] solved = { 1, 3, 7, 9, 6, 8, 5, 2 };
        GameObject slot8 = null, three = null, four = null;
        Build(() =>
        {
            LevelRoot.gameObject.AddComponent<Animator>();
            GameObject board = Piece("Board", Make("Game", LevelRoot).transform, 0f, 0f, 6f);
            board.transform.position = new Vector3(0f, 0f, 9f);
            ThreeLineCalculate tlc = board.AddComponent<ThreeLineCalculate>();
            tlc.Matematika = board.AddComponent<Animator>();
            tlc.Matematika.SetBool("Front", true);
            tlc.level = LevelRoot.gameObject;
            tlc.tabla = board;
            tlc.boxcolider = true;
            tlc.pos = new Vector3[9];
            tlc.otee = new OnTriggerEnterEvent[9];
            // Indices 0 to 8 hold the slots, 9 to 16 the tiles on slots 0 to 7, and 17 the 4 from
            // the tray. The tray's 3 gets no entry.
            tlc.colliders = new BoxCollider[18];
            for (int i = 0; i < 9; i++)
            {
                // Three slots a row: x is i % 3 - 1 and y is 1.5 - i / 3, so slot 8 is at (1,
                // -0.5).
                GameObject slot = Slot("Slot" + i, board.transform, i % 3 - 1f, 1.5f - i / 3);
                tlc.otee[i] = slot.AddComponent<OnTriggerEnterEvent>();
                tlc.otee[i].otherName = "Tile";
                tlc.colliders[i] = slot.GetComponent<BoxCollider>();
                if (i < 8) tlc.colliders[9 + i] = Tile(solved[i], board.transform, slot.transform.position, null, tlc).GetComponent<BoxCollider>();
            }
            slot8 = tlc.colliders[8].gameObject;
            Jednacina place = slot8.AddComponent<Jednacina>();
            place.tlc = tlc;
            OnClick(slot8, place.PlaceClicked);
            three = Tile(3, board.transform, new Vector3(-1f, -2f, 8f), null, tlc);
            four = Tile(4, board.transform, new Vector3(1f, -2f, 8f), null, tlc);
            tlc.colliders[17] = four.GetComponent<BoxCollider>();
        });
        Tap(three, slot8);
        Assert.Equal(slot8.transform.position.x, three.transform.position.x, 3);
        Wait(1.5f);
        Assert.Equal(19, Object.FindObjectOfType<ThreeLineCalculate>().line3);
        Assert.False(Level.doorOpened);
        // Putting the 4 in place of the 3 gives 9 + 4 + 2 + 5 = 20 on the last line.
        Tap(four, three);
        Wait(1.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // CountDown on two 8-segment displays; an active mask hides its segment (0 top, 1 middle,
    // 2 bottom, 3 top left, 4 top right, 5 bottom left, 6 bottom right).
    CountDown Countdown(int max, GameObject timeUp)
    {
        CountDown cd = null;
        Build(() =>
        {
            cd = Make<CountDown>("CountDown", LevelRoot);
            cd.max = max;
            // displayDesetice shows the tens and display the units.
            cd.displayDesetice = Display("Tens", cd.transform);
            cd.display = Display("Units", cd.transform);
            UnityEventTools.AddBoolPersistentListener(cd.OnCounterFinish, timeUp.SetActive, true);
        });
        return cd;
    }

    static DisplayNumber8Segments Display(string name, Transform parent)
    {
        DisplayNumber8Segments d = Make<DisplayNumber8Segments>(name, parent);
        d.masks = new GameObject[7];
        for (int i = 0; i < 7; i++) d.masks[i] = Make("Mask" + i, d.transform);
        return d;
    }

    /// <summary>
    /// Builds the indices of the active masks in ascending order; masks 3 and 6 active gives "36".
    /// </summary>
    static string Hidden(DisplayNumber8Segments d)
    {
        string s = "";
        for (int i = 0; i < 7; i++) if (d.masks[i].activeSelf) s += i;
        return s;
    }

    [Fact]
    public void TheCountdownShowsEachSecondOnItsDisplaysToItsEnd()
    {
        GameObject timeUp = Make("TimeUp");
        timeUp.SetActive(false);
        CountDown cd = Countdown(12, timeUp);
        Frames(1);
        // Tens hides 0, 1, 2, 3 and 5, leaving segments 4 and 6 for a 1. Units hides 3 and 6 for a
        // 2, so the displays read 12.
        Assert.Equal("01235", Hidden(cd.displayDesetice));
        Assert.Equal("36", Hidden(cd.display));
        Wait(1f);
        // A second later the units show only segments 4 and 6, a 1, for 11.
        Assert.Equal("01235", Hidden(cd.display));
        Wait(11.5f);
        Assert.False(cd.gameObject.activeSelf);
        Assert.True(timeUp.activeSelf);
        // At the end only the middle segment is hidden on the units, a 0.
        Assert.Equal("1", Hidden(cd.display));
        NoExceptions();
    }

    [Fact]
    public void ACountdownThatStartsAtItsEndHidesWithoutFinishing()
    {
        GameObject timeUp = Make("TimeUp");
        timeUp.SetActive(false);
        // A maximum of 0 starts at the end: the test expects the countdown to hide without raising
        // OnCounterFinish.
        CountDown cd = Countdown(0, timeUp);
        Frames(2);
        Assert.False(cd.gameObject.activeSelf);
        Assert.False(timeUp.activeSelf);
    }
}
