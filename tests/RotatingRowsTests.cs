using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Job 19: rotating rows and tiles, under the level's root.
public class RotatingRowsTests : LevelPieceTest
{
    // ActivatorZalvoza: four tiles named 1 to 4 in a square, turned one step round by a button.
    [Fact]
    public void TurningTheTilesUntilTheyReadInOrderFinishesTheLevel()
    {
        GameObject button = null, tile = null;
        Build(() =>
        {
            GameObject board = Make("Board", Make("Game", LevelRoot).transform);
            board.AddComponent<Animator>();
            ActivatorZalvoza az = Make<ActivatorZalvoza>("Tiles", board.transform);
            az.background = Piece("Background", LevelRoot, 0f, -3f);
            foreach (string name in new[] { "4", "3", "2", "1" })
            {
                int i = az.listOfAllElements.Count;
                GameObject t = Piece(name, az.transform, i % 2 - 0.5f, 0.5f - i / 2);
                t.AddComponent<PuzzleTracker>();
                az.listOfAllElements.Add(t);
            }
            tile = az.listOfAllElements[0];
            button = Piece("Turn", board.transform, 0f, -1.5f);
            ActivatorCall call = button.AddComponent<ActivatorCall>();
            call.obj1 = 0; call.obj2 = 1; call.obj3 = 2; call.obj4 = 3;
            call.ClickPuzzle = az.gameObject;
            OnClick(button, call.CallClickPuzzle);
        });
        Tap(button);
        Wait(1f);
        Assert.Equal(new Vector3(-0.5f, -0.5f, 8f), tile.transform.position);
        Assert.False(Level.doorOpened);
        Tap(button);
        Wait(1.6f);
        Assert.Equal(new Vector3(0.5f, -0.5f, 8f), tile.transform.position);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Line_5_7 rows under a FieldController: arrows slide a row's four symbols one place.
    GameObject[,] arrows = new GameObject[2, 2];

    void Rows()
    {
        Build(() =>
        {
            Hints(2);
            FieldController fc = Make<FieldController>("Fields", Make("Game", LevelRoot).transform);
            for (int r = 0; r < 2; r++)
            {
                Line_5_7 row = Make<Line_5_7>("Row" + r, fc.transform);
                row.transform.position = new Vector3(0f, r * 2f - 1f, 9f);
                row.correctIndex = r == 0 ? 3 : 1;
                row.objects = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    row.objects[i] = Make("Symbol" + i, row.transform);
                    row.objects[i].transform.localPosition = new Vector3(i * 2f - 4f, 0f, 0f);
                    row.objects[i].AddComponent<LineObject>();
                }
                OnClick(arrows[r, 0] = Piece("Left" + r, LevelRoot, -2f, r * 2f - 1f), row.ObjectsToLeft);
                OnClick(arrows[r, 1] = Piece("Right" + r, LevelRoot, 2f, r * 2f - 1f), row.ObjectsToRight);
            }
        });
    }

    [Fact]
    public void RowsSlidToTheirSymbolsFinishTheLevel()
    {
        Rows();
        Tap(arrows[0, 0], arrows[1, 1]);
        Wait(1f);
        Assert.Equal(-4f, LevelRoot.Find("Game/Fields/Row0/Symbol1").position.x, 1);
        Wait(1f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AMoveBeforeTheWaitEndsKeepsTheLevelOpen()
    {
        Rows();
        Tap(arrows[0, 0], arrows[1, 1]);
        Wait(1f);
        Tap(arrows[1, 0]);
        Wait(2f);
        Assert.False(Level.doorOpened);
        Tap(arrows[1, 1]);
        Wait(2f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }
}
