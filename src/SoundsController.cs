/*
 * Plays, stops and mutes the game's sound effects. Each GameSounds entry pairs an AudioSource with
 * a SOUND_IDS value and two flags. Awake builds a map from ID to array slot, and PlaySound and
 * StopSound use it to find the entry. A static reference set in the constructor lets other scripts
 * reach the instance, and static EnableSound drives the mixer's soundFXVolume parameter. Mute
 * state comes from the saved sound flag through PlayerPrefsX and is applied to the soundfx
 * parameter. The master methods act on the master parameter, and UnmuteAll reads MusicController's
 * room list.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Audio;

public class SoundsController : MonoBehaviour {

	public enum SOUND_IDS {
		ACHIEVEMENT,
		DIGITAL_KEYPAD_BUTTON,
		DIGITAL_KEYPAD_WRONG_CODE,
		DOOR_OPENED_1,
		DOOR_OPENED_2,
		SILHOUETTE,
		SILHOUETTE_STEPS,
		STEAMPUNK_KEYPAD_BUTTON,
		STEAMPUNK_KEYPAD_WRONG_CODE,
		MAIN_BUTTON_CLICK,
		NEWTON_CRADLE,
		COMBINE_ITEMS,
		SHOP_BUY,
		HINT_EFFECT,
		HINT_ITEM,
		REWARD,
		SPIN_SOUND,
		LOCKED_ITEM,
		BASTA_BACKGROUND,
		HEMIJA_WATER_DROP,
		HEMIJA_POTION_BOILING,
		INFORMATIKA_MOUSE_CLICK,
		GYM_ROPE,
		GYM_RINGS,
		BOTTLE_BREAK,
		UNLOCK_DOOR,
		BIRD,
		FISH,
		FROG,
		RAT,
		SCORPION,
		SNAIL,
		SNAKE,
		NA_H2O_SPARKLING,
		FITILJ_DINAMITA,
		EXPLOSION,
		BROKEN_DISHES,
		PICKUP_ITEM_GLASS,
		GORIONIK,
		LIQUIDS,
		GAS,
		PAPER,
		ERROR,
		DOTS_CONNECTED,
		INSERT_CD,
		LIGHTS_OFF,
		LIGHTS_ON,
		ROLL_UP_CANVAS,
		WIRE_CUT,
		BOOK_OPENED,
		PIECE_HOLD,
		PIECE_RELEASE,
		KOS_LOPTA_POCETAK,
		LOPTA,
		LOPTA_GRESKA,
		LOPTA_KUTIJA,
		MREZICA,
		OBRUC,
		ODSKAKANJE_LOPTE,
		OKRETANJE_RAGBI_LOPTE,
		PLOCICE_GRESKA_RESTART,
		PROGRES_BAR,
		TABLA_KOSARKA,
		FLASHING_LIGHT,
		TEXT_BUBBLE,
		KLOCNA,
		KOLICA,
		KOLICA_UDARAC,
		LAMPA_1,
		LAMPA_2,
		PAD_KNJIGA_NA_POD,
		POZICIONIRANJE_KNJIGE,
		COLOR_PICK,
		GRAPHITE_PEN,
		POURING_COLORS,
		SAFE_OPENING,
		WASHING_BOTTLE,
		ART_CLOCK,
		WOODEN_BOX,
		MARBLE_IN_THE_HOLE,
		BROOMING,
		BURNED_CIRCUIT_BREAKER,
		DUSTPAN,
		ELECTRICAL_HUM,
		FLIES_1,
		FLIES_2,
		FLIES_3,
		FLYSWATTER,
		NEW_CIRCUIT_BREAKER,
		OPENED_TIN,
		PHASOMETER,
		PLATE_ON_THE_SCALE,
		POT_LID_OPENED,
		RAT_SQUEAK,
		RAT_WITH_CHEESE,
		MELODY_ENDING,
		COBRA,
		CROW,
		DOG_FOOD,
		DOOR_BELL,
		DOVE,
		HAPPY_DOG,
		LADDERS,
		LAWNMOWER_NO_FUEL,
		LAWNMOWER_RUNNING,
		MATCHES,
		OWL,
		PARROT,
		PETROLEUM_INTO_LANTERN,
		PREKLOPLJENE_RASLJE,
		PUTTING_INTO_THE_BOX,
		SHOVEL_DIGGING,
		SHAKING_TREE,
		SPIDER,
		SQUIRREL,
		WOODPECKER_2X,
		WOODPECKER_3X,
		WOODPECKER_4X,
		WOODPECKER_5X,
		GARDEN_BIRDS,
		DRUM_BIG,
		DRUM_SMALL,
		DRUM_SPLASH,
		GRAMOPHONE,
		VINYL,
		PICKUP_H20_BOTTLE,
		ACID_BATH,
		ACID_DROP,
		DRAW_LOSE,
		MOVING_WATERCOOLER,
		MOVING_BALL_COMPAS,
		CHALK_ON_BOARD,
		HISTORY_FAN,
		MUSIC_ART_METRONOME,
		COUNT_DOWN,
		ALL_PIECES_TURNING,
		FALLING_INTO_THE_GRASS,
		FALLING_KEY,
		DOOR_OPEN_FIZICKO,
		MUVE,
		MUVE_WON,
		MUVE_LOOP,
		MIX_1
	}

	/// <summary>
	/// StopsAllSounds and Unstoppable are read only by PlaySound and StopAllSounds. A null Clip
	/// makes play and stop do nothing.
	/// </summary>
	[System.Serializable]
	public class SoundClass {
		public AudioSource Clip;
		public SOUND_IDS SoundID;
		public bool StopsAllSounds;
		public bool Unstoppable;

		public void PlaySound () {
			if (Clip != null) Clip.Play ();
		}

		public void StopSound () {
			if (Clip != null) Clip.Stop ();
		}

	}
	bool soundEnable;
	public static SoundsController soundsController;
	public static bool isSoundEnabled = true;
	public SoundClass[] GameSounds;

	public AudioMixer mixer;

	/// <summary>
	/// Filled once in Awake. Dictionary.Add throws on a duplicate key, so the loop stops at the
	/// second entry with a repeated SoundID.
	/// </summary>
	private Dictionary<SOUND_IDS, int> enumSoundIndexInArrayDictionary = new Dictionary<SOUND_IDS, int> ();

	bool once = false;

	/// <summary>
	/// Unity runs the constructor before Awake, so the static reference always points at the most
	/// recently constructed instance.
	/// </summary>
	public SoundsController () {
		soundsController = this;
	}
	void Awake () {
		// Kept across scene loads, so the ID map built below lasts as long as the object.
		DontDestroyOnLoad (gameObject);

		for (int i = 0; i < GameSounds.Length; i++) {
			enumSoundIndexInArrayDictionary.Add (GameSounds[i].SoundID, i);
		}
	}

	public void CheckMusicStart () {
		soundEnable = PlayerPrefsX.GetBool ("sound", true);
		if (soundEnable == true) {

			Unmute ();
		} else {

			Mute ();
		}
	}

	public void CheckSound () {
		soundEnable = PlayerPrefsX.GetBool ("sound", true);
		if (soundEnable == true) {


			Unmute ();
		} else {
			Mute ();
		}
	}

	public void Mute () {
		mixer.SetFloat ("soundfx", -80f);
	}

	public void Unmute () {
		mixer.SetFloat ("soundfx", 0f);
	}

	// Use this for initialization
	void Start () {

		// EnableSound goes through the static soundsController, which the constructor has already
		// set. IgnoreSounds then marks the listener-pause exemptions, and CheckSound applies the
		// saved flag.
		EnableSound (isSoundEnabled);
		IgnoreSounds ();
		CheckSound ();
		MuteAll ();
	}

	/// <summary>
	/// The SOUND_IDS values are used as GameSounds slots here. If GameSounds is reordered, a different
	/// set of sounds keeps playing during a listener pause.
	/// </summary>
	public void IgnoreSounds () {
		GameSounds[(int)SOUND_IDS.MAIN_BUTTON_CLICK].Clip.ignoreListenerPause = true;
		GameSounds[(int)SOUND_IDS.SHOP_BUY].Clip.ignoreListenerPause = true;
		GameSounds[(int)SOUND_IDS.REWARD].Clip.ignoreListenerPause = true;
		GameSounds[(int)SOUND_IDS.LOCKED_ITEM].Clip.ignoreListenerPause = true;
	}

	/// <summary>
	/// Sets soundFXVolume, a different mixer parameter from the soundfx one that Mute and Unmute
	/// use. The two are set independently.
	/// </summary>
	public void SetVolume (bool enable) {

		if (enable == true) {

			mixer.SetFloat ("soundFXVolume", 0f);
		} else {
			mixer.SetFloat ("soundFXVolume", -80f);

		}

	}

	/// <summary>
	/// Precondition: an instance must have been constructed, or the call throws
	/// NullReferenceException.
	/// </summary>
	public static void EnableSound (bool enableSound) {

		isSoundEnabled = enableSound;
		soundsController.SetVolume (enableSound);
	}

	/// <summary>
	/// Indexes GameSounds by array position directly, not through the ID map.
	/// </summary>
	public void PlaySoundID (int ID) {

		GameSounds[ID].PlaySound ();
	}

	/// <summary>
	/// Every sound not marked Unstoppable is stopped before the requested one plays. A SOUND_IDS
	/// value missing from GameSounds throws KeyNotFoundException at the lookup.
	/// </summary>
	public void PlaySound (SOUND_IDS soundID) {
		StopAllSounds ();
		SoundClass sound = GameSounds[enumSoundIndexInArrayDictionary[soundID]];
		if (sound.StopsAllSounds) {
			StopAllSounds ();
		}

		sound.PlaySound ();

	}

	public void StopSound (SOUND_IDS soundID) {
		SoundClass sound = GameSounds[enumSoundIndexInArrayDictionary[soundID]];
		sound.StopSound ();

	}

	/// <summary>
	/// Unstoppable entries survive this call. StopAllSoundsIgnore stops every entry regardless of
	/// the flag.
	/// </summary>
	public void StopAllSounds () {
		foreach (SoundClass sound in GameSounds) {
			if (!sound.Unstoppable)
				sound.StopSound ();
		}
	}

	public void StopAllSoundsIgnore () {

		foreach (SoundClass sound in GameSounds) {

			sound.StopSound ();
		}
	}

	public void MuteAll () {

	}

	public void MuteMaster () {

		mixer.SetFloat ("master", -80f);
	}

	public void UnmuteMaster () {
		mixer.SetFloat ("master", 0f);
	}

	/// <summary>
	/// The once flag allows one pending delay call at a time. The first playing loop sets it, and
	/// delay clears it three seconds later, so repeated calls inside that window only log. Invoke
	/// finds delay by its name string. The master level is restored to 0 dB whether or not any loop
	/// is playing.
	/// </summary>
	public void UnmuteAll () {
		for (int i = 0; i < MusicController._instance.room.Length; i++) {
			if (MusicController._instance.room[i].musicLoop.isPlaying) {
				Debug.Log ("RESTART MUSIC");
				if (once == false) {
					once = true;
					Invoke ("delay", 3f);
				}

			}
		}
		mixer.SetFloat ("master", 0f);
	}

	/// <summary>
	/// Raises master by 1 dB per frame until it reaches 0, so starting from -80 dB takes 80 frames.
	/// </summary>
	IEnumerator MasterFadeIn () {
		float volume;
		mixer.GetFloat ("master", out volume);

		while (volume < 0) {
			volume += 1;
			mixer.SetFloat ("master", volume);
			yield return null;
		}

	}

	void delay () {
		once = false;
	}

}
