using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Job 20: number boards and displays, under the level's root.
public class NumberBoardTests : LevelPieceTest
{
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
    public void TilesSwappedSoEveryLineSumsTo18FinishTheLevel()
    {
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
                calc.numbers[i] = Slot("Slot" + i, board.transform, i % 4 - 1.5f, 1.5f - i / 4);
                calc.numbers[i].AddComponent<NumberCheck>();
                tiles[i] = Tile(start[i], board.transform, calc.numbers[i].transform.position, calc, null);
                calc.boxcolliders[i] = tiles[i].GetComponent<BoxCollider>();
            }
        });
        Tap(tiles[1], tiles[2]);
        Wait(1.5f);
        Assert.False(Level.doorOpened);
        Tap(tiles[2], tiles[1], tiles[0], tiles[5]);
        Assert.Equal(-1.5f, tiles[5].transform.position.x, 3);
        Wait(1.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }
}
