/*
 * Drives the main scene's ad flows. A test taps buttons, checks in Host.ActivityCalls what the
 * game asked of the Android activity, then plays the activity's answer back and checks hints,
 * coins, screens and levels. Send delivers each answer to the Komunikacija object and runs one
 * frame, so the game has handled it before the next assertion. WinTheLevel is the shared route to
 * the win screen for the hint and interstitial tests. Dispose puts back static fields that the ad
 * code sets, because statics outlive the test instance and would carry into the next test.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Ads. The activity stand-in records the requests; its answers are played with UnitySendMessage.
public class AdsTests : MainSceneTest
{
    public override void Dispose()
    {
        // The next test starts with no watched hint video, no interstitial interval, secoundTime
        // false and no quit dialog open.
        VideoController.hintVideoWatched = false;
        RasporedNivoa.InterstitialPosleLvl = 0;
        NativeAdsManager.secoundTime = false;
        BackQuitGame.enabledDialog = false;
        base.Dispose();
    }

    static void Send(string method, string arg) { Android.UnitySendMessage("Komunikacija", method, arg); Host.Frame(); }

    // Plays the level, solves it with a tap and goes on to the win screen.
    static Level WinTheLevel(bool videoReady = true)
    {
        Tap("PlayButton");
        // Answers the game's video-ads check: the interstitial test passes false, the others true.
        Send("VideoAdsChecked", videoReady ? "true" : "false");
        Level level = Level.instance;
        GameObject solve = null;
        // The Solve object is linked to Level.FinishLevel as a persistent listener, so one click
        // ends the level. The one-second wait lets the finish play out before the next-level
        // button is clicked.
        Build(() =>
        {
            solve = Clickable("Solve", new Vector3(2f, 0f, 8f), level.transform);
            UnityEventTools.AddPersistentListener(solve.AddComponent<ObjectClickEvents>().onClick, level.FinishLevel);
        });
        Click(solve);
        Wait(1f);
        Click(level.toNextLvl);
        Assert.True(MainScene.YouWinScreen.activeSelf);
        return level;
    }

    [Fact]
    public void RewardedVideoWatchedGrantsAHint()
    {
        WinTheLevel();
        int hints = PlayerPrefs.GetInt("hintsLeft");
        Tap("FreeHintButton");
        Assert.Contains("PlayVideoAds(hint_video)", Host.ActivityCalls);
        // The tap alone gives nothing: the hint count stays the same until the activity reports
        // the video finished with true.
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));

        Send("VideoAdFinished", "true");
        Assert.Equal(hints + 1, PlayerPrefs.GetInt("hintsLeft"));
        Assert.True(Find("ContinueButton").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AClosedVideoGrantsNothing()
    {
        WinTheLevel();
        int hints = PlayerPrefs.GetInt("hintsLeft");
        Tap("FreeHintButton");
        // A closed playback and a finish reported as false must leave the hint count unchanged,
        // while Continue is still offered.
        Send("VideoPlayBackClosed", "false");
        Send("VideoAdFinished", "false");
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));
        Assert.True(Find("ContinueButton").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AWatchedCoinsOrSpinVideoPaysItsRewardAndAClosedOneNothing()
    {
        Send("VideoAdsChecked", "true");
        Tap("ShopButton");
        Tap("FreeCoins");
        Assert.Contains("PlayVideoAds(coin_video)", Host.ActivityCalls);
        Send("VideoAdFinished", "true");
        // The coin video pays out on VideoAdFinished(true), and the Coins text on screen must show
        // the same count as the one stored.
        Assert.Equal(600, PlayerPrefsX.GetLong("coins"));
        Assert.Equal("600", Find("Coins").GetComponent<UnityEngine.UI.Text>().text);
        Tap("CloseShop");

        // After the free spin, a video for a spin again: closed it gives none; watched, the spin leaves the cooldown.
        UnityEngine.Random.InitState(7);
        // Seeding Random with 7 before the spins fixes where the wheel stops, so the later check
        // for the 60Coins prize can be repeated.
        Tap("FreeSpin");
        Spin("SpinStart");
        // timeEnd is moved an hour earlier to a value the test itself chose, so the final equality
        // shows the watched-video spin wrote no new cooldown end.
        long end = PlayerPrefsX.GetLong("timeEnd") - 3600;
        PlayerPrefsX.SetLong("timeEnd", end);
        Tap("SpinWatchVideo");
        Wait(0.2f);
        Assert.Contains("PlayVideoAds(spin_video)", Host.ActivityCalls);
        Send("VideoPlayBackClosed", "false");
        Assert.Null(GameObject.Find("SpinAgain"));
        Tap("SpinWatchVideo");
        Wait(0.2f);
        Send("VideoAdFinished", "true");
        long coins = PlayerPrefsX.GetLong("coins");
        Spin("SpinAgain");
        Assert.Equal("60Coins", Find("Stoper").GetComponent<Stoper>().Prize.name);
        // The 60Coins prize adds exactly 60 to the coins read just before the spin.
        Assert.Equal(coins + 60, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(end, PlayerPrefsX.GetLong("timeEnd"));
        NoExceptions();
    }

    [Fact]
    public void AnInterstitialNoFillGoesOnToTheNextLevel()
    {
        // Remote config: the first five levels take the first-levels interval, an ad at every level.
        Android.UnitySendMessage("RasporedNivoa", "SetujInterstitialPosleLvl", "5");
        // The interval message goes straight to RasporedNivoa rather than through Send, which only
        // targets Komunikacija. WinTheLevel(false) then ends the level with no video ready.
        Level first = WinTheLevel(false);
        Tap("ContinueButton");
        Wait(1f);
        Assert.Contains("ShowInterstitial(NEXT_LEVEL)", Host.ActivityCalls);
        // While the interstitial is pending the old level stays current; only the no-fill answer
        // lets the game move on.
        Assert.Same(first, Level.instance);

        Send("InterstitialNoFill", "");
        Wait(1f);
        Assert.NotSame(first, Level.instance);
        Assert.True(Level.instance.gameObject.activeInHierarchy);
        // LoadNext must be hidden again once the new level is active.
        Assert.False(MainScene.LoadNext.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheNativeAdIsShownAndClosed()
    {
        Send("ShowNativeAdInUnity", "interstitial");
        Wait(0.1f);
        GameObject overlay = Find("NativeInterstitial");
        Assert.NotNull(Find("NativeAdImage").GetComponent<UnityEngine.UI.Image>().sprite);

        Tap("CloseNativeAd");
        Assert.False(overlay.activeSelf);
        Assert.Contains("NativeInterstitialClosed()", Host.ActivityCalls);
        // Right after closing, the newest recorded call is NativeFullScreenLoaded(False), and 5.1
        // s later it is NativeFullScreenLoaded(True), so reloading the next native ad takes about
        // five seconds.
        Assert.Equal("NativeFullScreenLoaded(False)", Host.ActivityCalls[Host.ActivityCalls.Count - 1]);
        Wait(5.1f);
        Assert.Equal("NativeFullScreenLoaded(True)", Host.ActivityCalls[Host.ActivityCalls.Count - 1]);
        NoExceptions();
    }

    [Fact]
    public void ANativeAdAskedForOnALaterLoadIsShownOnceTheNextAdHasLoaded()
    {
        // The game scene is ready after the start interstitial: later loads take the end-level ad.
        Tap("Continue");
        // The no-fill answer clears the start interstitial, and within 1.5 s the game reports
        // GameSceneReady to the activity.
        Send("InterstitialNoFill", "");
        Wait(1.5f);
        Assert.Contains("GameSceneReady()", Host.ActivityCalls);

        // Asked for at once, the overlay waits for the next ad and its images, loaded five seconds on.
        Send("ShowNativeAdInUnity", "interstitial");
        // Waiting 5.5 s covers the five-second load of the next ad and its images before the
        // overlay is checked.
        Wait(5.5f);
        Assert.True(Find("NativeInterstitial").activeSelf);
        Assert.NotNull(Find("NativeAdImage").GetComponent<UnityEngine.UI.Image>().sprite);
        NoExceptions();
    }
}
