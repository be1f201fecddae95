/*
 * Tests a puzzle in which four balls move between eight points on a ring. BuildRing sets it up
 * from the Spots and Neighbours tables: each point knows its two neighbours and whether a ball
 * sits on it. Each ball knows its current point, its possible moves, and the shared arrays of all
 * balls and points. A CounterTrigger counts balls entering their goal points and calls
 * Level.FinishLevel when the count reaches four, which the tests observe through Level.doorOpened.
 * Moves are driven by pointer drags in Slide, and the restart button is wired to the first ball's
 * Restart.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Sliding balls on a ring of eight points, from the main scene.
public class SlidingBallsTests : MainSceneTest
{
    // Points 2, 4, 6, 8 are the corners where the balls start; 1, 3, 5, 7 lie between them.
    static readonly Vector3[] Spots = {
        new Vector3(-1.42f, 0f, 0f), new Vector3(1.396f, 1.132f, 0f), new Vector3(0f, -1.26f, 0f), new Vector3(-1.414f, 1.13f, 0f),
        new Vector3(1.39f, 0f, 0f), new Vector3(-1.419f, -1.259f, 0f), new Vector3(0f, 1.13f, 0f), new Vector3(1.392f, -1.258f, 0f) };
    /// <summary>
    /// Row i holds the two neighbours of point i + 1. For example, row 0 is {6, 4}, so point 1 lies
    /// between points 6 and 4.
    /// </summary>
    static readonly int[,] Neighbours = { { 6, 4 }, { 5, 7 }, { 6, 8 }, { 1, 7 }, { 8, 2 }, { 1, 3 }, { 4, 2 }, { 3, 5 } };
    /// <summary>
    /// Ball b starts on Start[b] and must reach Goal[b]. Each goal is a neighbour of its start, for
    /// example ball 0 goes from 6 to 1 and row 5 is {1, 3}, so one slide per ball finishes the
    /// level.
    /// </summary>
    static readonly int[] Start = { 6, 8, 4, 2 }, Goal = { 1, 3, 7, 5 };

    GameObject[] balls = new GameObject[4], points = new GameObject[8];
    GameObject restart;

    void BuildRing()
    {
        Build(() =>
        {
            GameObject root = Make("BiologyLevel");
            Level level = root.AddComponent<Level>();
            level.door = Make("Door", root.transform);
            level.door.AddComponent<Animator>();
            level.toNextLvl = Make("ToNext", root.transform);
            root.AddComponent<HintWithAssets>();
            root.AddComponent<pulsballs>();
            CounterTrigger counter = root.AddComponent<CounterTrigger>();
            counter.maxCounter = 4;
            UnityEventTools.AddPersistentListener(counter.onCounterEnd, level.FinishLevel);

            GameObject board = Make("Board", root.transform);
            // The board sits at z = 8, and the points are placed 0.1 further back than the balls.
            board.transform.position = new Vector3(0f, 0f, 8f);
            for (int i = 0; i < 8; i++)
            {
                GameObject p = Make("Point" + (i + 1), board.transform);
                p.transform.localPosition = Spots[i] + new Vector3(0f, 0f, 0.1f);
                BoxCollider box = p.AddComponent<BoxCollider>();
                box.size = new Vector3(0.8f, 0.8f, 0.1f);
                box.isTrigger = true;
                BiologyLvl3_Point point = p.AddComponent<BiologyLvl3_Point>();
                point.pointID = i + 1;
                point.first = Neighbours[i, 0];
                point.second = Neighbours[i, 1];
                point.previousAndNextPointsID = new int[2];
                // A point starts taken only when a ball starts on it.
                point.taken = System.Array.IndexOf(Start, i + 1) >= 0;
                p.AddComponent<BiologyLvl3Direction>().point = point;
                p.AddComponent<OnTriggerEnterEvent>();
                points[i] = p;
            }
            for (int b = 0; b < 4; b++)
            {
                GameObject ball = Make("Ball" + b, board.transform);
                // Points are numbered from 1, so the spot and neighbour rows of point n are at
                // index n - 1.
                ball.transform.localPosition = Spots[Start[b] - 1];
                ball.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1f);
                ball.AddComponent<Rigidbody>().isKinematic = true;
                BilogyLvl3_ballMove1 move = ball.AddComponent<BilogyLvl3_ballMove1>();
                move.currentPoint = Start[b];
                move.possibleMoves = new[] { Neighbours[Start[b] - 1, 0], Neighbours[Start[b] - 1, 1] };
                ObjectClickEvents click = ball.AddComponent<ObjectClickEvents>();
                UnityEventTools.AddPersistentListener(click.onPressedEvent, move.Pressed);
                UnityEventTools.AddPersistentListener(click.onRelesedEvent, move.Relese);
                UnityEventTools.AddPersistentListener(click.onClick, move.Click);
                balls[b] = ball;
                // The goal point reacts only to the ball with this name. Each such entry adds to
                // the counter that finishes the level at four.
                OnTriggerEnterEvent goal = points[Goal[b] - 1].GetComponent<OnTriggerEnterEvent>();
                goal.otherName = ball.name;
                UnityEventTools.AddIntPersistentListener(goal.onOtherEnter, counter.TriggerCounter, 0);
            }
            // A second loop, because every ball needs the full balls array, which is complete only
            // after the first loop.
            foreach (GameObject ball in balls)
            {
                BilogyLvl3_ballMove1 move = ball.GetComponent<BilogyLvl3_ballMove1>();
                move.balls = balls;
                move.points = points;
            }
            restart = Clickable("RestartBalls", new Vector3(0f, -3f, 8f), root.transform);
            // The restart button calls the first ball's Restart.
            UnityEventTools.AddPersistentListener(restart.AddComponent<ObjectClickEvents>().onClick, balls[0].GetComponent<BilogyLvl3_ballMove1>().Restart);
        });
        // Two frames run before the tests start to drive input.
        Frames(2);
    }

    // Presses a ball and drags the pointer onto a point.
    void Slide(GameObject ball, int pointId)
    {
        Host.Drag(Host.ScreenPointOf(ball), Host.ScreenPointOf(points[pointId - 1]));
        // Twenty frames give the ball time to finish moving before anything is checked.
        Frames(20);
    }

    [Fact]
    public void BallsSlidOntoTheirPointsFinishTheLevel()
    {
        BuildRing();
        Click(balls[0]);
        Wait(0.5f);
        // A clicked ball is expected to grow above its normal scale.
        Assert.True(balls[0].transform.localScale.x > 1.05f);

        for (int b = 0; b < 4; b++) Slide(balls[b], Goal[b]);
        // Each ball ends on its goal point, within three decimal places of x.
        for (int b = 0; b < 4; b++) Assert.Equal(points[Goal[b] - 1].transform.position.x, balls[b].transform.position.x, 3);
        Wait(1f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ATakenOrDistantPointRefusesTheBallAndRestartPutsThemBack()
    {
        BuildRing();
        Vector3 start = balls[0].transform.position;
        // Point 5 is not a neighbour of point 6, where ball 0 starts, so the ball stays put.
        Slide(balls[0], 5);
        Assert.Equal(start, balls[0].transform.position);

        Slide(balls[0], 1);
        Assert.NotEqual(start, balls[0].transform.position);
        // Point 1 neighbours ball 2's point 4 but is now taken by ball 0, so ball 2 stays on point
        // 4.
        Slide(balls[2], 1);
        Assert.Equal(4, balls[2].GetComponent<BilogyLvl3_ballMove1>().currentPoint);

        Click(restart);
        Assert.Equal(start, balls[0].transform.position);
        // Restart puts ball 0 back on point 6, its start, and the door stays shut.
        Assert.Equal(6, balls[0].GetComponent<BilogyLvl3_ballMove1>().currentPoint);
        Assert.False(Level.doorOpened);
    }

    [Fact]
    public void RestartAfterAMoveOntoAPointTwoLeavesThatPointsNeighboursAsTheyWere()
    {
        BuildRing();
        BiologyLvl3_PointTwo two = null;
        Build(() =>
        {
            // A PointTwo with the same id and neighbours as point 1, on the same board.
            GameObject p = Clickable("PointTwo", new Vector3(2.5f, -3f, 8f), balls[0].transform.parent);
            two = p.AddComponent<BiologyLvl3_PointTwo>();
            two.pointID = 1;
            two.previousAndNextPointsID = new[] { 6, 4 };
            UnityEventTools.AddPersistentListener(p.AddComponent<ObjectClickEvents>().onClick, two.Click);
        });
        Click(balls[0]);
        // Ball 0 is selected first, so clicking the PointTwo moves it there and marks the point
        // taken.
        Click(two.gameObject);
        Assert.True(two.taken);
        Click(restart);
        // After restart, the point's neighbour list is still {6, 4}.
        Assert.Equal(new[] { 6, 4 }, two.previousAndNextPointsID);
    }
}
