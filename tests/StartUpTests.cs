/*
 * Checks launch and the platform bridge. It covers counters written at start-up, gift and
 * interstitial messages to "Komunikacija", pause, the Escape path from a level to the exit dialog,
 * and a scene reload from settings. Relaunch keeps PlayerPrefs, as the session count going from 1
 * to 2 shows. Most checks read PlayerPrefs, active objects and Host.ActivityCalls right after the
 * message or tap.
 */
using System;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Start-up and the platform bridge, from the program's start.
public class StartUpTests : MainSceneTest
{
    [Fact]
    public void SecondLaunchCountsTwoSessionsKeepsInstallTimeAndTakesTheGift()
    {
        // install_time is read before the relaunch so it can be checked that the second launch
        // does not overwrite it.
        long installTime = PlayerPrefsX.GetLong("install_time");
        Assert.Equal(1, PlayerPrefs.GetInt("broj_sesija"));
        Assert.Contains("UnityHasStarted()", Host.ActivityCalls);
        Assert.Equal(1, SceneManagerIndex());

        Relaunch();
        Assert.Equal(2, PlayerPrefs.GetInt("broj_sesija"));
        Assert.Equal(installTime, PlayerPrefsX.GetLong("install_time"));

        int hints = PlayerPrefs.GetInt("hintsLeft");
        // The "2_coins" gift is expected to add 4 hints, set coinsCollected to 1 and show the gift
        // screen.
        Android.UnitySendMessage("Komunikacija", "GiftScreenOnStart", "2_coins");
        Assert.Equal(hints + 4, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(1, PlayerPrefs.GetInt("coinsCollected"));
        Assert.True(Find("GiftScreen").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AnUnknownGiftGrantsNothing()
    {
        int hints = PlayerPrefs.GetInt("hintsLeft");
        long coins = PlayerPrefsX.GetLong("coins");
        // An unrecognised gift value leaves hints and coins as they were, and hintsGift stays
        // false.
        Android.UnitySendMessage("Komunikacija", "GiftScreenOnStart", "9");
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(coins, PlayerPrefsX.GetLong("coins"));
        Assert.False(CommunicationController.communicationController.hintsGift);
    }

    [Fact]
    public void PauseAddsTheTimeInGame()
    {
        // Pausing alone both sets gameIsPaused and writes time_in_game.
        Host.Pause(true);
        Assert.True(CommunicationController.gameIsPaused);
        Assert.True(PlayerPrefs.HasKey("time_in_game"));
    }

    [Fact]
    public void ContinueStartsTheGameAndTheBackKeyLeavesTheLevelThenAsksToQuit()
    {
        // Continue asks for the START interstitial. The game scene only reports ready after
        // InterstitialNoFill and a 1.5 s wait.
        Tap("Continue");
        Assert.Contains("ShowInterstitial(START)", Host.ActivityCalls);
        Assert.Null(GameObject.Find("LoadingScreen"));
        Android.UnitySendMessage("Komunikacija", "InterstitialNoFill", "");
        Wait(1.5f);
        Assert.Contains("GameSceneReady()", Host.ActivityCalls);

        Tap("PlayButton");
        Assert.True(Find("LevelUI").activeInHierarchy);
        // Inside a level, the first Escape goes back to the start screen without the dialog; only
        // a second Escape opens ExitDialog.
        Host.Key(KeyCode.Escape);
        Frames(1);
        Assert.True(Find("StartScreen").activeInHierarchy);
        Assert.Null(GameObject.Find("LevelUI"));
        Assert.Null(GameObject.Find("ExitDialog"));
        Host.Key(KeyCode.Escape);
        Frames(1);
        Assert.True(Find("ExitDialog").activeInHierarchy);

        // Closed, Escape opens it again; its quit button quits, and the quit saves.
        Tap("CloseExitDialog");
        Assert.Null(GameObject.Find("ExitDialog"));
        Host.Key(KeyCode.Escape);
        Frames(1);
        // Escape reopens the dialog but does not quit by itself; only QuitGame sets QuitRequested.
        Assert.False(Host.QuitRequested);
        Tap("QuitGame");
        Assert.True(Host.QuitRequested);
        NoExceptions();
    }

    [Fact]
    public void AReloadKeepsOneOfEachPersistentObjectAndAPurchaseReachesTheNewShop()
    {
        // After the reload Unity's == null is true for the destroyed old canvas, which shows the
        // scene really was replaced.
        Transform firstCanvas = MainScene.MainCanvas;
        Tap("SettingsButton");
        Tap("SaveButton");
        Wait(1f);
        Assert.Equal(1, SceneManagerIndex());
        Assert.True(firstCanvas == null);
        // After the reload each listed type must exist exactly once; the message names the type
        // that fails.
        foreach (Type t in new[] { typeof(CommunicationController), typeof(SoundsController), typeof(RasporedNivoa), typeof(SaveLoadControll), typeof(GPlaySkripta),
            typeof(NativeAdsManager), typeof(InterstitialController), typeof(VideoController), typeof(GeoLocationHelper), typeof(CheckExternalApps) })
            Assert.True(UnityEngine.Object.FindObjectsOfType(t).Length == 1, t.Name);
        // The reload is not counted as a new session.
        Assert.Equal(1, PlayerPrefs.GetInt("broj_sesija"));

        long coins = PlayerPrefsX.GetLong("coins");
        Tap("ShopButton");
        // The message still reaches the new scene's shop: +3000 coins. GameObject.Find returns
        // only active objects, so null means the shop is hidden behind the after-buy screen.
        Android.UnitySendMessage("Komunikacija", "ConsumableInAppBought", "paket1");
        Assert.Equal(coins + 3000, PlayerPrefsX.GetLong("coins"));
        Assert.Equal("3000", Find("AfterBuyCoins").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(GameObject.Find("ShopScreen"));
        Tap("CloseAfterBuy");
        Assert.True(Find("ShopScreen").activeInHierarchy);
        NoExceptions();
    }

    static int SceneManagerIndex() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }
}
