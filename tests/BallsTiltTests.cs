/*
 * Builds small tilt, throw and catch puzzles under the level that the main scene plays, and checks
 * that each one finishes the level or holds it back as it should. The constructor taps Play for
 * every test instance. Helpers such as TiltBoard, Court, Catch and Maze assemble their objects
 * inside Build, wire events to the level with persistent listeners and return the piece the test
 * drives. Tilt sets the device acceleration and lets time pass, and Screen turns a world point on
 * the z = 8 plane, where the pieces sit, into screen pixels for drags. Level.doorOpened is the
 * finish check throughout.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;

// Balls, throwing and tilt, built under the level that the main scene plays. The stand-in
// does not simulate motion: the tests check the force that a tilt adds and place the ball where it
// would roll, while the game's own code moves the thrown and the falling balls.
public class BallsTiltTests : MainSceneTest
{
    /// <summary>
    /// The level that is current right after Play; every helper parents its objects under it.
    /// </summary>
    readonly Level level;

    public BallsTiltTests() { Tap("PlayButton"); level = Level.instance; }

    GameObject Trigger(string name, Vector3 at, Transform parent)
    {
        GameObject go = Clickable(name, at, parent);
        // A trigger collider reports overlaps without blocking, so balls can enter the basket,
        // box, floor and goal.
        go.GetComponent<Collider>().isTrigger = true;
        return go;
    }

    static Vector2 Screen(float x, float y) { return Camera.main.WorldToScreenPoint(new Vector3(x, y, 8f)); }
    static void Tilt(float x, float seconds) { Host.Acceleration(new Vector3(x, 0f, 0f)); Wait(seconds); }

    // A board with a ball steered by tilt and the zone that fills the bar while the ball is in it.
    PointBallEnter TiltBoard()
    {
        PointBallEnter zone = null;
        Build(() =>
        {
            zone = Make<PointBallEnter>("Board", level.transform);
            zone.ball = Make("Ball", zone.transform);
            // The ball starts at local x -3, left of the zone, which spans -1 to 1 with red limits
            // at -2 and 2. The bar therefore fills only once the ball is moved in.
            zone.ball.transform.localPosition = new Vector3(-3f, 0f, 0f);
            zone.ball.AddComponent<Rigidbody2D>();
            Accelerometer tilt = zone.ball.AddComponent<Accelerometer>();
            tilt.speed = tilt.rotationSpeed = 10f;
            zone.progressBarMask = Make("ProgressMask", zone.transform);
            // Both values are 1: the bar travels one unit in one second, so filling it takes 1 s
            // with the ball inside the zone.
            zone.progressFullPosition = zone.progressFullTime = 1f;
            zone.leftLocalX = -1f; zone.rightLocalX = 1f; zone.leftRedLocalX = -2f; zone.rightRedLocalX = 2f;
            UnityEventTools.AddPersistentListener(zone.onFullProgress, level.FinishLevel);
        });
        return zone;
    }

    [Fact]
    public void TiltedBallHeldInTheZoneFillsTheBarAndFinishesTheLevel()
    {
        PointBallEnter zone = TiltBoard();
        // One frame at tilt 0.5 with speed 10 adds a force of 0.5 × 10 = 5 along x. It also turns
        // the ball to 330°, which eulerAngles reports for a turn of -30°.
        Tilt(0.5f, Host.FrameTime);
        Rigidbody2D body = zone.ball.GetComponent<Rigidbody2D>();
        Assert.Equal(5f, body.addedForce.x, 3);
        Assert.Equal(330f, zone.ball.transform.eulerAngles.z, 1);
        // The ball is placed at 0.5, inside -1..1. Waiting 1.1 s goes past the one-second fill, so
        // onFullProgress calls FinishLevel.
        zone.ball.transform.localPosition = new Vector3(0.5f, 0f, 0f);
        Wait(1.1f);
        Assert.True(Level.doorOpened);
        // Once the bar is full, the ball leaves tilt control and is held in x.
        Assert.False(zone.ball.GetComponent<Accelerometer>().enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, body.constraints);
        NoExceptions();
    }

    [Fact]
    public void ABallPastTheRedLimitDrainsTheBarFiveTimesFaster()
    {
        PointBallEnter zone = TiltBoard();
        zone.ball.transform.localPosition = new Vector3(0.5f, 0f, 0f);
        Wait(0.6f);
        float filled = zone.progressBarMask.transform.localPosition.y;
        // After 0.6 s of filling, the ball jumps to x 3, past the red limit of 2. In 0.1 s the bar
        // falls 0.5, which is 5 × the fill rate of 1 per second × 0.1 s.
        zone.ball.transform.localPosition = new Vector3(3f, 0f, 0f);
        Wait(0.1f);
        Assert.Equal(filled - 0.5f, zone.progressBarMask.transform.localPosition.y, 2);
        // 0.6 s inside is short of the full second, so the level must stay unfinished.
        Assert.False(Level.doorOpened);
    }

    [Fact]
    public void TiltedDeskRollsOnItsWheelsOnceStarted()
    {
        AccelerometerDesk desk = null;
        Build(() =>
        {
            desk = Clickable("Desk", new Vector3(0f, -1f, 8f), level.transform).AddComponent<AccelerometerDesk>();
            desk.gameObject.AddComponent<Rigidbody>();
            desk.speed = 10f;
            desk.leftWheel = Make("LeftWheel", desk.transform);
            desk.rightWheel = Make("RightWheel", desk.transform);
            // The click calls SetAcitve(true); the first check after Tilt shows that before the
            // click, tilting adds no force.
            UnityEventTools.AddBoolPersistentListener(desk.gameObject.AddComponent<ObjectClickEvents>().onClick, desk.SetAcitve, true);
        });
        Tilt(0.5f, 0.1f);
        Rigidbody body = desk.GetComponent<Rigidbody>();
        Assert.Equal(Vector3.zero, body.addedForce);
        Click(desk.gameObject);
        // With the tilt still at 0.5 and speed 10, one frame adds a force of at least 5. The right
        // wheel reads 315°, which eulerAngles gives for a turn of -45°.
        desk.transform.position += new Vector3(0.5f, 0f, 0f);
        Frames(1);
        Assert.True(body.addedForce.x >= 5f);
        Assert.Equal(315f, desk.rightWheel.transform.eulerAngles.z, 1);
        NoExceptions();
    }

    // Lifts that the shake lowers: onShaked switches them off.
    GameObject Lifts()
    {
        GameObject lifts = null;
        Build(() =>
        {
            lifts = Make("Lifts", level.transform);
            // onShaked deactivates the lifts through a persistent listener with a fixed false
            // argument.
            UnityEventTools.AddBoolPersistentListener(Make<AccelerometerShake>("Shake", level.transform).onShaked, lifts.SetActive, false);
        });
        return lifts;
    }

    [Fact]
    public void ShakingLeftAndRightLowersTheLifts()
    {
        GameObject lifts = Lifts();
        // A swing to -3, a 0.5 s rest at 0 and a swing to 3 count as a shake.
        Tilt(-3f, 0.1f); Tilt(0f, 0.5f); Tilt(3f, 0.1f);
        Assert.False(lifts.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void ALongPauseBetweenShakesCountsAgain()
    {
        GameObject lifts = Lifts();
        // The same swings with 1.6 s between them leave the lifts up, so the allowed gap lies
        // between those two pauses.
        Tilt(-3f, 0.1f); Tilt(0f, 1.6f); Tilt(3f, 0.1f);
        Assert.True(lifts.activeSelf);
    }

    // Two balls to throw into the basket; PointCounter7_5 sits on the level root and copies the balls.
    PointCounter7_5 Court()
    {
        PointCounter7_5 counter = null;
        Build(() =>
        {
            HintWithAssets hint = level.gameObject.AddComponent<HintWithAssets>();
            // The level root gets one-slot hint arrays whose elements stay null.
            hint.steps = new UnityEvent[1]; hint.stepsHint = new int[1]; hint.stepObject = new GameObject[1];
            Make<Animator>("Net", level.transform).tag = "mrezica";
            // The basket trigger sits at (1.5, 1.5), the point that Throw drags to.
            Trigger("Kos", new Vector3(1.5f, 1.5f, 8f), level.transform);
            GameObject balls = Make("Balls", level.transform);
            for (int i = 0; i < 2; i++)
            {
                GameObject ball = Make("Ball" + i, balls.transform);
                // Ball i stands at x i - 2, that is -2 and -1, with y -2 and z 8.
                ball.transform.position = new Vector3(i - 2f, -2f, 8f);
                ball.AddComponent<SpriteRenderer>();
                ball.AddComponent<SphereCollider>();
                Ball7_5 throwing = ball.AddComponent<Ball7_5>();
                throwing.localYGround = -2f;
                throwing.senka = Make("Shadow", ball.transform);
                ObjectClickEvents click = ball.AddComponent<ObjectClickEvents>();
                UnityEventTools.AddPersistentListener(click.onPressedEvent, throwing.Pressed);
                UnityEventTools.AddPersistentListener(click.onDrag, throwing.OnMove);
                callParentBall inner = Make<callParentBall>("Inner", ball.transform);
                inner.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
                inner.pointer = Make("Pointer", level.transform);
            }
            // The original balls stay inactive. The counter's copies are the ones thrown, which is
            // why Throw reaches them through counter.firstBall.
            balls.SetActive(false);
            counter = level.gameObject.AddComponent<PointCounter7_5>();
            // Two baskets win the round.
            counter.points = 2;
            counter.balls = balls;
            counter.displayNumber = Make<DisplayNumber8Segments>("Timer", level.transform).gameObject;
        });
        // One frame lets the counter start and make its copies before firstBall is read.
        Frames(1);
        return counter;
    }

    static void Throw(PointCounter7_5 counter, int ball)
    {
        // GetChild on firstBall's parent picks copy 0 or 1. The drag runs from that copy's screen
        // point to the basket's, and two frames let the throw land.
        Host.Drag(Host.ScreenPointOf(counter.firstBall.transform.parent.GetChild(ball).gameObject), Screen(1.5f, 1.5f));
        Frames(2);
    }

    [Fact]
    public void BasketsScoredBeforeTheTimerRunsOutWinTheRound()
    {
        PointCounter7_5 counter = Court();
        Throw(counter, 0);
        Assert.Equal(1, PointCounter7_5.currentPoints);
        Throw(counter, 1);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void TheTimerRunningOutBringsNewBallsAndClearsThePoints()
    {
        PointCounter7_5 counter = Court();
        GameObject first = counter.firstBall;
        Throw(counter, 0);
        // Six seconds pass the round timer, so the point is lost and a fresh set of balls replaces
        // the first.
        Wait(6f);
        Assert.Equal(0, PointCounter7_5.currentPoints);
        Assert.NotSame(first, counter.firstBall);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    // A spawner that drops a wanted and an unwanted ball by turns every 2 s over a box the player drags.
    BoxController Catch()
    {
        BoxController box = null;
        Build(() =>
        {
            BallsSpown spawner = Make<BallsSpown>("Spawner", level.transform);
            spawner.transform.position = new Vector3(0f, 3f, 8f);
            // Prefab 0 is the wanted Basketball and prefab 1 the unwanted ball. They drop by turns
            // from y 3 every 2 s, and two wanted balls complete the count.
            spawner.ballsPrefabs = new[] { FallingBall(true), FallingBall(false) };
            spawner.numOfWantedBall = 2;
            spawner.ballEverySec = 2f;
            spawner.displayNumber = Make<DisplayNumber8Segments>("Count", level.transform).gameObject;
            // The floor trigger is 12 wide and 0.5 high at y -1.5, spanning x -6 to 6 below the
            // box at y 0.
            Trigger("Pod", new Vector3(0f, -1.5f, 8f), level.transform).GetComponent<BoxCollider>().size = new Vector3(12f, 0.5f, 1f);
            GameObject crate = Trigger("wooden-box", new Vector3(0f, 0f, 8f), level.transform);
            // The crate is tagged box7.4 and may be dragged between x -3.5 and 3. A click starts
            // the balls and a drag moves the box.
            crate.tag = "box7.4";
            box = crate.AddComponent<BoxController>();
            box.ballSpowner = spawner.gameObject;
            box.minX = -3.5f; box.maxX = 3f;
            box.ballsInside = new[] { Make("Inside0", crate.transform), Make("Inside1", crate.transform) };
            ObjectClickEvents click = crate.AddComponent<ObjectClickEvents>();
            UnityEventTools.AddPersistentListener(click.onClick, box.StartBalls);
            UnityEventTools.AddPersistentListener(click.onDrag, box.OnMove);
        });
        return box;
    }

    static GameObject FallingBall(bool wanted)
    {
        return Host.Prefab(() =>
        {
            // A template made through Host.Prefab. Each falling ball has a Rigidbody and a sphere
            // of radius 0.3, and BallFalling marks it as wanted or not.
            GameObject ball = new GameObject(wanted ? "Basketball" : "Ball", typeof(SpriteRenderer), typeof(Rigidbody), typeof(BallFallingBox));
            ball.AddComponent<SphereCollider>().radius = 0.3f;
            ball.AddComponent<BallFalling>().wantedBall = wanted;
            return ball;
        });
    }

    // Starts the balls, then drags the box under each new ball to be caught and away from the others.
    static void Play(BoxController box, int balls, bool catchUnwanted)
    {
        Click(box.gameObject);
        Transform spawner = box.ballSpowner.transform;
        for (int i = 0; i < balls; i++)
        {
            // The newest ball is the spawner's last child.
            Transform ball = spawner.GetChild(spawner.childCount - 1);
            float x = ball.position.x;
            // An unwanted ball, unless catchUnwanted is set, sends the box to the far side: to -3
            // if the ball is right of 0, otherwise to 2.5. Both lie within the limits -3.5 and 3.
            if (!ball.GetComponent<BallFalling>().wantedBall && !catchUnwanted) x = x > 0f ? -3f : 2.5f;
            Host.Drag(Host.ScreenPointOf(box.gameObject), Screen(x, 0f));
            Frames(95);
        }
    }

    [Fact]
    public void WantedFallingBallsCaughtInTheBoxFinishTheLevel()
    {
        BoxController box = Catch();
        // Three drops run wanted, unwanted, wanted. Both wanted balls are caught, showing
        // ballsInside[1], and the spawner is switched off.
        Play(box, 3, false);
        Assert.True(Level.doorOpened);
        Assert.True(box.ballsInside[1].activeSelf);
        Assert.False(box.ballSpowner.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AnUnwantedBallInTheBoxRestartsTheRound()
    {
        BoxController box = Catch();
        Vector3 start = box.transform.position;
        // With catchUnwanted set, the second drop, an unwanted ball, lands in the box. The game
        // logs its message, the count returns to 0 and the box goes back to its starting place.
        Play(box, 2, true);
        Assert.Contains(Host.Log, l => l.Contains("upala kosarkaska"));
        Assert.Equal(0, BallsSpown.collected);
        Assert.False(box.ballsInside[0].activeSelf);
        Assert.Equal(start, box.transform.position);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    // The tilt maze: its board, three levels under the level root, drops a ball a second after it opens.
    TerenController Maze()
    {
        TerenController board = null;
        Build(() =>
        {
            GameObject window = Make("Window", Make("MiniGame", level.transform).transform);
            window.AddComponent<Animator>();
            board = Make<TerenController>("mini igrica", window.transform);
            board.transform.position = new Vector3(0f, 0f, 8f);
            board.ballPrefab = Host.Prefab(() =>
            {
                GameObject ball = new GameObject("Loptica", typeof(SphereCollider), typeof(Rigidbody), typeof(BallAccelerometer));
                // The prefab ball starts at local y 1 on the board, where the replacement test
                // expects each new clone.
                ball.transform.localPosition = new Vector3(0f, 1f, 0f);
                return ball;
            });
            OnTriggerEnterEvent goal = Trigger("Goal", new Vector3(2f, 1f, 8f), board.transform).AddComponent<OnTriggerEnterEvent>();
            // The goal reacts only to an object named LopticaClone, the name under which the tests
            // find the dropped ball.
            goal.otherName = "LopticaClone";
            UnityEventTools.AddPersistentListener(goal.onOtherEnter, board.Gol);
        });
        // Waiting 1.1 s covers the one-second delay before the board drops its first ball.
        Wait(1.1f);
        return board;
    }

    [Fact]
    public void MazeBallTiltedIntoTheGoalFinishesTheLevel()
    {
        TerenController board = Maze();
        GameObject ball = GameObject.Find("LopticaClone");
        Host.Acceleration(new Vector3(0.5f, -0.25f, 0f));
        Frames(1);
        // Acceleration (0.5, -0.25) gives a force of (1, -0.5), twice the acceleration, on one
        // frame.
        Assert.Equal(new Vector3(1f, -0.5f, 0f), ball.GetComponent<Rigidbody>().addedForce);
        ball.transform.position = new Vector3(2f, 1f, 8f);
        // The ball is set on the goal by hand. After 1.5 s the level is finished and the window's
        // Front flag is false.
        Wait(1.5f);
        Assert.True(Level.doorOpened);
        Assert.False(board.transform.parent.GetComponent<Animator>().GetBool("Front"));
        NoExceptions();
    }

    [Fact]
    public void AMazeBallOffTheBoardIsReplaced()
    {
        Maze();
        GameObject ball = GameObject.Find("LopticaClone");
        ball.transform.localPosition = new Vector3(0f, -1f, 0f);
        Frames(2);
        // The comparison uses ==, which UnityEngine.Object overloads so that a destroyed object
        // equals null; Assert.Null would check only the reference.
        Assert.True(ball == null);
        // The replacement is a new LopticaClone back at local y 1, the prefab's start.
        Assert.Equal(1f, GameObject.Find("LopticaClone").transform.localPosition.y);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }
}
