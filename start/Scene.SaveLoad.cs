using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

// Slot saves: the settings screen opens the load/save screen, which reads the slot files as it
// shows. Each slot has a save button (the file, then the screen's refresh) and a load button (the
// file's prefs, then the main scene again, so that the game reads them). The screen is part of the
// main canvas; its buttons call the persistent SaveLoadControll.
public static partial class MainScene
{
    public static GameObject SaveLoadScreen;
    const int Slots = 3;

    static partial void BuildSaveLoad(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        // The kept SaveLoadControll; on the first load its Awake, which sets the static, is still to come.
        SaveLoadControll slc = SaveLoadControll.control != null ? SaveLoadControll.control : GameObject.Find("SaveLoad").GetComponent<SaveLoadControll>();
        RasporedNivoa order = GameObject.Find("RasporedNivoa").GetComponent<RasporedNivoa>();
        SaveLoadScreen = Panel("SaveLoadScreen", MainCanvas);
        SaveLoadScreen.SetActive(false);
        UnityEventTools.AddIntPersistentListener(SaveLoadScreen.AddComponent<OnEnableOnDisable>().onEnableEvent, slc.PodesiLoadSaveEkranNaPocetku, Slots);
        for (int i = 1; i <= Slots; i++)
        {
            Button save = Button("SaveSlot" + i, SaveLoadScreen.transform, null);
            Listen(save, slc.SaveGame, i);
            Listen(save, slc.CallBackSnimljenFajlOsvezi, "");
            Button load = Button("LoadSlot" + i, SaveLoadScreen.transform, null);
            Listen(load, slc.LoadGame, i);
            Listen(load, order.ReturnToMainScene);
        }
        Listen(Button("CloseSaveLoad", SaveLoadScreen.transform, null), SaveLoadScreen.SetActive, false);
        Listen(Button("SaveLoadButton", SettingsScreen.transform, null), SaveLoadScreen.SetActive, true);
    }
}
