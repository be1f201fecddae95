/*
 * Handles Google Play Games sign-in, leaderboards and cloud saved games, and stays alive across
 * scenes through a static instance. Start configures and activates the platform, then LogujSe
 * authenticates. On success, LogovanCallback marks the player signed in and asks the service
 * whether any saves exist, storing the answer in imaSaveGame. Saving and loading share one path:
 * mSaving is set before a slot is picked or opened, and SavedGameOpened reads it to decide whether
 * to write SaveLoadControll's data or read bytes back into it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPlaySkripta : MonoBehaviour
{

    /// <summary>
    /// Set true by LogovanJe and false by NijeLogovan. This static flag gates score reports,
    /// leaderboard display, autosave and the saves check.
    /// </summary>
    public static bool prijavljenNaGoogle = false;
    /// <summary>
    /// Result of the last saves check. It is true only when the fetch succeeded and returned at
    /// least one saved game.
    /// </summary>
    public static bool imaSaveGame = false;
    bool loguje_se = false;
    public static GPlaySkripta gPlaySkripta;
    string[] LeaderBoardIds = {"LEADERBOARD_ID_PLACEHOLDER"};
    public static string saveProgress;
    public static string selectSaveGame;
    /// <summary>
    /// Instance flag set once sign-in completes. SaveToCloud checks this flag, not
    /// prijavljenNaGoogle.
    /// </summary>
    bool Logovan = false;
    /// <summary>
    /// When true, the next sign-in triggers one fetch of all saved games and then clears this flag.
    /// </summary>
    public bool loadujIgruPoLoginu = false;
    /// <summary>
    /// Seconds since the Unix epoch at the last accepted autosave. It starts at 0, so the first
    /// call passes the time check.
    /// </summary>
    double vremeZadnjegAutoSave = 0;
    /// <summary>
    /// Tells SavedGameOpened whether the opened file should be written (true) or read (false).
    /// </summary>
    bool mSaving = false;
    /// <summary>
    /// Filename used for autosaves. Loading a save replaces it with that save's name, so later
    /// autosaves go to that file.
    /// </summary>
    string mAutoSaveName = "Autosave";

    static System.Action<bool> vm;

    bool izSettingsa = false;
    bool izMiniGames = false;

    void Awake()
    {
        // A later instance replaces this static reference.
        gPlaySkripta = this;
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        if (Logovan || loguje_se)
        {
            Debug.Log("gplay Ignoring repeated call to Authenticate().");
            return;
        }
        // Saved games are enabled in this configuration, which goes to InitializeInstance before
        // Activate makes Play Games the Social.Active platform that the casts below rely on.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate the Google Play Games platform
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        int sesija = PlayerPrefs.GetInt("Sesija", 0);
        // Starts sign-in without saving afterwards.
        LogujSe(false);
    }
    public bool JelLogovan()
    {
        return Social.localUser.authenticated;
    }
    public void ProveriSignIn()
    {
        if (JelLogovan())
        {
            LogovanJe();
        }
        else
        {
            NijeLogovan();
        }
        SettingsProvera();
    }
    void LogovanJe()
    {
        prijavljenNaGoogle = true;

        // The flag is cleared before the fetch, so each time it is set produces only one request.
        if (loadujIgruPoLoginu)
        {
            loadujIgruPoLoginu = false;
            ((PlayGamesPlatform)Social.Active).SavedGame.FetchAllSavedGames(DataSource.ReadNetworkOnly, FetchCallback);
        }
        SettingsProvera();
    }
    void NijeLogovan()
    {
        prijavljenNaGoogle = false;
        SettingsProvera();
    }
    /// <summary>
    /// When signed in, the check is asynchronous and reads from the network only; imaSaveGame
    /// changes only when FetchCallback2 answers. When signed out, imaSaveGame becomes false at
    /// once.
    /// </summary>
    public void SettingsProvera()
    {
        if (prijavljenNaGoogle)
        { // Provera da li posotoje saveovi
            Debug.Log("gplay Settings provera");
            ((PlayGamesPlatform)Social.Active).SavedGame.FetchAllSavedGames(DataSource.ReadNetworkOnly, FetchCallback2);
        }
        else
        {
            Debug.Log("gplay Settings provera -> nije logovan -> nema saveove");
            ImaSaveove(false);
        }

    }
    void FetchCallback(SavedGameRequestStatus status, List<ISavedGameMetadata> game)
    {
    }

    void ImaSaveove(bool imasaveove)
    {
        imaSaveGame = imasaveove;
        Debug.Log("gplay Application.loadedLevel == 1 GPlaySkripta -> imasaveove : " + imasaveove);
    }
    /// <summary>
    /// A failed fetch counts the same as having no saves.
    /// </summary>
    void FetchCallback2(SavedGameRequestStatus status, List<ISavedGameMetadata> game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (game.Count > 0)
            {
                ImaSaveove(true);
            }
            else
            {
                ImaSaveove(false);
            }
        }
        else
        {
            ImaSaveove(false);
        }
    }
    /// <summary>
    /// Deletes the stored key and signs out. NijeLogovan then leaves prijavljenNaGoogle and
    /// imaSaveGame false.
    /// </summary>
    public void IzlogujSe()
    {
        Logovan = false;
        PlayerPrefs.DeleteKey("LogovanSaGoogle");
        ((PlayGamesPlatform)Social.Active).SignOut();
        NijeLogovan();
        Debug.Log("gplay izlogovao se");
    }
    /// <summary>
    /// When save is true, a cloud save with the slot picker follows a successful authentication. If
    /// the user is already authenticated, the flags are set directly and no save is made, even when
    /// save is true.
    /// </summary>
    public void LogujSe(bool save)
    {
        Debug.Log("gplay krece logovanje");
        if (!Social.localUser.authenticated)
        {
            Debug.Log("gplay pokusava da se uloguje");
            Social.localUser.Authenticate((bool success) =>
            {

                Debug.Log("gplay stigo odgovor od pokusaja log in success=" + success);

                if (success)
                {
                    LogovanCallback();
                    if (save)
                    {
                        _SaveToCloud();
                    }
                }
                else
                {
                    Debug.Log("gplay greska u logovanju");
                    loguje_se = false;
                    NijeLogovan();
                    // After a failed attempt, the coroutine keeps checking the authentication
                    // state.
                    StartCoroutine(ProveraLogovanjaKorutina());
                }
            });
        }
        else
        {
            LogovanJe();
            Debug.Log("gplay logovao se konacno");
            Logovan = true;
            PlayerPrefs.SetString("LogovanSaGoogle", "aaa");
            loguje_se = false;
        }
    }
    IEnumerator ProveraLogovanjaKorutina()
    {
        // Polls up to 10 times at 0.5 s intervals, about 5 seconds in all. It stops at the first
        // check that finds the user authenticated.
        for (int i = 0; i < 10; i++)
        {
            if (!JelLogovan())
            {
                // Each failed check repeats NijeLogovan, so imaSaveGame is reset to false every
                // time.
                NijeLogovan();
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                LogovanCallback();
                yield return null;
                break;
            }
        }
    }
    void LogovanCallback()
    {
        LogovanJe();
        Debug.Log("gplay logovao se konacno");
        Logovan = true;
        PlayerPrefs.SetString("LogovanSaGoogle", "aaa");
        Debug.Log("gplay logovao se");
        loguje_se = false;
        SettingsProvera();
    }

    public void OtkljucajAch(int ach)
    {
        Debug.Log("gplay PozivaFunkciju Otkljucavam ACH " + ach);
    }

    public void PodesiProgress(int steps, int ach)
    {
        Debug.Log("gplay PozivaFunkciju PodesiProgress ACH " + ach + " za koraka: " + steps);

    }

    public void PrikaziAchivmente()
    {

    }

    /// <summary>
    /// leaderBoardID indexes LeaderBoardIds, so with the single entry only 0 is valid. When not
    /// signed in, the score is dropped without a retry.
    /// </summary>
    public void PublishScore(int leaderBoardID, int Score)
    {
        Debug.Log("gplay GP Publish Score id:" + leaderBoardID + " Score:" + Score);
        if (prijavljenNaGoogle)
        {
            Social.ReportScore(Score, LeaderBoardIds[leaderBoardID], (bool success) =>
            {
                Debug.Log("gplay -------Logovan Sam i saljem skor success: " + success);
            });
        }

    }

    public void ShowLeaderBoard(int leaderBoardID)
    {
        Debug.Log("gplay PrikaziLeaderBoard za igricu " + leaderBoardID + " Logovan je: " + Logovan);

        if (prijavljenNaGoogle)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderBoardIds[leaderBoardID]);

        }
        else
        {
            // Signing in from here sets Logovan but not prijavljenNaGoogle, so PublishScore stays
            // disabled until LogovanJe runs.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {

                    Logovan = true;
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderBoardIds[leaderBoardID]);

                }
            });
        }
    }
    public void _SaveToCloud()
    {
        Debug.Log("gplay _SaveToCloud");
        // Null makes SaveToCloud show the slot picker instead of opening a named file.
        SaveToCloud(null); // no filename? show UI                                           
    }

    public void _LoadFromCloud() // Use this in editor to init load
    {
        LoadFromCloud();
    }

    /// <summary>
    /// Allows at most one attempt per 60 seconds. For example, if the last accepted autosave was at
    /// 1000 s, a call at 1045 s returns because 45 &lt; 60, while a call at 1061 s goes on. Nothing
    /// is saved while FirstStart is 0.
    /// </summary>
    public void AutoSave()
    {
        Debug.Log("gplay Pozvana Autosave funkcija");
        double sekunde = (System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds;
        if (sekunde - vremeZadnjegAutoSave < 60.0 || PlayerPrefsController.instance.FirstStart == 0)
        {
            // Not enough time passed to autosave - BAIL!
            return;
        }
        Debug.Log("gplay zadnji autosave vise od 60sec ide na usnimavanje");
        // The timestamp is updated before the sign-in check, so a call made while signed out still
        // starts a new 60-second window.
        vremeZadnjegAutoSave = sekunde;
        if (prijavljenNaGoogle)
        {
            SaveToCloud(mAutoSaveName);
        }
    }

    void ProcessCloudData(byte[] cloudData)
    {
        // Null means there is no data. Otherwise the raw bytes go unchanged to
        // SaveLoadControll.SetPlayerData.
        if (cloudData == null)
        {                                                                                       // cancelled the open/create dialog
            Debug.Log("gplay No data saved to the cloud yet...");
            return;
        }
        Debug.Log("gplay Decoding cloud data from bytes. cloudData lenght = " + cloudData.Length);
        SaveLoadControll.control.SetPlayerData(cloudData);
        Debug.Log("gplay Merging with existing game progress.");
    }

    public void LoadFromCloud()
    {
        Debug.Log("gplay Loading game progress from the cloud.");
        // Clearing mSaving makes SavedGameOpened read the chosen file. The picker shows one entry
        // and offers deletion but not creation.
        mSaving = false;
        ((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI(selectSaveGame, 1, false, true, SavedGameSelected);
    }


    /// <summary>
    /// Does nothing unless Logovan is true. A null name opens a picker of up to four saves that
    /// also lets the player create a new one. A given name is opened directly, and conflicts are
    /// resolved in favour of the longest playtime.
    /// </summary>
    void SaveToCloud(string filename)
    {
        Debug.Log("gplay SaveToCloud");
        if (Logovan)
        {
            Debug.Log("gplay Saving progress to the cloud...");
            mSaving = true;
            if (filename == null)
            {
                ((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI(saveProgress, 4, true, true, SavedGameSelected);
            }
            else
            {
                ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
            }
        }
    }
    /// <summary>
    /// Before opening, the current level instance is destroyed and scene 2 is loaded. The open,
    /// read and write callbacks later return to scene 1.
    /// </summary>
    public void SavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
    {
        if (status == SelectUIStatus.SavedGameSelected)
        {
            String filename = game.Filename;
            LevelController.instance.DestroyCurrentLvlInstance();
            SceneManager.LoadScene(2);

            Debug.Log("gplay opening saved game:  " + game);
            if (mSaving)
            {
                // A slot made with the create option may have no filename, so one is built from
                // the current time's binary form.
                if (filename == null || filename.Length == 0)
                {
                    filename = "save" + System.DateTime.Now.ToBinary();
                }
            }

            // Open the file to get the cover image and description
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
        }
        else
        {
            // handle cancel or error
            Debug.Log("gplay Error selecting save game: " + status);

        }
    }
    /// <summary>
    /// Copies the UTF-16 code units of str into bytes with no encoding step: two bytes per char, in
    /// the machine's byte order, so "ab" gives 4 bytes. GetString reverses this for even-length
    /// arrays.
    /// </summary>
    public byte[] GetBytes(string str)
    {
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }

    public string GetString(byte[] bytes)
    {
        char[] chars = new char[bytes.Length / sizeof(char)];
        System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
        return new string(chars);
    }



    /// <summary>
    /// If the open succeeds and mSaving is set, the player data is written with a description and
    /// played time. Otherwise the file's bytes are read and passed to SavedGameLoaded. A failed
    /// open returns to scene 1 after 0.3 s.
    /// </summary>
    public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (mSaving)
            {
                byte[] edited = null;
                Debug.Log("gplay Saving to " + game);

                //Encode data to be saved
                byte[] data = SaveLoadControll.control.GetPlayerData();
                String desciption = string.Empty;
                if (game.Filename == mAutoSaveName)
                {
                    // The level shown is the stored progress plus one; for example, progress 4 is
                    // described as Level : 5.
                    desciption = "AutoSave_ Level : " + (PlayerPrefs.GetInt("progress") + 1) + " at " + System.DateTime.Now;
                }
                else
                {
                    desciption = "Level : " + (PlayerPrefs.GetInt("progress") + 1) + " at " + System.DateTime.Now;
                }

                //vreme provedeno u igri
                float ukupnoVreme = PlayerPrefs.GetFloat("ukupnoVremeUApplikaciji", 0);
                // Zero means no play time is stored, so the time since the app started is used
                // instead.
                if (ukupnoVreme == 0)
                {
                    ukupnoVreme = Time.realtimeSinceStartup;
                }
                TimeSpan vremeIgranjaUIgri = TimeSpan.FromSeconds(ukupnoVreme);

                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder()
                 .WithUpdatedPlayedTime(vremeIgranjaUIgri)
                 .WithUpdatedDescription(desciption); // update by adding an image, playedtime, description
                if (edited != null)
                {
                    Debug.Log("gplay Save image of len " + edited.Length);
                    builder = builder.WithUpdatedPngCoverImage(edited);
                }
                else
                {
                    Debug.Log("gplay No image avail");
                }

                // commit update to the saved file.
                SavedGameMetadataUpdate updatedMetadata = builder.Build();
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, data, SavedGameWritten);
            }
            else
            {
                Debug.Log("gplay Pocelo Loadovanje");
                // A loaded file becomes the autosave target from now on.
                mAutoSaveName = game.Filename;
                // read from file
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            Invoke("LoadMainScene", 0.3f);
            Debug.Log("gplay Error opening game: " + status);

        }
    }

    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("gplay SaveGameLoaded, success=" + status);
            ProcessCloudData(data);
        }
        else
        {
            Debug.Log("gplay Error reading game: " + status);
        }
        // Scene 1 is reloaded after 0.3 s whether or not the read succeeded.
        Invoke("LoadMainScene", 0.3f);
    }

    public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Game " + game.Description + " written");
        }
        else
        {
            // handle error
            Debug.Log("gplay Error saving game: " + status);
        }

        // Scene 2 is the scene SavedGameSelected loads, so a save made through the picker ends by
        // returning to scene 1. In any other scene, the write leaves the scene as it is.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            Invoke("LoadMainScene", 0.3f);
        }
    }
    public void LogujSeIzSettings(bool param)
    {
        // Records where the request came from in izSettingsa, then runs the usual sign-in.
        izSettingsa = true;
        LogujSe(param);
    }
    public void LogujSeIzMiniGames(bool param)
    {
        izMiniGames = true;
        LogujSe(param);
    }
    void LoadMainScene()
    {
        SceneManager.LoadScene(1); ;
    }
    public static bool mozeDisable = true;
}
