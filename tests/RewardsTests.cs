/*
 * Drives the reward flow from the program's start in the main scene. It taps the free spin, spins,
 * and reads the prize, the counts and the stored cooldown back from PlayerPrefs.
 * RelaunchInCooldown writes the cooldown keys before Relaunch, so the program starts with a
 * cooldown already running. The video path is played by UnitySendMessage calls to the Komunikacija
 * object. The last test builds its own Animator wheel from eight trigger fields and a pointer
 * collider, and checks which field stops under the pointer.
 */
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Rewards, from the program's start: the spin wheel and its cooldown, and the Animator wheel (SpinWheel).
public class RewardsTests : MainSceneTest
{
    /// <summary>
    /// These are Unix seconds, the unit stored under timeEnd and timeStart.
    /// </summary>
    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    // Starts the program again with the stored cooldown ending the given seconds from now.
    void RelaunchInCooldown(long seconds)
    {
        PlayerPrefs.SetInt("notifSpin", 1);
        // With seconds = 2, the stored cooldown ends two seconds after the relaunch.
        PlayerPrefsX.SetLong("timeEnd", Now + seconds);
        Relaunch();
    }

    [Fact]
    public void SpinningTheWheelPaysThePrizeUnderThePointerStartsTheCooldownAndTheBadgeShowsAfterIt()
    {
        // A fixed seed makes the wheel stop on the same prize each run, which the assert below
        // names.
        UnityEngine.Random.InitState(7);
        Tap("FreeSpin");
        Spin("SpinStart");
        Assert.Equal("1xSkip", MainScene.SpinScreen.GetComponentInChildren<Stoper>().Prize.name);
        Assert.Equal(2, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal("1", Find("SpinWinCount").GetComponent<Text>().text);
        // The cooldown is a day, 86400 seconds, and the assert allows it to be up to 30 seconds
        // short.
        Assert.InRange(PlayerPrefsX.GetLong("timeEnd") - PlayerPrefsX.GetLong("timeStart"), 24 * 3600 - 30, 24 * 3600);
        Assert.True(Find("ButtonMoreRewards").activeSelf);
        // GameObject.Find returns only active objects, so null here means the free spin button is
        // hidden or gone.
        Assert.Null(GameObject.Find("FreeSpin"));

        RelaunchInCooldown(2);
        // Three seconds outlast the two-second cooldown, so the free spin and its badge are back.
        Wait(3f);
        Assert.True(Find("FreeSpin").activeSelf);
        Assert.True(Find("SpinBadge").GetComponent<Image>().enabled);
        NoExceptions();
    }

    [Fact]
    public void TheFreeSpinIsTakenOnceForEachCooldown()
    {
        Tap("FreeSpin");
        // The button is kept here because GameObject.Find cannot reach it once it is inactive
        // after the spin.
        GameObject spin = Find("SpinStart");
        Spin("SpinStart");
        long coins = PlayerPrefsX.GetLong("coins");
        int hints = PlayerPrefs.GetInt("hintsLeft"), skips = PlayerPrefs.GetInt("skipsLeft");

        // This is a second spin in the same cooldown: the test expects coins, hints and skips to
        // stay unchanged.
        Host.Tap(spin);
        Wait(1f);
        Tap("SpinStopInner");
        Wait(10f);
        Assert.False(spin.activeSelf);
        Assert.Equal(coins, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(skips, PlayerPrefs.GetInt("skipsLeft"));
        NoExceptions();
    }

    [Fact]
    public void DuringTheCooldownThereIsNoFreeSpinOnlyMoreRewardsWithTheTimeLeft()
    {
        RelaunchInCooldown(3600);
        Assert.Null(GameObject.Find("FreeSpin"));
        Assert.True(Find("ButtonMoreRewards").activeSelf);
        // A 3600-second cooldown read a moment after the relaunch shows 0:59 and some seconds.
        Assert.Matches(@"^Free spin in 0:59:[0-5][0-9]$", Find("SpinTimeLeft").GetComponent<Text>().text);
        Assert.Matches(@"^No free spin yet. Try again in 0:59:[0-5][0-9]$", UnityEngine.Object.FindObjectOfType<Timer>().timeLeftYouWin.text);

        // More rewards can't be pressed while no video is ready; once one is, it opens the wheel with
        // its video button only, and the watched video gives a spin again.
        Tap("ButtonMoreRewards");
        Assert.False(MainScene.SpinScreen.activeSelf);
        // Reports a video as ready. The wait gives the check time to enable More rewards.
        Android.UnitySendMessage("Komunikacija", "VideoAdsChecked", "true");
        Wait(1.1f);
        UnityEngine.Random.InitState(7);
        Tap("ButtonMoreRewards");
        Assert.True(MainScene.SpinScreen.activeSelf);
        Assert.Null(GameObject.Find("SpinStart"));
        Tap("SpinWatchVideo");
        Wait(0.2f);
        Android.UnitySendMessage("Komunikacija", "VideoAdFinished", "true");
        Host.Frame();
        // Hints are read after the video finishes and before the spin, so the assert below counts
        // only the spin's prize.
        int hints = PlayerPrefs.GetInt("hintsLeft");
        Spin("SpinAgain");
        Assert.Equal("x3Hint", Find("Stoper").GetComponent<Stoper>().Prize.name);
        Assert.Equal(hints + 2, PlayerPrefs.GetInt("hintsLeft"));
        NoExceptions();
    }

    [Fact]
    public void APauseAndResumeDuringTheCooldownDoesNotShortenIt()
    {
        RelaunchInCooldown(3600);
        Wait(3f);
        long timeStart = PlayerPrefsX.GetLong("timeStart");
        Host.Pause(true);
        Host.Pause(false);
        // Pausing and resuming must not rewrite timeStart, since that would move the cooldown's
        // start.
        Assert.Equal(timeStart, PlayerPrefsX.GetLong("timeStart"));
        Assert.Contains(Host.ActivityCalls, c => c.StartsWith("SqueduleNotif(1000"));
    }

    // The wheel's "spinWheel" clip, which the stand-in Animator does not play: a turn a second at the Animator's speed.
    class SpinClip : MonoBehaviour
    {
        public Transform wheel;
        void Update()
        {
            Animator anim = GetComponent<Animator>();
            // Turns clockwise one full turn a second at speed 1, so half a second at speed 1 turns
            // the wheel by -180 degrees.
            if (anim.currentState == "spinWheel") wheel.Rotate(0f, 0f, -360f * anim.speed * Time.deltaTime);
        }
    }

    [Fact]
    public void TheAnimatedWheelRewardsTheFieldUnderThePointerWhenItStops()
    {
        SpinWheel sw = null;
        Transform wheel = null;
        Host.Build(() =>
        {
            // The pointer is the screen's collider above the centre; the clip turns the wheel with its eight fields.
            GameObject screen = MainScene.Panel("SpinWheelScreen", MainScene.MainCanvas);
            // The pointer collider sits 150 units above the screen's centre, at the same distance
            // as the fields.
            screen.transform.position = new Vector3(540f, 960f, 0f);
            BoxCollider pointer = screen.AddComponent<BoxCollider>();
            pointer.center = new Vector3(0f, 150f, 0f);
            pointer.size = new Vector3(60f, 20f, 10f);
            screen.AddComponent<Animator>();
            wheel = MainScene.Panel("SpinWheelDisc", screen.transform).transform;
            screen.AddComponent<SpinClip>().wheel = wheel;
            for (int i = 0; i < 8; i++)
            {
                // Names follow Unity's pattern for duplicates: "polje", "polje (1)" up to "polje
                // (7)".
                GameObject field = MainScene.Panel(i == 0 ? "polje" : "polje (" + i + ")", wheel);
                field.tag = "pair";
                // Field i is placed 150 units from the centre, rotated 45 degrees clockwise per
                // index. Field 0 starts at the top, under the pointer, and field 2 is at the
                // right.
                field.transform.localPosition = Quaternion.Euler(0f, 0f, -45f * i) * new Vector3(0f, 150f, 0f);
                BoxCollider box = field.AddComponent<BoxCollider>();
                box.size = new Vector3(50f, 50f, 10f);
                box.isTrigger = true;
            }
            sw = screen.AddComponent<SpinWheel>();
            sw.Timer = GameObject.Find("SpinTimer");
            sw.delay = 0.5f;
            sw.startBtn = MainScene.Button("SpinWheelStart", screen.transform, sw.SpinTheWheel);
            sw.stopBtn = MainScene.Button("SpinWheelStop", screen.transform, sw.Stop);
            // The wheel's screen hides when the spin ends, which the last assert checks.
            UnityEventTools.AddBoolPersistentListener(sw.onSpiningEnd, screen.SetActive, false);
        });
        long coins = PlayerPrefsX.GetLong("coins");
        Tap("SpinWheelStart");
        Wait(1f);
        Tap("SpinWheelStop");
        Wait(3f);
        // After the stop and the wait, the field under the pointer is "polje", and its reward is
        // added to the coins.
        Assert.True(wheel.Find("polje").GetComponent<BoxCollider>().bounds.Intersects(sw.GetComponent<BoxCollider>().bounds));
        Assert.Equal(coins + 40, PlayerPrefsX.GetLong("coins"));
        Assert.False(sw.startBtn.enabled || sw.stopBtn.enabled);
        Assert.True(Find("ButtonMoreRewards").activeSelf);
        Assert.False(sw.gameObject.activeSelf);
        NoExceptions();
    }
}
