/*
 * Memory game sequence. Play blocks this collider and the birds' colliders, stops any running
 * sequence and sound, and starts Memory. Memory rings a door bell and then plays golub, vrana,
 * golub, sova, papagaj, vrana, sova, golub, papagaj, one every delay seconds. It restores the
 * colliders 3.5 s after the last bird. StopAll aborts and restores everything at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MemoryZvuk : MonoBehaviour {

	public float delay;
	/// <summary>
	/// Disabled while the sequence plays, so the birds cannot be clicked during it.
	/// </summary>
	public BoxCollider[] birds;
	public GameObject Particle;

	public void Play () {
		GetComponent<BoxCollider> ().enabled = false;
		// Stopping the coroutines first makes a repeated Play restart from the beginning instead
		// of running two sequences.
		StopAllCoroutines ();
		Particle.SetActive (true);
		StopAllSounds ();
		for (int i = 0; i < birds.Length; i++) {
			birds [i].enabled = false;
		}
		StartCoroutine (Memory ());
	}

	/// <summary>
	/// Total length is 0.3 + 8 × delay + 3.5 seconds; with a delay of 1 that is 11.8 s.
	/// </summary>
	IEnumerator Memory () {
		SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.DOOR_BELL);
		yield return new WaitForSeconds (0.3f);
		PlayGolub ();
		yield return new WaitForSeconds (delay);
		PlayVrana ();
		yield return new WaitForSeconds (delay);
		PlayGolub ();
		yield return new WaitForSeconds (delay);
		PlaySova ();
		yield return new WaitForSeconds (delay);
		PlayPapagaj ();
		yield return new WaitForSeconds (delay);
		PlayVrana ();
		yield return new WaitForSeconds (delay);
		PlaySova ();
		yield return new WaitForSeconds (delay);
		PlayGolub ();
		yield return new WaitForSeconds (delay);
		PlayPapagaj ();
		yield return new WaitForSeconds (3.5f);
		for (int i = 0; i < birds.Length; i++) {
			birds [i].enabled = true;
		}
		Particle.SetActive (false);
		GetComponent<BoxCollider> ().enabled = true;
	}

	public void StopAll () {
		StopAllCoroutines ();
		Particle.SetActive (false);
		StopAllSounds ();
		for (int i = 0; i < birds.Length; i++) {
			birds [i].enabled = true;
		}
		GetComponent<BoxCollider> ().enabled = true;
	}

	/// <summary>
	/// Each Play method starts one of the four bird clips (100, 107, 106, 97) and stops the other
	/// three, so only one bird sounds at a time.
	/// </summary>
	public void PlayGolub () {
		SoundsController.soundsController.GameSounds [100].Clip.Play ();
		SoundsController.soundsController.GameSounds [107].Clip.Stop ();
		SoundsController.soundsController.GameSounds [106].Clip.Stop ();
		SoundsController.soundsController.GameSounds [97].Clip.Stop ();
	}

	public void PlayVrana () {
		SoundsController.soundsController.GameSounds [100].Clip.Stop ();
		SoundsController.soundsController.GameSounds [107].Clip.Stop ();
		SoundsController.soundsController.GameSounds [106].Clip.Stop ();
		SoundsController.soundsController.GameSounds [97].Clip.Play ();
	}

	public void PlaySova () {
		SoundsController.soundsController.GameSounds [100].Clip.Stop ();
		SoundsController.soundsController.GameSounds [107].Clip.Stop ();
		SoundsController.soundsController.GameSounds [106].Clip.Play ();
		SoundsController.soundsController.GameSounds [97].Clip.Stop ();
	}

	public void PlayPapagaj () {
		SoundsController.soundsController.GameSounds [100].Clip.Stop ();
		SoundsController.soundsController.GameSounds [107].Clip.Play ();
		SoundsController.soundsController.GameSounds [106].Clip.Stop ();
		SoundsController.soundsController.GameSounds [97].Clip.Stop ();
	}

	void StopAllSounds () {
		SoundsController.soundsController.GameSounds [100].Clip.Stop ();
		SoundsController.soundsController.GameSounds [107].Clip.Stop ();
		SoundsController.soundsController.GameSounds [106].Clip.Stop ();
		SoundsController.soundsController.GameSounds [97].Clip.Stop ();
	}
}
