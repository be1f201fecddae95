using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Job 26: balls, throwing and tilt, built under the level that the main scene plays. The stand-in
// does not simulate motion: the tests check the force the tilt adds and place the ball where it
// would roll, while the game's own code moves the thrown and the falling balls.
public class BallsTiltTests : MainSceneTest
{
    readonly Level level;

    public BallsTiltTests()
    {
        Tap("PlayButton");
        level = Level.instance;
    }

    // A board with a ball steered by tilt and the zone that fills the bar while the ball is in it.
    PointBallEnter TiltBoard()
    {
        PointBallEnter zone = null;
        Build(() =>
        {
            GameObject board = Make("Board", level.transform);
            board.transform.localPosition = new Vector3(0f, 0f, 8f);
            GameObject ball = Make("Ball", board.transform);
            ball.transform.localPosition = new Vector3(-3f, 0f, 0f);
            ball.AddComponent<Rigidbody2D>();
            Accelerometer tilt = ball.AddComponent<Accelerometer>();
            tilt.speed = 10f;
            tilt.rotationSpeed = 10f;
            zone = board.AddComponent<PointBallEnter>();
            zone.ball = ball;
            zone.progressBarMask = Make("ProgressMask", board.transform);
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
        Host.Acceleration(new Vector3(0.5f, 0f, 0f));
        Frames(1);
        Rigidbody2D body = zone.ball.GetComponent<Rigidbody2D>();
        Assert.Equal(5f, body.addedForce.x, 3);
        Assert.Equal(330f, zone.ball.transform.eulerAngles.z, 1);

        zone.ball.transform.localPosition = new Vector3(0.5f, 0f, 0f);
        Wait(1.1f);
        Assert.True(Level.doorOpened);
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
        zone.ball.transform.localPosition = new Vector3(3f, 0f, 0f);
        Wait(0.1f);
        Assert.Equal(filled - 0.5f, zone.progressBarMask.transform.localPosition.y, 2);
        Assert.False(Level.doorOpened);
    }
}
