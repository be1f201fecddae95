using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Job 2: saved data.
public class SavedDataTests : GameTest
{
    [Fact]
    public void KeysWrittenThroughTheWrapperAreRegisteredAndSurviveARestart()
    {
        Build(() => Make<SaveLoadControll>("SaveLoad"));
        PlayerPrefs.SetInt("coins_a", 5);
        PlayerPrefs.SetString("name_b", "x");
        PlayerPrefs.SetFloat("coins_a", 2.5f);
        Host.Pause(true);

        Assert.Equal("coins_a###2", UnityEngine.PlayerPrefs.GetString("LISTA0"));
        Assert.Equal("name_b###3", UnityEngine.PlayerPrefs.GetString("LISTA1"));

        Restart();
        PlayerPrefs.listaItemaPrefs.Clear();
        SaveLoadControll.control = null;
        Build(() => Make<SaveLoadControll>("SaveLoad"));

        Assert.Equal(2, PlayerPrefs.listaItemaPrefs.Count);
        Assert.Equal("coins_a", PlayerPrefs.listaItemaPrefs[0].key);
        Assert.Equal(2, PlayerPrefs.listaItemaPrefs[0].tip);
        Assert.Equal(3, PlayerPrefs.listaItemaPrefs[1].tip);
        NoExceptions();
    }
}
