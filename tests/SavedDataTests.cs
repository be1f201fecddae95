/*
 * Tests saving and restoring player progress through SaveLoadControll in three ways: a registry of
 * keys written through the PlayerPrefs wrapper, slot files written and read by button clicks, and
 * a byte blob from GetPlayerData fed back through SetPlayerData. The unqualified PlayerPrefs is a
 * wrapper that holds the registry listaItemaPrefs. UnityEngine.PlayerPrefs is named in full only
 * to read the raw stored entries. Each test writes progress with Progress, overwrites it, restores
 * it, waits, and then checks it with AssertProgress. SlotSaveTests repeats the slot round trip
 * through the main scene's settings screen, with a game reset between the save and the load.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Saved data.
public class SavedDataTests : GameTest
{
    [Fact]
    public void KeysWrittenThroughTheWrapperAreRegisteredAndSurviveARestart()
    {
        Build(() => Make<SaveLoadControll>("SaveLoad"));
        PlayerPrefs.SetInt("coins_a", 5);
        PlayerPrefs.SetString("name_b", "x");
        // coins_a is written a second time, now as a float. The asserts expect one registry entry
        // for it with tip 2, so a rewrite does not add a second entry.
        PlayerPrefs.SetFloat("coins_a", 2.5f);
        // The asserts that follow expect the registry to be in the raw store once the app is
        // paused.
        Host.Pause(true);

        // Each registry entry is stored as key, "###" and tip, under LISTA followed by its index
        // in write order.
        Assert.Equal("coins_a###2", UnityEngine.PlayerPrefs.GetString("LISTA0"));
        Assert.Equal("name_b###3", UnityEngine.PlayerPrefs.GetString("LISTA1"));

        Restart();
        // Clearing the static registry and the static control reference means the rebuilt
        // SaveLoadControll can only get the two entries back from the stored LISTA values.
        PlayerPrefs.listaItemaPrefs.Clear();
        SaveLoadControll.control = null;
        Build(() => Make<SaveLoadControll>("SaveLoad"));

        Assert.Equal(2, PlayerPrefs.listaItemaPrefs.Count);
        Assert.Equal("coins_a", PlayerPrefs.listaItemaPrefs[0].key);
        Assert.Equal(2, PlayerPrefs.listaItemaPrefs[0].tip);
        Assert.Equal(3, PlayerPrefs.listaItemaPrefs[1].tip);
        NoExceptions();
    }

    /// <summary>
    /// Set by SaveLoadScreen and clicked by the tests.
    /// </summary>
    GameObject saveButton, loadButton;

    // The save/load screen's slot buttons, wired to SaveGame/LoadGame with their slot number.
    SaveLoadControll SaveLoadScreen(int saveSlot, int loadSlot)
    {
        SaveLoadControll slc = null;
        Build(() =>
        {
            slc = Make<SaveLoadControll>("SaveLoad");
            Transform canvas = Canvas();
            saveButton = UI("SaveSlot", canvas, new Vector2(50f, 50f), new Vector2(40f, 40f));
            loadButton = UI("LoadSlot", canvas, new Vector2(150f, 50f), new Vector2(40f, 40f));
            saveButton.AddComponent<Image>();
            loadButton.AddComponent<Image>();
            // The persistent int listener passes the bound slot number to SaveGame or LoadGame on
            // each click, so the save and load slots can differ.
            UnityEventTools.AddIntPersistentListener(saveButton.AddComponent<Button>().onClick, slc.SaveGame, saveSlot);
            UnityEventTools.AddIntPersistentListener(loadButton.AddComponent<Button>().onClick, slc.LoadGame, loadSlot);
        });
        return slc;
    }

    static void Progress(long coins, int[] points, int hints)
    {
        // Progress mixes long, int array, int and float values. volume is the same 0.5 on every
        // call, so AssertProgress only checks that it is still present.
        PlayerPrefsX.SetLong("coins", coins);
        PlayerPrefsX.SetIntArray("points", points);
        PlayerPrefs.SetInt("hintsLeft", hints);
        PlayerPrefs.SetFloat("volume", 0.5f);
    }

    static void AssertProgress(long coins, int[] points, int hints)
    {
        Assert.Equal(coins, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(points, PlayerPrefsX.GetIntArray("points"));
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume"));
    }

    [Fact]
    public void ASavedSlotAndTheCloudBlobBringBackCoinsPointsAndHints()
    {
        SaveLoadControll slc = SaveLoadScreen(1, 1);
        Progress(250, new[] { 900, -1 }, 3);
        Click(saveButton);
        Assert.True(File.Exists(Path.Combine(DataPath, "playerInfo1.dat")));

        // Different values are written before the load, so the asserts can pass only if the load
        // restores the saved ones.
        Progress(10, new[] { 0, 0 }, 0);
        Click(loadButton);
        // The load is checked only after half a second of play time.
        Wait(0.5f);
        AssertProgress(250, new[] { 900, -1 }, 3);

        // The main scene loads again; its copy of SaveLoadControll reloads the registry.
        Build(() => Make<SaveLoadControll>("SaveLoad"));
        // The blob is taken after progress was restored. Setting it back must undo the overwrite
        // that follows.
        byte[] blob = slc.GetPlayerData();
        Progress(10, new[] { 0, 0 }, 0);
        slc.SetPlayerData(blob);
        Wait(0.5f);
        AssertProgress(250, new[] { 900, -1 }, 3);

        slc.PodesiLoadSaveEkranNaPocetku(3);
        // With one slot file written and 3 passed, the count of saved progresses is expected to be
        // 1.
        Assert.Equal(1, PlayerPrefs.GetInt("brojSacuvanihProgresa"));
        NoExceptions();
    }

    [Fact]
    public void LoadingASlotNeverSavedLeavesTheStoreEmpty()
    {
        // Slot 1 is saved, but slot 2 is loaded. The test expects the load of a slot with no file
        // to leave the keys absent rather than keep the saved values.
        SaveLoadScreen(1, 2);
        Progress(250, new[] { 900 }, 3);
        Click(saveButton);
        Click(loadButton);
        Wait(0.5f);
        Assert.False(PlayerPrefs.HasKey("coins"));
        Assert.False(PlayerPrefs.HasKey("hintsLeft"));
        NoExceptions();
    }

    [Fact]
    public void ABlobOfAnotherTypeIsRefusedAndChangesNothing()
    {
        SaveLoadControll slc = SaveLoadScreen(1, 1);
        Progress(250, new[] { 900 }, 3);
        MemoryStream other = new MemoryStream();
        // A BinaryFormatter blob of a dictionary, a type other than the one GetPlayerData
        // produces, with a coins value that must not be applied.
        new BinaryFormatter().Serialize(other, new Dictionary<string, int> { { "coins", 99999 } });

        Assert.Throws<SerializationException>(() => slc.SetPlayerData(other.ToArray()));
        Wait(0.5f);
        // coins still holds the value from Progress, so the refused blob changed nothing.
        Assert.Equal(250, PlayerPrefsX.GetLong("coins"));
    }
}

// Slot saves, from the load/save screen of the main scene's settings.
public class SlotSaveTests : MainSceneTest
{
    /// <summary>
    /// The points label of the main scene, as text.
    /// </summary>
    static string Points() { return Find("Points").GetComponent<Text>().text; }

    [Fact]
    public void ASavedSlotBringsBackTheProgressThatAResetCleared()
    {
        // Plays the first puzzle level through to the next one and returns to the menu, which
        // gives the 1000 points checked below.
        Tap("PlayButton");
        Tap("Puzzle");
        Wait(1f);
        Tap("ToNextLevel");
        Tap("ContinueButton");
        Wait(2f);
        Tap("BackButton");
        Assert.Equal("1000", Points());
        Tap("SettingsButton");
        Tap("SaveLoadButton");
        Tap("SaveSlot1");
        Assert.True(File.Exists(Path.Combine(DataPath, "playerInfo1.dat")));
        Assert.Equal(1, PlayerPrefs.GetInt("brojSacuvanihProgresa"));
        // Kept to compare with the coin count the slot header shows after the reset.
        string coins = PlayerPrefsX.GetLong("coins").ToString();
        Tap("CloseSaveLoad");
        // The reset clears progress, so the load below must bring back the points and the level.
        Tap("ResetButton");
        Wait(4f);
        Assert.Equal("0", Points());
        Assert.Equal(0, Level.instance.id);

        // The screen of the reloaded scene still reaches the kept SaveLoadControll.
        Tap("SettingsButton");
        Tap("SaveLoadButton");
        // The slot's header, as the screen reads it from the file
        Assert.Equal("2", PlayerPrefs.GetString("TrenutniLevelZaLoadSave1"));
        Assert.Equal(coins, PlayerPrefs.GetString("brojKoinaZaLoadSave1"));
        // The save time is expected to hold the current year followed by " @ ".
        Assert.Contains(System.DateTime.Now.Year + " @ ", PlayerPrefs.GetString("VremeCuvanja1"));
        Tap("LoadSlot1");
        Wait(4f);
        // After loading slot 1, progress, points and level id all match the state before the
        // reset.
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        Assert.Equal("1000", Points());
        Assert.Equal(1, Level.instance.id);
        NoExceptions();
    }
}
