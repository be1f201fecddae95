/*
 * Runs the settings screen's Play Games buttons against the started game. A signed-in session
 * saves coins and progress as JSON files in the data folder's savedgames directory, loads them
 * back, opens the leaderboard and signs out. A refused sign-in must leave no save at all and no
 * signed-in state.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;
using Xunit;

// Google Play sign-in, cloud save and load, leaderboard, from the settings screen.
public class GooglePlayTests : MainSceneTest
{
    /// <summary>
    /// Saves land in a savedgames folder inside this test's own data path.
    /// </summary>
    string SavedGames { get { return Path.Combine(DataPath, "savedgames"); } }

    [Fact]
    public void CloudSaveThenLoadBringsTheCoinsBack()
    {
        Assert.True(GPlaySkripta.prijavljenNaGoogle);
        Assert.False(GPlaySkripta.imaSaveGame);
        // With progress 4 set here, the save's text is expected to read Level : 5.
        PlayerPrefsX.SetLong("coins", 120);
        PlayerPrefs.SetInt("progress", 4);
        Tap("SettingsButton");
        Tap("SaveButton");
        Wait(1f);
        // After saving, the active scene must still be build index 1.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        string[] saves = Directory.GetFiles(SavedGames, "*.json");
        Assert.Single(saves);
        Assert.Contains("Level : 5 at ", File.ReadAllText(saves[0]));
        Assert.True(GPlaySkripta.imaSaveGame);

        PlayerPrefsX.SetLong("coins", 7);
        Tap("SettingsButton");
        Tap("LoadButton");
        Wait(1f);
        Assert.Equal(120, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // A save made after a load carries the coins too.
        PlayerPrefsX.SetLong("coins", 90);
        Tap("SettingsButton");
        Tap("SaveButton");
        Wait(1f);
        PlayerPrefsX.SetLong("coins", 7);
        Tap("SettingsButton");
        Tap("LoadButton");
        Wait(1f);
        Assert.Equal(90, PlayerPrefsX.GetLong("coins"));

        Tap("SettingsButton");
        Tap("LeaderboardButton");
        // The leaderboard call is checked only through its line in the host log.
        Assert.Contains("PlayGamesPlatform.ShowLeaderboardUI LEADERBOARD_ID_PLACEHOLDER", Host.Log);
        Tap("SignOutButton");
        Assert.False(PlayerPrefs.HasKey("LogovanSaGoogle"));
        // Signed out, the game no longer acts signed in nor reports a save.
        Assert.False(GPlaySkripta.prijavljenNaGoogle);
        Assert.False(GPlaySkripta.imaSaveGame);
        NoExceptions();
    }

    [Fact]
    public void ARefusedSignInSavesNothing()
    {
        // RefuseSignIn is static, so the finally block resets it even when a step throws; Relaunch
        // starts the game while the flag is set.
        PlayGamesPlatform.RefuseSignIn = true;
        try
        {
            Relaunch();
            Tap("SettingsButton");
            Tap("SaveButton");
            // Six seconds give any pending save time to run before the checks.
            Wait(6f);
        }
        finally { PlayGamesPlatform.RefuseSignIn = false; }
        Assert.False(GPlaySkripta.prijavljenNaGoogle);
        Assert.False(GPlaySkripta.imaSaveGame);
        // No savedgames folder may exist at all, not even an empty one.
        Assert.False(Directory.Exists(SavedGames));
        NoExceptions();
    }
}
