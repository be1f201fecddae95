/*
 * Walks the level loop from the start screen using taps and waits, and reads results from the
 * stored points array, progress, coins and skips. A first win scores 1000, adds 30 coins and
 * raises progress. Replaying a finished level changes none of these. A skip moves on and scores
 * -2; with no skips left, it shows the screen that offers more.
 */
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Play a level, then win, restart, skip or go on to the next level, from the program's start.
public class LevelFlowTests : MainSceneTest
{
    /// <summary>
    /// Scores per level position: the tests expect -1 for a level not yet played and -2 for a
    /// skipped one.
    /// </summary>
    static int[] Points() { return PlayerPrefsX.GetIntArray("points"); }

    // Solves the placeholder's puzzle and walks through the opened door to the win screen.
    static void FinishLevel()
    {
        // Tapping Puzzle solves the placeholder level, and the one-second wait comes before
        // ToNextLevel is tapped.
        Tap("Puzzle");
        Wait(1f);
        Tap("ToNextLevel");
    }

    [Fact]
    public void PlayFinishAndGoOnToTheNextLevelInOrder()
    {
        // Passes "2-3" to RasporedNivoa's SetujZamenjeneNivoe before play starts; the test then
        // expects level id 2 to come next.
        Android.UnitySendMessage("RasporedNivoa", "SetujZamenjeneNivoe", "2-3");
        long coins = PlayerPrefsX.GetLong("coins");
        Tap("PlayButton");
        FinishLevel();
        Assert.True(Find("PointsScreen").activeSelf);
        Assert.Equal(1000, Points()[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        Assert.Equal(coins + 30, PlayerPrefsX.GetLong("coins"));

        Tap("ContinueButton");
        Wait(2f);
        Assert.Equal(2, Level.instance.id);
        Assert.Equal(2, LevelController.currentLevelID);
        // The first level's clone must be gone after continuing.
        Assert.Null(GameObject.Find("0(Clone)"));
        Assert.True(MusicController._instance.room[2].musicLoop.isPlaying);

        FinishLevel();
        Assert.Equal(1000, Points()[1]);
        Assert.Equal(-1, Points()[2]);
        Assert.Equal(2, PlayerPrefs.GetInt("progress"));
        NoExceptions();
    }

    [Fact]
    public void RestartReloadsTheLevelAndAReplayKeepsTheScore()
    {
        Tap("PlayButton");
        GameObject first = Find("0(Clone)");
        Tap("RestartButton");
        Wait(0.5f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(first == null);
        Assert.Equal(0, Find("0(Clone)").GetComponent<Level>().id);

        FinishLevel();
        long coins = PlayerPrefsX.GetLong("coins");
        Tap("RestartButton");
        Wait(0.5f);
        FinishLevel();
        Assert.True(Find("WellDoneScreen").activeSelf);
        Assert.False(Find("YouWinScreen").transform.Find("PointsScreen").gameObject.activeSelf);
        // The replay shows WellDoneScreen without PointsScreen and leaves coins and progress
        // unchanged.
        Assert.Equal(coins, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        NoExceptions();
    }

    [Fact]
    public void SkipUsesASkipAndMovesOnAndWithNoneLeftOffersMore()
    {
        Tap("PlayButton");
        Tap("HelpButton");
        Tap("UseSkipButton");
        Wait(0.5f);
        Assert.Equal(1, Level.instance.id);
        // The one skip is used up, leaving 0.
        Assert.Equal(0, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal(-2, Points()[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));

        Tap("HelpButton");
        Tap("UseSkipButton");
        Wait(0.5f);
        Assert.True(Find("GetSkipScreen").activeSelf);
        Assert.Equal(1, Level.instance.id);
        NoExceptions();
    }
}
