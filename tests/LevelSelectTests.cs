/*
 * Checks level select from the main scene. One test sends a level swap through the Android message
 * bridge and checks which level a button loads, and that the new order is stored and kept across a
 * relaunch. The other checks that a locked level button only plays the locked sound and stays on
 * the levels screen.
 */
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Level order and level select, from the program's start.
public class LevelSelectTests : MainSceneTest
{
    [Fact]
    public void ASwapSentByTheActivityChangesWhichLevelAButtonLoads()
    {
        // After Relaunch the stored order starts 1, 0, 2, with the first two levels exchanged.
        // That is why LevelButton1 loads level id 1 and why the relaunched game still holds id 1.
        Android.UnitySendMessage("RasporedNivoa", "SetujZamenjeneNivoe", "1-2");
        Tap("LevelsButton");
        Assert.False(MainScene.ScrollLeftArrow.activeSelf);
        Assert.True(MainScene.ScrollRightArrow.activeSelf);
        Tap("LevelButton1");
        Wait(0.5f);
        Assert.Equal(1, Level.instance.id);
        Assert.Equal(1, LevelController.currentLevelID);
        Assert.True(Find("LevelUI").activeSelf);
        Assert.False(MainScene.LevelsScreen.activeSelf);

        Relaunch();
        Assert.Equal(new[] { 1, 0, 2 }, PlayerPrefsX.GetIntArray("novi_raspored_nivoa")[0..3]);
        Assert.Equal(1, Level.instance.id);
        NoExceptions();
    }

    [Fact]
    public void ALockedLevelPlaysTheLockedSoundAndLoadsNothing()
    {
        // The Locked3 marker is active, so tapping LevelButton3 must leave Level.instance at id 0
        // and keep LevelsScreen showing.
        Tap("LevelsButton");
        Assert.True(Find("Locked3").activeSelf);
        Tap("LevelButton3");
        Wait(0.5f);
        Assert.True(SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.LOCKED_ITEM].Clip.isPlaying);
        Assert.Equal(0, Level.instance.id);
        Assert.True(MainScene.LevelsScreen.activeSelf);
        NoExceptions();
    }
}
