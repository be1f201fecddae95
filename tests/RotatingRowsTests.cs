/*
 * Builds rotating puzzles in the level and plays them by taps and drags. There are four tiles
 * turned by a button, two rows of symbols slid by arrow buttons under either of two checkers, and
 * a ring dragged round its centre onto a place counted by a Counter. Rows fills the arrows field
 * that the row tests tap, and Ring returns the Counter so a test can read its count. The tests
 * wait after moves so the checks run before Level.doorOpened is read.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Rotating rows and tiles, under the level's root.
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
            // Tiles are added as "4", "3", "2", "1". Index i sets the position (i % 2 - 0.5, 0.5 -
            // i / 2): "4" top left, "3" top right, "2" bottom left and "1" bottom right.
            foreach (string name in new[] { "4", "3", "2", "1" })
            {
                int i = az.listOfAllElements.Count;
                GameObject t = Piece(name, az.transform, i % 2 - 0.5f, 0.5f - i / 2);
                t.AddComponent<PuzzleTracker>();
                az.listOfAllElements.Add(t);
            }
            // This is tile "4", starting at (-0.5, 0.5).
            tile = az.listOfAllElements[0];
            button = Piece("Turn", board.transform, 0f, -1.5f);
            ActivatorCall call = button.AddComponent<ActivatorCall>();
            // The four indices pick the tiles from listOfAllElements for the button's turn.
            call.obj1 = 0; call.obj2 = 1; call.obj3 = 2; call.obj4 = 3;
            call.ClickPuzzle = az.gameObject;
            OnClick(button, call.CallClickPuzzle);
        });
        Tap(button);
        Wait(1f);
        // One turn moves tile "4" from the top left to the bottom left.
        Assert.Equal(new Vector3(-0.5f, -0.5f, 8f), tile.transform.position);
        Assert.False(Level.doorOpened);
        Tap(button);
        Wait(1.6f);
        // A second turn brings it to the bottom right, the place that finishes the level.
        Assert.Equal(new Vector3(0.5f, -0.5f, 8f), tile.transform.position);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Rows under their checker (Line_5_7 under a FieldController, or LineCorrect under a
    // FieldCheck): arrows slide a row's four symbols one place.
    GameObject[,] arrows = new GameObject[2, 2];

    void Rows(bool lineCorrect)
    {
        Build(() =>
        {
            // The level holds two hint steps, one for each row.
            Hints(2);
            GameObject fields = Make("Fields", Make("Game", LevelRoot).transform);
            if (lineCorrect) fields.AddComponent<FieldCheck>(); else fields.AddComponent<FieldController>();
            for (int r = 0; r < 2; r++)
            {
                GameObject row = Make("Row" + r, fields.transform);
                // Row 0 lies at y -1 and row 1 at y 1, at z 9 behind the arrows.
                row.transform.position = new Vector3(0f, r * 2f - 1f, 9f);
                GameObject[] objects = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    objects[i] = Make("Symbol" + i, row.transform);
                    // Symbols sit 2 apart at local x -4, -2, 0 and 2.
                    objects[i].transform.localPosition = new Vector3(i * 2f - 4f, 0f, 0f);
                    objects[i].AddComponent<LineObject>();
                }
                // The arrows stand 2 to either side of the board's centre, at the height of their
                // row.
                arrows[r, 0] = Piece("Left" + r, LevelRoot, -2f, r * 2f - 1f);
                arrows[r, 1] = Piece("Right" + r, LevelRoot, 2f, r * 2f - 1f);
                if (lineCorrect)
                {
                    LineCorrect line = row.AddComponent<LineCorrect>();
                    line.objects = objects;
                    line.startPlace = r;
                    // Row 0 wants index 1 and row 1 wants index 0. Each row also starts at the
                    // place given by its own startPlace.
                    line.correctIndex = r == 0 ? 1 : 0;
                    OnClick(arrows[r, 0], line.ObjectsToLeft);
                    OnClick(arrows[r, 1], line.ObjectsToRight);
                }
                else
                {
                    Line_5_7 line = row.AddComponent<Line_5_7>();
                    line.objects = objects;
                    // Row 0 wants index 3 and row 1 index 1. The test solves this with one left
                    // slide on row 0 and one right slide on row 1.
                    line.correctIndex = r == 0 ? 3 : 1;
                    OnClick(arrows[r, 0], line.ObjectsToLeft);
                    OnClick(arrows[r, 1], line.ObjectsToRight);
                }
            }
        });
    }

    [Fact]
    public void RowsSlidToTheirSymbolsFinishTheLevel()
    {
        Rows(false);
        Tap(arrows[0, 0], arrows[1, 1]);
        Wait(1f);
        // After one left slide, Symbol1 has moved from x -2 to -4.
        Assert.Equal(-4f, LevelRoot.Find("Game/Fields/Row0/Symbol1").position.x, 1);
        Wait(1f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AMoveBeforeTheWaitEndsKeepsTheLevelOpen()
    {
        Rows(false);
        Tap(arrows[0, 0], arrows[1, 1]);
        Wait(1f);
        // Undoing row 1 within the wait unsolves the board, so the door stays shut. Sliding row 1
        // right again below solves it once more.
        Tap(arrows[1, 0]);
        Wait(2f);
        Assert.False(Level.doorOpened);
        Tap(arrows[1, 1]);
        Wait(2f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // LineCorrect: each row starts at its own place; a wrong row keeps the level open.
    [Fact]
    public void LinesTurnedToTheirPlacesFinishTheLevelAndAWrongLineDoesNot()
    {
        Rows(true);
        // Row 1 is slid the wrong way here. Two right slides below bring it one place past where
        // it started, which solves it.
        Tap(arrows[0, 0], arrows[1, 0]);
        Wait(2.5f);
        Assert.False(Level.doorOpened);
        Tap(arrows[1, 1], arrows[1, 1]);
        Wait(2.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // StitRotation: a ring dragged round its centre turns its marker onto the place; the Counter
    // counts the rings in place.
    Counter Ring(int rings)
    {
        Counter counter = null;
        Build(() =>
        {
            counter = Make<Counter>("Counter", LevelRoot);
            // The level finishes once this many rings are in place.
            counter.finishCounter = rings;
            UnityEventTools.AddPersistentListener(counter.onFinishCounter, Level.instance.FinishLevel);
            GameObject ring = Make("Ring", LevelRoot);
            ring.transform.position = new Vector3(0f, 0f, 8f);
            // A radius of 1.5 takes the drag, which runs at radius 1.2 from the centre.
            ring.AddComponent<CircleCollider2D>().radius = 1.5f;
            StitRotation stit = ring.AddComponent<StitRotation>();
            stit.counter = counter.gameObject;
            UnityEventTools.AddPersistentListener(ring.AddComponent<ObjectClickEvents>().onDrag, stit.OnDrag);
            // The marker starts at (1, 0) and the place is at (0, 1). A quarter turn anticlockwise
            // lays the marker on the place.
            Piece("Marker", ring.transform, 1f, 0f, 0.3f).GetComponent<BoxCollider>().isTrigger = true;
            GameObject place = Piece("Place", LevelRoot, 0f, 1f, 0.3f);
            place.GetComponent<BoxCollider>().isTrigger = true;
            OnTriggerEnterEvent e = place.AddComponent<OnTriggerEnterEvent>();
            e.otherName = "Marker";
            // Entering the place sets the flag to true and leaving it sets it to false. This lets
            // a ring turned back off the place take its count back.
            UnityEventTools.AddBoolPersistentListener(e.onOtherEnter, stit.SetEnterToDestination, true);
            UnityEventTools.AddBoolPersistentListener(e.onOtherExit, stit.SetEnterToDestination, false);
        });
        return counter;
    }

    static void Turn(float fromX, float fromY, float toX, float toY)
    {
        Camera cam = Camera.main;
        Host.Drag(cam.WorldToScreenPoint(new Vector3(fromX, fromY, 8f)), cam.WorldToScreenPoint(new Vector3(toX, toY, 8f)), 10);
    }

    [Fact]
    public void ARingTurnedOntoItsPlaceIsCountedAndFinishesTheLevel()
    {
        Ring(1);
        // Dragging from (-1.2, 0) to (0, -1.2) turns the ring from 180 degrees to 270, a quarter
        // turn anticlockwise, so z reads 90.
        Turn(-1.2f, 0f, 0f, -1.2f);
        Assert.Equal(90f, LevelRoot.Find("Ring").eulerAngles.z, 0);
        Wait(0.1f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ARingTurnedOffItsPlaceTakesItsCountBack()
    {
        Counter counter = Ring(2);
        Turn(-1.2f, 0f, 0f, -1.2f);
        Assert.Equal(1, counter.counter);
        // The reverse drag turns the marker off the place again, and the count falls back from 1
        // to 0.
        Turn(0f, -1.2f, -1.2f, 0f);
        Assert.Equal(0, counter.counter);
        NoExceptions();
    }
}
