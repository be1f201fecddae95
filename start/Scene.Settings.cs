using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

// The settings screen: music and sound toggles, language buttons, reset progress, the control
// scheme and the Google Play buttons (sign-in, cloud save and load, leaderboard, sign-out). Also
// the Google Play loading form of the reload scene and the placeholder sound clips.
public static partial class MainScene
{
    public static GameObject SettingsScreen;
    public static readonly string[] Languages = { "english", "francis", "espanol", "portugales", "italiano", "deutsch", "ruski", "turkey", "japanese", "korean" };

    static partial void BuildSettings(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        // The reload scene shows the Google Play loading form while a cloud save or load runs.
        Host.RegisterScene(2, "Reload", BuildReload);

        // Sound clips: a blank placeholder in each sound id's slot.
        foreach (SoundsController.SoundClass s in SoundsController.soundsController.GameSounds)
            s.Clip.clip = new AudioClip { name = s.SoundID.ToString() };
        new GameObject("AudioListenerPause").AddComponent<AudioListenerPause>();

        GPlaySkripta gplay = GameObject.Find("GPlay").GetComponent<GPlaySkripta>();
        LanguageContoller lang = GameObject.Find("LanguageController").GetComponent<LanguageContoller>();
        // Google Play stays across loads; each load of this scene checks its cloud saves again for the load button.
        UnityEventTools.AddPersistentListener(StartScreen.GetComponent<OnStart>().onStart, gplay.SettingsProvera);

        SettingsScreen = Panel("SettingsScreen", MainCanvas);
        SettingsController settings = SettingsScreen.AddComponent<SettingsController>();
        Text title = Text("SettingsTitle", SettingsScreen.transform, "Settings");
        Button music = Button("MusicButton", SettingsScreen.transform, settings.SetOppositeMusic);
        settings.ukljucenaMuzika = Panel("MusicOn", music.transform);
        settings.iskljucenaMuzika = Panel("MusicOff", music.transform);
        settings.muzika = Text("MusicText", SettingsScreen.transform, "");
        Button sound = Button("SoundButton", SettingsScreen.transform, settings.SetOppositeSound);
        settings.ukljucenSound = Panel("SoundOn", sound.transform);
        settings.iskljucenSound = Panel("SoundOff", sound.transform);
        settings.sound = Text("SoundText", SettingsScreen.transform, "");
        Listen(Button("ResetButton", SettingsScreen.transform, null), settings.ResetProgress);
        Text resetText = Text("ResetText", SettingsScreen.transform, "Reset progress");

        settings.LoadButton = Button("LoadButton", SettingsScreen.transform, comm.LoadFromGPService);
        Button("SaveButton", SettingsScreen.transform, comm.SaveOnGPService);
        Listen(Button("SignInButton", SettingsScreen.transform, null), gplay.LogujSeIzSettings, false);
        Button("SignOutButton", SettingsScreen.transform, gplay.IzlogujSe);
        Button("LeaderboardButton", SettingsScreen.transform, comm.ShowLeaderboard);
        foreach (string l in Languages) Listen(Button("Language_" + l, SettingsScreen.transform, null), lang.SetLanguage, l);

        // The control schemes; Upravljanjekontrola turns on the saved one.
        GameObject schemes = Panel("ControlSchemes", SettingsScreen.transform);
        Upravljanjekontrola controls = schemes.AddComponent<Upravljanjekontrola>();
        controls.tipoviKontrola = new[] { Panel("TapControls", schemes.transform), Panel("SwipeControls", schemes.transform) };
        foreach (GameObject g in controls.tipoviKontrola) g.SetActive(false);

        Listen(Button("CloseSettings", SettingsScreen.transform, null), SettingsScreen.SetActive, false);
        Listen(Button("SettingsButton", StartScreen.transform, null), SettingsScreen.SetActive, true);
        Text playText = ppc.playButtonMainText.GetComponent<Text>();

        // The UI texts that the language file fills by position, and the zoom label of a level.
        lang.texts = new[] { title, resetText, playText };
        Text("ZoomLabel", LevelUI.transform, "").gameObject.AddComponent<ChangeText>();
        SettingsScreen.SetActive(false);
    }

    static void BuildReload()
    {
        GameObject cam = new GameObject("LoadingCameraGplay");
        cam.AddComponent<Camera>();
        Panel("LoadingFormGplay", Canvas("ReloadCanvas")).AddComponent<LoadingFormGplay>();
    }
}
