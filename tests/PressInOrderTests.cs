/*
 * Tests the press-in-order puzzles in the loaded level: Clicked buttons, CounterTrigger on its own
 * or with CounterElement, CounterTriggerLVL1, Tasteri keys, MemoryZvuk bird sounds, and MoveBall
 * along a path of MoveSphere1 points. Each helper builds its pieces inside Build and wires their
 * input, through Events or persistent listeners, to the puzzle method, and the puzzle calls
 * FinishLevel at the end. The tests then tap, click or drag, and check Level.doorOpened, played
 * sounds and object states.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;
using static PuzzleParts;

// Press in order, in the loaded level of the main scene; the main camera's touch
// routes the clicks to each piece's ObjectClickEvents.
public class PressInOrderTests : MainSceneTest
{
    // Both buttons carry Clicked, each wired to its own click.
    void ClickedButtons(out GameObject left, out GameObject right)
    {
        // C# lambdas cannot capture out parameters, so the Build callback fills this array, and
        // the out values are set after it.
        GameObject[] b = new GameObject[2];
        Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                // Left sits at x -2 and right at x 2.
                b[i] = Piece(i == 0 ? "ButtonLeft" : "ButtonRight", i * 4f - 2f, 0f);
                // Each button's own Clicked component gets the click through ClickGame.
                Events(b[i], null, null, null, b[i].AddComponent<Clicked>().ClickGame);
            }
        });
        left = b[0]; right = b[1];
    }

    static void Press(GameObject left, GameObject right, string order)
    {
        // 'L' clicks left; any other character clicks right.
        foreach (char c in order) Click(c == 'L' ? left : right);
    }

    [Fact]
    public void ClickedButtonsInOrderFinishTheLevelAgainAfterARestart()
    {
        Tap("PlayButton");
        GameObject left, right;
        ClickedButtons(out left, out right);
        Press(left, right, "LRRRLRLLR");
        Assert.True(Level.doorOpened);
        // After the restart both buttons are rebuilt, and the sequence one press short keeps the
        // door shut until the final R.
        Tap("RestartButton");
        Frames(2);
        ClickedButtons(out left, out right);
        Press(left, right, "LRRRLRLL");
        Assert.False(Level.doorOpened);
        Press(left, right, "R");
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Elements 3, 1, 2 in that order; each calls the counter with its id, or, as CounterElement,
    // with its place in the order.
    CounterTrigger Counter(bool resetOnMistake, GameObject wrong, bool elements = false)
    {
        CounterTrigger ct = null;
        Build(() =>
        {
            ct = Make<CounterTrigger>("Counter", Level.instance.transform);
            ct.maxCounter = 3;
            ct.ordered = true;
            ct.resetOnMistake = resetOnMistake;
            // The required order is element 3, then 1, then 2.
            ct.orderedObject = new[] { 3, 1, 2 };
            // The test for the right order waits 0.6 seconds, just past this delay, before
            // checking the door.
            ct.delay = 0.5f;
            UnityEventTools.AddPersistentListener(ct.onCounterEnd, Level.instance.FinishLevel);
            // A mistake activates the given wrong object, which the tests keep inactive at first.
            UnityEventTools.AddBoolPersistentListener(ct.onMistake, wrong.SetActive, true);
            for (int id = 1; id <= 3; id++)
            {
                GameObject e = Piece("Element" + id, id * 1.5f - 3f, 0f);
                // In the plain form each element passes its id to TriggerCounterWithObject, and
                // continue skips the CounterElement setup.
                if (!elements) { UnityEventTools.AddIntPersistentListener(Events(e, null, null, null).onClick, ct.TriggerCounterWithObject, id); continue; }
                CounterElement ce = e.AddComponent<CounterElement>();
                ce.counter = ct.gameObject;
                // id % 3 gives the place in the order: Element3 gets 0, Element1 gets 1 and
                // Element2 gets 2.
                ce.order = new[] { id % 3 };
                Events(e, null, null, null, ce.Click);
            }
        });
        return ct;
    }

    [Fact]
    public void CounterTriggerElementsInOrderFinishTheLevelWithNoMistake()
    {
        GameObject wrong = Make("Wrong");
        wrong.SetActive(false);
        Counter(false, wrong);
        foreach (string e in new[] { "Element3", "Element1", "Element2" }) Tap(e);
        Wait(0.6f);
        Assert.True(Level.doorOpened);
        // The achievement sound plays once, and the mistake object stays inactive.
        Assert.Equal(1, Played(SoundsController.SOUND_IDS.ACHIEVEMENT));
        Assert.False(wrong.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void ACounterTriggerElementOutOfOrderIsAMistakeAndStartsTheCountAgain()
    {
        GameObject wrong = Make("Wrong");
        wrong.SetActive(false);
        Counter(true, wrong);
        // Element2 after Element3 is wrong. With resetOnMistake the count restarts, and the
        // following 1 and 2 do not complete the order.
        foreach (string e in new[] { "Element3", "Element2", "Element1", "Element2" }) Tap(e);
        Frames(2);
        Assert.True(wrong.activeSelf);
        Assert.False(Level.doorOpened);
        foreach (string e in new[] { "Element3", "Element1", "Element2" }) Tap(e);
        Frames(2);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AnUnorderedCounterTriggerLVL1CountsEveryTriggerToItsEnd()
    {
        Build(() =>
        {
            CounterTriggerLVL1 ct = Make<CounterTriggerLVL1>("CounterLvl1", Level.instance.transform);
            // The counter is unordered, so Note1 before Note0 still reaches maxCounter 2.
            ct.maxCounter = 2;
            UnityEventTools.AddPersistentListener(ct.onCounterEnd, Level.instance.FinishLevel);
            for (int id = 0; id < 2; id++)
                UnityEventTools.AddIntPersistentListener(Events(Piece("Note" + id, id * 1.5f - 1f, 0f), null, null, null).onClick, ct.TriggerCounter, id);
        });
        Tap("Note1");
        Tap("Note0");
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void CounterElementsPressedInOrderFinishTheLevel()
    {
        // Wrong is left active here because this test checks only the door.
        Counter(false, Make("Wrong"), true);
        foreach (string e in new[] { "Element3", "Element1", "Element2" }) Tap(e);
        Frames(2);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AWrongCounterElementResetsTheCountWithTheErrorSound()
    {
        GameObject wrong = Make("Wrong");
        wrong.SetActive(false);
        Counter(false, wrong, true);
        foreach (string e in new[] { "Element3", "Element2" }) Tap(e);
        Assert.True(wrong.activeSelf);
        // The wrong element both activates the mistake object and plays the error sound once.
        Assert.Equal(1, Played(SoundsController.SOUND_IDS.ERROR));
        foreach (string e in new[] { "Element3", "Element1", "Element2" }) Tap(e);
        Frames(2);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Tasteri on the level: keys 1 and 2 must be pressed 2, 1, 2.
    void Keys()
    {
        Build(() =>
        {
            Hints(6);
            Tasteri keys = Level.instance.gameObject.AddComponent<Tasteri>();
            // Keys must be pressed 2, 1, 2; each key passes its number to TasterPressed.
            keys.redosled = new[] { 2, 1, 2 };
            keys.pointer = Make("Pointer", Level.instance.transform);
            for (int i = 1; i <= 2; i++) UnityEventTools.AddIntPersistentListener(Events(Piece("Key" + i, i * 2f - 3f, 0f), null, null, null).onClick, keys.TasterPressed, i);
        });
    }

    [Fact]
    public void TasteriKeysInOrderFinishTheLevel()
    {
        Keys();
        foreach (string k in new[] { "Key2", "Key1", "Key2" }) Tap(k);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AWrongTasteriKeyStartsTheOrderAgain()
    {
        Keys();
        // The second Key1 is wrong. The Key2 after it counts as the first press of a new try, so
        // Key1 and Key2 then finish the level.
        foreach (string k in new[] { "Key2", "Key1", "Key1", "Key2" }) Tap(k);
        Assert.False(Level.doorOpened);
        foreach (string k in new[] { "Key1", "Key2" }) Tap(k);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void MemoryZvukPlaysTheFourBirdsInItsOrderThenFreesThem()
    {
        BoxCollider[] birds = new BoxCollider[4];
        GameObject particle = null;
        Build(() =>
        {
            GameObject go = Piece("Play", 0f, -2f);
            MemoryZvuk mz = go.AddComponent<MemoryZvuk>();
            mz.delay = 0.5f;
            for (int i = 0; i < 4; i++) birds[i] = Piece("Bird" + i, i * 1.5f - 2f, 1f).GetComponent<BoxCollider>();
            mz.birds = birds;
            mz.Particle = particle = Make("Particle", go.transform);
            Events(go, null, null, null, mz.Play);
        });
        Tap("Play");
        Assert.False(birds[0].enabled);
        // 0.3 + 8 * 0.5 + 3.6 = 7.9 seconds covers the whole playback: 3 dove, 2 crow, 2 owl and 2
        // parrot sounds.
        Wait(0.3f + 8 * 0.5f + 3.6f);
        Assert.Equal(3, Played(SoundsController.SOUND_IDS.DOVE));
        Assert.Equal(2, Played(SoundsController.SOUND_IDS.CROW));
        Assert.Equal(2, Played(SoundsController.SOUND_IDS.OWL));
        Assert.Equal(2, Played(SoundsController.SOUND_IDS.PARROT));
        Assert.Equal(0, Played(SoundsController.SOUND_IDS.PETROLEUM_INTO_LANTERN));
        // The birds are disabled during playback and enabled again afterwards, and the particle is
        // switched off.
        Assert.True(birds[0].enabled);
        Assert.False(particle.activeSelf);
        NoExceptions();
    }

    // The ball path: the sphere and 15 points zig-zagging up and down; each point leads on to the next.
    GameObject BallPath()
    {
        GameObject sphere = null;
        Build(() =>
        {
            GameObject front = Make("Front", Make("Board", Level.instance.transform).transform);
            front.AddComponent<Animator>();
            Transform path = Make("Path", front.transform).transform;
            sphere = Make("Sphere", path);
            // The ball starts at height 1.2, level with the odd points.
            sphere.transform.position = new Vector3(0f, 1.2f, 8f);
            sphere.AddComponent<SphereCollider>();
            MoveBall ball = sphere.AddComponent<MoveBall>();
            Events(sphere, ball.Pressed, ball.Draging, null);
            GameObject[] points = new GameObject[15];
            for (int i = 0; i < 15; i++)
            {
                points[i] = Make("Point" + i, path);
                // All points share x 0; even points sit at height 0 and odd ones at 1.2, so the
                // path runs straight down and up.
                points[i].transform.position = new Vector3(0f, i % 2 * 1.2f, 8f);
                // Each point's collider starts disabled.
                points[i].AddComponent<SphereCollider>().enabled = false;
            }
            for (int i = 0; i < 15; i++)
            {
                MoveSphere1 m = points[i].AddComponent<MoveSphere1>();
                m.sphere = sphere;
                m.startPoint = points[0];
                m.points = points;
                m.speed = 60f;
                m.pointsMistake = new GameObject[8];
                // Each point holds only its next point, in slot 0 for even points and slot 4 for
                // odd ones; point 14, the last, leads nowhere.
                if (i < 14) m.pointsMistake[i % 2 == 0 ? 0 : 4] = points[i + 1];
            }
            ball.dole = points[0];
        });
        return sphere;
    }

    // A straight swipe pressed near the ball's right edge.
    static void Swipe(GameObject ball, float dx, float dy)
    {
        // The press starts 0.4 to the right of the ball's centre.
        Vector3 p = ball.transform.position + new Vector3(0.4f, 0f, 0f);
        Host.Drag(Screen(p), Screen(p + new Vector3(dx, dy, 0f)));
        // 0.2 seconds lets the ball move before the next swipe or assertion.
        Wait(0.2f);
    }

    [Fact]
    public void MoveBallSwipedAlongThePathFinishesTheLevel()
    {
        GameObject ball = BallPath();
        // Fourteen swipes alternate down and up, one for each step from point to point along the
        // path.
        for (int i = 0; i < 14; i++) Swipe(ball, 0f, i % 2 == 0 ? -0.6f : 0.6f);
        Wait(1.4f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AMoveBallSwipeWithNoPointThatWayLeavesTheBall()
    {
        GameObject ball = BallPath();
        // A sideways swipe leaves the ball at 1.2; the downward swipe after it moves the ball to
        // 0.
        Swipe(ball, 0.6f, 0f);
        Assert.Equal(1.2f, ball.transform.position.y, 3);
        Swipe(ball, 0f, -0.6f);
        Assert.Equal(0f, ball.transform.position.y, 3);
        NoExceptions();
    }
}
