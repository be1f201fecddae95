/*
 * Starts from the program's first run and taps named UI buttons to walk through hints. The tests
 * cover buying a hint with coins and using it, the hint pointer reaching its target, too few coins
 * opening the shop, and a hint not being spent once the level's only step is done. Coin and hint
 * counts are read back from PlayerPrefs and PlayerPrefsX. One test builds two pointer components
 * on their own and checks that they stay active.
 */
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Hints, skips and coins, from the program's start; each blank level has a one-step hint.
public class HintsTests : MainSceneTest
{
    [Fact]
    public void BuyingAHintWithCoinsAndUsingItPlaysTheLevelsHintStep()
    {
        // First-run values: start flag 1, 500 coins, one hint and one skip.
        Assert.Equal(1, PlayerPrefs.GetInt("start"));
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(1, PlayerPrefs.GetInt("skipsLeft"));
        // With no hints left, UseHintButton leads to the buy option.
        PlayerPrefs.SetInt("hintsLeft", 0);

        Tap("PlayButton");
        Tap("HelpButton");
        Tap("UseHintButton");
        Tap("BuyHintButton");
        // The purchase costs 200 coins: 500 - 200 = 300.
        Assert.Equal(300, PlayerPrefsX.GetLong("coins"));
        // The button's seventh child's second child holds the hint count label.
        Assert.Equal("1", Find("UseHintButton").transform.GetChild(7).GetChild(1).GetComponent<Text>().text);

        Tap("UseHintButton");
        Assert.Equal(0, PlayerPrefs.GetInt("hintsLeft"));
        Transform pointer = Find("HintPointer").transform, target = Find("HintTarget").transform;
        // Hidden during its press and shown again, the pointer still sets off at full speed.
        Wait(0.3f);
        pointer.gameObject.SetActive(false);
        pointer.gameObject.SetActive(true);
        // Waits up to 300 frames for the pointer to reach the target exactly.
        for (int i = 0; i < 300 && pointer.position != target.position; i++) Frames(1);
        Assert.Equal(target.position, pointer.position);
        Tap("HintTarget");
        Assert.True(HintWithAssets.instance.stepsDone[0]);
        Assert.True(HintWithAssets.instance.allDone);
        NoExceptions();
    }

    [Fact]
    public void AHintPointerWithNoChildStaysShownAfterItsFadeIn()
    {
        // Each pointer has no child object; one uses PointerMove and the other PointerMove1, both
        // from the same start to a target one unit right.
        GameObject[] pointers = new GameObject[2];
        Build(() =>
        {
            Transform from = Make("From").transform, to = Make("To").transform;
            to.position = new Vector3(1f, 0f, 0f);
            pointers[0] = Make("Pointer0");
            pointers[0].AddComponent<SpriteRenderer>();
            PointerMove move = pointers[0].AddComponent<PointerMove>();
            move.StartPosition = from;
            move.Destination = to;
            pointers[1] = Make("Pointer1");
            pointers[1].AddComponent<SpriteRenderer>();
            PointerMove1 move1 = pointers[1].AddComponent<PointerMove1>();
            move1.StartPosition = from;
            move1.Destination = to;
        });
        Wait(2f);
        Assert.All(pointers, p => Assert.True(p.activeSelf));
        NoExceptions();
    }

    [Fact]
    public void TooFewCoinsForAHintOpenTheShopAndTakeNothing()
    {
        // 100 coins is less than the 200 the first test shows a hint costs.
        PlayerPrefsX.SetLong("coins", 100);
        PlayerPrefs.SetInt("hintsLeft", 0);
        Tap("PlayButton");
        Tap("HelpButton");
        Tap("UseHintButton");
        Tap("BuyHintButton");
        Assert.True(MainScene.ShopUIScreen.activeSelf);
        Assert.Equal(100, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("hintsLeft"));
        // No hint playback starts.
        Assert.False(HintWithAssets.instance.playHint);
    }

    [Fact]
    public void AHintWithNoStepLeftInTheLevelIsNotSpent()
    {
        Tap("PlayButton");
        Tap("HelpButton");
        Tap("UseHintButton");
        // The level's hint has a single step, and tapping its target completes it.
        Tap("HintTarget");
        Tap("HelpButton");
        Tap("UseHintButton");
        Tap("BuyHintButton");
        Tap("UseHintButton");
        // One hint was bought, and it must still be there after UseHintButton; a toast is shown
        // instead.
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Contains(Host.ActivityCalls, c => c.StartsWith("ToastMsgHint(To pass the level"));
        Assert.True(MainScene.LevelUIDialogs.activeSelf);
    }
}
