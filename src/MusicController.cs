/*
 * Plays one looping track per room and controls music level through an AudioMixer. A single
 * instance is kept in a static property, and later copies destroy their GameObject. Room entries
 * come from the reorderable room list: PlayMusicForCurrentRoom plays the matching entries and
 * stops all others, and the fade coroutines ramp a source's volume on unscaled time. Mute and
 * unmute set the mixer's exposed music and snakeSound parameters, reading the saved music flag
 * from PlayerPrefsX with true as the default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Malee;

public class MusicController : MonoBehaviour {

	public AudioMixer mixer;
	public static MusicController _instance { get; set; }
	bool musicEnable;

	public enum Room {
		Informatika = 0,
		Geografija,
		Basta,
		Biblioteka,
		Biologija,
		Matematika,
		Fizicko,
		Likovno,
		Muzicko,
		Hemija,
		Kantina,
		Istorija
	}

	[System.Serializable]
	public class RoomLevel {
		public string name;
		public Room room;
		public AudioSource musicLoop;
		[Range (0, 1)]
		public float musicLoopVolume;
	}

	[System.Serializable]
	public class RoomLevelFinal: ReorderableArray <RoomLevel> {

	}

	[Reorderable]
	public RoomLevelFinal room;


	private void Awake () {
		// The first instance claims the singleton. On a duplicate, Destroy is deferred to the end
		// of the frame, so the rest of Awake still runs on it.
		if (_instance == null) {
			_instance = this;
		} else {
			Destroy (this.gameObject);
		}

		SetMusicVolumeOnStart ();

	}

	public void CheckMusicStart () {
		musicEnable = PlayerPrefsX.GetBool ("music", true);
		if (musicEnable == true) {
			Unmute ();

		} else {
			Mute ();

		}
	}

	public void CheckMusic () {
		musicEnable = PlayerPrefsX.GetBool ("music", true);
		if (musicEnable == true) {

			Unmute ();
		} else {


			Mute ();

		}
	}

	public void Mute () {
		// -80 dB is the bottom of the mixer's volume range. Unmute restores -15 dB for music and 0
		// dB for snakeSound.
		mixer.SetFloat ("music", -80f);
		mixer.SetFloat ("snakeSound", -80f);
	}

	public void Unmute () {

		// When the current hint instance is the clone named 30 or 41 and the given child object is
		// active, music stays at its current level and only snakeSound is raised.
		if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name.Equals ("30(Clone)")) {
			if (HintWithAssets.instance.gameObject.transform.GetChild (1).GetChild (2).GetChild (0).GetChild (0).gameObject.activeSelf) {

				Debug.Log ("Zmijica Aktivna");

			} else {
				mixer.SetFloat ("music", -15f);
			}
		} else if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name.Equals ("41(Clone)")) {
			if (HintWithAssets.instance.gameObject.transform.GetChild (2).GetChild (0).gameObject.activeSelf) {

				Debug.Log ("Draw Lines Aktivan");

			} else {
				mixer.SetFloat ("music", -15f);
			}
		} else {
			mixer.SetFloat ("music", -15f);
		}

		mixer.SetFloat ("snakeSound", 0f);
	}

	/// <summary>
	/// Acts only while the saved music flag is on, so a temporary mute or unmute never overrides a
	/// player who has turned music off.
	/// </summary>
	public void MuteMusic () {
		musicEnable = PlayerPrefsX.GetBool ("music", true);
		if (musicEnable == true) {
			mixer.SetFloat ("music", -80f);
			mixer.SetFloat ("snakeSound", -80f);
		}
	}

	/// <summary>
	/// Unlike Unmute, skips the hint-object checks and sets music to -15 dB whenever the flag is
	/// on.
	/// </summary>
	public void UnmuteMusic () {
		musicEnable = PlayerPrefsX.GetBool ("music", true);
		if (musicEnable == true) {
			mixer.SetFloat ("music", -15f);
			mixer.SetFloat ("snakeSound", 0f);
		}
	}



	void Start () {
		IgnoreListenerPause ();
		CheckMusicStart ();

	}

	public void IgnoreListenerPause () {
		// Each child needs an AudioSource. With ignoreListenerPause set, those sources keep
		// playing while AudioListener.pause is true.
		for (var i = 0; i < gameObject.transform.childCount; i++) {
			transform.GetChild (i).GetComponent<AudioSource> ().ignoreListenerPause = true;
		}
	}

	public void TurnOffAllMusic () {
		for (int i = 0; i < room.Length; i++) {
			if (room[i].musicLoop.isPlaying) {
				room[i].musicLoop.Stop ();
			}
		}
	}

	private void SetMusicVolumeOnStart () {
		for (int i = 0; i < room.Length; i++) {
			room[i].musicLoop.volume = room[i].musicLoopVolume;
		}
	}

	/// <summary>
	/// Entries are matched by Room value, so several entries with the same room all play. With
	/// fadeIn, only FadeMusicIn sets the volume. Without it, the configured volume is restored
	/// first, which undoes an earlier fade-out.
	/// </summary>
	public void PlayMusicForCurrentRoom (Room selectRoom, bool fadeIn = false, float fadeInTime = 0) {
		for (int i = 0; i < room.Length; i++) {
			if (room[i].room == selectRoom) {
				if (fadeIn) {
					room[i].musicLoop.Play ();
					StartCoroutine (FadeMusicIn (i, fadeInTime));
				} else {
					room[i].musicLoop.volume = room[i].musicLoopVolume;
					room[i].musicLoop.Play ();
				}
			} else {
				room[i].musicLoop.Stop ();
			}
		}
	}

	public void PlayMusicFadeOut (Room selectRoom, float fadeOutTime) {
		for (int i = 0; i < room.Length; i++) {
			if (room[i].room == selectRoom) {
				// StopAllCoroutines cancels every fade running on this component, including fades
				// on other rooms.
				StopAllCoroutines ();
				StartCoroutine (FadeMusicOut (i, fadeOutTime));
			}
		}
	}

	public void FadeCurrentMusic (float fadeOutTime) {
		for (int i = 0; i < room.Length; i++) {
			if (room[i].musicLoop.isPlaying) {
				StopAllCoroutines ();
				StartCoroutine (FadeMusicOut (i, 1));
			}
		}
	}

	/// <summary>
	/// t grows by unscaledDeltaTime / fadeInTime each frame, so Time.timeScale has no effect. With
	/// fadeInTime 2 at 60 fps, t rises about 0.0083 per frame and the loop ends after roughly 120
	/// frames, easing the volume from 0.7 to 1.0. A fadeInTime of 0 makes rate infinite, so the
	/// first frame jumps straight to 1.0.
	/// </summary>
	IEnumerator FadeMusicIn (int selectRoom, float fadeInTime) {

		float startVolume = 0.7f;
		float endVolume = 1.0f;
		float rate = 1.0f / fadeInTime;
		float t = 0.0f;
		while (t < 1.0f) {
			t += Time.unscaledDeltaTime * rate;
			room[selectRoom].musicLoop.volume = Mathf.Lerp (startVolume, endVolume, Mathf.SmoothStep (0f, 1f, t));
			yield return null;
		}
	}

	IEnumerator FadeMusicOut (int selectRoom, float fadeOutTime) {
		float startVolume = room[selectRoom].musicLoopVolume;
		float endVolume = 0.0f;
		float rate = 1.0f / fadeOutTime;
		float t = 0.0f;
		while (t < 1.0f) {
			t += Time.unscaledDeltaTime * rate;
			room[selectRoom].musicLoop.volume = Mathf.Lerp (startVolume, endVolume, Mathf.SmoothStep (0f, 1f, t));
			yield return null;
		}

		// After the ramp reaches zero, the coroutine waits another fadeOutTime seconds of scaled
		// time before stopping the source.
		yield return new WaitForSeconds (fadeOutTime);
		room[selectRoom].musicLoop.Stop ();
		Debug.Log ("STOP" + selectRoom);
	}

}
