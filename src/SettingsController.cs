/*
 * Shows and toggles the music and sound settings, stored as bools under "music" and "sound" (both
 * default to true). It also resets saved progress while keeping chosen keys. OnEnable rebuilds the
 * toggle visuals and labels from PlayerPrefs, so the panel reflects the stored state each time it
 * opens. Each toggle flips its private flag, updates the on/off objects, saves the value, and
 * tells the matching audio controller to re-read it before logging a Firebase event. The static
 * label strings are chosen by flag state and must be assigned before the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsController : MonoBehaviour {

	[Header("Music")]
	public GameObject iskljucenaMuzika;
	public GameObject ukljucenaMuzika;
	public Text muzika;


	/// <summary>
	/// Label shown while music is on; music2 is shown while it is off. The sound pair works the
	/// same way.
	/// </summary>
	public static string music1;
	public static string music2;

	[Header("Sound")]
	public GameObject iskljucenSound;
	public GameObject ukljucenSound;
	public Text sound;

	public static string sound1;
	public static string sound2;

	private bool musicEnable;
	private bool soundEnable;

	[Header("Load Game")]
	public Button LoadButton;

	void OnEnable(){
		musicEnable  = PlayerPrefsX.GetBool ("music", true);
		iskljucenaMuzika.SetActive (!musicEnable);
		ukljucenaMuzika.SetActive (musicEnable);
		muzika.text = musicEnable ? music1 : music2;

		soundEnable = PlayerPrefsX.GetBool ("sound", true);
		iskljucenSound.SetActive ( !soundEnable);
		ukljucenSound.SetActive (soundEnable);
		sound.text = soundEnable ? sound1 : sound2 ;

		// The load button is usable only when GPlaySkripta reports an existing save.
		LoadButton.interactable = GPlaySkripta.imaSaveGame;
	}

	public void SetOppositeMusic(){
		musicEnable = !musicEnable;

		iskljucenaMuzika.SetActive (!musicEnable);
		ukljucenaMuzika.SetActive (musicEnable);

		PlayerPrefsX.SetBool ("music", musicEnable);
		// The preference is saved before CheckMusicStart runs, so a controller reading PlayerPrefs
		// sees the new value.
		MusicController._instance.CheckMusicStart ();
		muzika.text = musicEnable ? music1 : music2;
		string s = musicEnable ? "btn_music_on" : "btn_music_off";
		CommunicationController.communicationController.LogEventUsingFirebase (s);
	}

	public void SetOppositeSound(){
		soundEnable = !soundEnable;

		iskljucenSound.SetActive (!soundEnable);
		ukljucenSound.SetActive (soundEnable);

		PlayerPrefsX.SetBool ("sound", soundEnable);
		SoundsController.soundsController.CheckSound();
		sound.text = soundEnable ? sound1 : sound2 ;
		string s = soundEnable ? "btn_sound_on" : "btn_sound_off";
		CommunicationController.communicationController.LogEventUsingFirebase (s);
	}

	/// <summary>
	/// Values that must survive the reset are read before DeleteAll and written back after it:
	/// offer and time windows, coins, hints, skips and language. Music and sound are restored from
	/// the current flags rather than from storage. Everything else in PlayerPrefs is lost.
	/// </summary>
	public void ResetProgress(){
		Debug.Log ("Playerprefs Deleted 1");
		long timeEnd = PlayerPrefsX.GetLong ("timeEnd");
		long timeStart = PlayerPrefsX.GetLong ("timeStart");
		long specialOfferEnd = PlayerPrefsX.GetLong ("specialOfferEnd");
		long specialOfferStart = PlayerPrefsX.GetLong ("specialOfferStart");
		long coins = PlayerPrefsX.GetLong ("coins");
		int hintsLeft = PlayerPrefs.GetInt ("hintsLeft");
		int skipsLeft = PlayerPrefs.GetInt ("skipsLeft");

		string language = PlayerPrefs.GetString ("language");

		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString ("language", language);

		LevelController.currentLevelID = 0;

		PlayerPrefsX.SetBool ("music", musicEnable);
		PlayerPrefsX.SetBool ("sound", soundEnable);

		PlayerPrefsX.SetLong ("specialOfferEnd", specialOfferEnd);
		PlayerPrefsX.SetLong ("specialOfferStart", specialOfferStart);

		PlayerPrefsX.SetLong ("timeEnd", timeEnd);
		PlayerPrefsX.SetLong ("timeStart", timeStart);

		PlayerPrefsX.SetLong ("coins", coins);
		PlayerPrefs.SetInt ("hintsLeft", hintsLeft);
		PlayerPrefs.SetInt ("skipsLeft", skipsLeft);

		Debug.Log ("ResetingProgress");
		PlayerPrefsController.instance.FirstStart = 1;
		PlayerPrefs.SetInt ("start", 1);
		PlayerPrefs.SetInt ("progress", 0);

		// Each level's points are set to -1 in memory and then saved as the whole array.
		for (int i = 0; i < PlayerPrefsController.instance.pointsArray.Length; i++) {
			PlayerPrefsController.instance.pointsArray [i] = -1;
		}
		PlayerPrefsX.SetIntArray ("points", PlayerPrefsController.instance.pointsArray);
		LevelController.instance.ToLevel (0);
		Level.instance.Test ();
		PlayerPrefsController.instance.levelDone = 0;
		PlayerPrefsController.instance.StartScreenLoadDelay ();

		Debug.Log ("END");
		// This starts loading the scene at build index 2 in the background, and then immediately
		// asks RasporedNivoa to return to the main scene.
		SceneManager.LoadSceneAsync (2, LoadSceneMode.Single);	
		RasporedNivoa.instance.ReturnToMainScene ();

	}
}
