/*
 * Drives the main scene's settings screen by tapping named buttons, reading texts and audio mixer
 * group volumes, and relaunching to check what survives in PlayerPrefs. Tests that seed
 * PlayerPrefs relaunch first, so the values are in place when the screen loads.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Settings, from the settings screen of the main scene.
public class SettingsTests : MainSceneTest
{
    /// <summary>
    /// Reads the Text component on the object found by name.
    /// </summary>
    static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    static float Mixer(string group) { float v; MainScene.Mixer.GetFloat(group, out v); return v; }

    [Fact]
    public void SoundOffSilencesClipsAndALanguageSwitchSurvivesARestart()
    {
        Tap("SettingsButton");
        Assert.Equal("Sound on", TextOf("SoundText"));
        Tap("SoundButton");
        Tap("MusicButton");
        Assert.False(PlayerPrefsX.GetBool("sound", true));
        Assert.Equal("Sound off", TextOf("SoundText"));
        Assert.Equal("Music off", TextOf("MusicText"));
        Assert.True(Find("SoundOff").activeSelf);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.REWARD);
        // The REWARD clip still plays while sound is off, because silencing is done through the
        // mixer groups, which both read -80 dB.
        Assert.True(Find("REWARD").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(-80f, Mixer("soundfx"));
        Assert.Equal(-80f, Mixer("music"));

        Tap("Language_deutsch");
        Assert.Equal("Einstellungen", TextOf("SettingsTitle"));
        Assert.Equal("Logo5", Find("Logo").GetComponent<Image>().sprite.name);

        // After a relaunch the muted mixer, the German texts and the setting in the level's zoom
        // label all persist.
        Relaunch();
        Assert.Equal(-80f, Mixer("soundfx"));
        Assert.Equal("Spielen", TextOf("PlayText"));
        Tap("SettingsButton");
        Assert.Equal("Fortschritt zurücksetzen", TextOf("ResetText"));
        Assert.Equal("Ton aus", TextOf("SoundText"));
        Tap("CloseSettings");
        Tap("PlayButton");
        Assert.Equal("Hereinzoomen", TextOf("ZoomLabel"));
        NoExceptions();
    }

    [Fact]
    public void ResetProgressStartsOverAndKeepsCoinsHintsAndLanguage()
    {
        int[] points = new int[110];
        // Only the first five levels get 900 points, and the other 105 entries are -1.
        for (int i = 0; i < points.Length; i++) points[i] = i < 5 ? 900 : -1;
        PlayerPrefsX.SetIntArray("points", points);
        PlayerPrefs.SetInt("progress", 5);
        PlayerPrefsX.SetLong("coins", 300);
        PlayerPrefs.SetInt("hintsLeft", 4);
        PlayerPrefs.SetString("language", "francis");
        Relaunch();
        // The total is 5 × 900 = 4500, so the -1 entries add nothing.
        Assert.Equal("4500", TextOf("Points"));
        Tap("SettingsButton");
        Tap("ResetButton");
        // After the 4 s wait the game is back on scene 1, with progress and every points entry
        // reset.
        Wait(4f);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("progress"));
        Assert.Equal(Enumerable.Repeat(-1, 110), PlayerPrefsX.GetIntArray("points"));
        Assert.Equal("0", TextOf("Points"));
        // Coins, hints and the French language all survive the reset.
        Assert.Equal(300, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal("Jouer", TextOf("PlayText"));
        NoExceptions();
    }

    [Fact]
    public void ASavedLanguageWithNoNodeLeavesTheTextsAsTheyAre()
    {
        PlayerPrefs.SetString("language", "klingon");
        Relaunch();
        // A language with no node raises exactly one NullReferenceException during launch, and the
        // English texts stay in place.
        Assert.IsType<NullReferenceException>(Assert.Single(Host.Exceptions));
        Tap("SettingsButton");
        Assert.Equal("Settings", TextOf("SettingsTitle"));
    }
}
