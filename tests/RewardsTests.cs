using System;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Job 10: rewards, from the program's start: the spin wheel and its cooldown.
public class RewardsTests : MainSceneTest
{
    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    // Starts the program again with the stored cooldown ending the given seconds from now.
    void RelaunchInCooldown(long seconds)
    {
        PlayerPrefs.SetInt("notifSpin", 1);
        PlayerPrefsX.SetLong("timeEnd", Now + seconds);
        Relaunch();
    }

    [Fact]
    public void SpinningTheWheelPaysThePrizeUnderThePointerStartsTheCooldownAndTheBadgeShowsAfterIt()
    {
        UnityEngine.Random.InitState(7);
        Tap("FreeSpin");
        Tap("SpinStart");
        Wait(1f);
        Tap("SpinStopInner");
        Wait(10f);
        Assert.Equal("1xSkip", MainScene.SpinScreen.GetComponentInChildren<Stoper>().Prize.name);
        Assert.Equal(2, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal("1", Find("SpinWinCount").GetComponent<Text>().text);
        Assert.InRange(PlayerPrefsX.GetLong("timeEnd") - PlayerPrefsX.GetLong("timeStart"), 24 * 3600 - 30, 24 * 3600);
        Assert.True(Find("MoreRewards").activeSelf);
        Assert.Null(GameObject.Find("FreeSpin"));

        RelaunchInCooldown(2);
        Wait(3f);
        Assert.True(Find("FreeSpin").activeSelf);
        Assert.True(Find("SpinBadge").GetComponent<Image>().enabled);
        NoExceptions();
    }

    [Fact]
    public void DuringTheCooldownThereIsNoFreeSpinOnlyMoreRewards()
    {
        RelaunchInCooldown(3600);
        Assert.Null(GameObject.Find("FreeSpin"));
        Assert.True(Find("MoreRewards").activeSelf);
        Assert.Contains("0:59:", Find("SpinTimeLeft").GetComponent<Text>().text);
    }

    [Fact]
    public void APauseAndResumeDuringTheCooldownDoesNotShortenIt()
    {
        RelaunchInCooldown(3600);
        Wait(3f);
        long timeStart = PlayerPrefsX.GetLong("timeStart");
        Host.Pause(true);
        Host.Pause(false);
        Assert.Equal(timeStart, PlayerPrefsX.GetLong("timeStart"));
        Assert.Contains(Host.ActivityCalls, c => c.StartsWith("SqueduleNotif(1000"));
    }
}
