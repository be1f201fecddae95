using System;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Job 1: start-up and the platform bridge, from the program's start.
public class StartUpTests : MainSceneTest
{
    [Fact]
    public void SecondLaunchCountsTwoSessionsKeepsInstallTimeAndTakesTheGift()
    {
        long installTime = PlayerPrefsX.GetLong("install_time");
        Assert.Equal(1, PlayerPrefs.GetInt("broj_sesija"));
        Assert.Contains("UnityHasStarted()", Host.ActivityCalls);
        Assert.Equal(1, SceneManagerIndex());

        Relaunch();
        Assert.Equal(2, PlayerPrefs.GetInt("broj_sesija"));
        Assert.Equal(installTime, PlayerPrefsX.GetLong("install_time"));

        int hints = PlayerPrefs.GetInt("hintsLeft");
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
        Android.UnitySendMessage("Komunikacija", "GiftScreenOnStart", "9");
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(coins, PlayerPrefsX.GetLong("coins"));
        Assert.False(CommunicationController.communicationController.hintsGift);
    }

    [Fact]
    public void PauseAddsTheTimeInGame()
    {
        Host.Pause(true);
        Assert.True(CommunicationController.gameIsPaused);
        Assert.True(PlayerPrefs.HasKey("time_in_game"));
    }

    static int SceneManagerIndex() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }
}
