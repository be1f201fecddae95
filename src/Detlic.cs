/*
 * Woodpecker pecking. HitWood and HitWood2 call each other 0.3 s apart until counter reaches
 * timesToHit. Update then counts down timeToDelay and starts the next burst, playing the sound
 * that matches timesToHit.
 */
using UnityEngine;
using UnityEngine.Events;

public class Detlic : MonoBehaviour {

	public UnityEvent OnHitWood;
	public float DelayFromStart;
	public int timesToHit;
	public int counter;
	public float timeToDelay;
	bool delay;
	float oldTime;

	void Start () {
		// Keeps the configured pause, since timeToDelay is counted down and must be restored after
		// each burst.
		oldTime = timeToDelay;
		Invoke ("HitWood", DelayFromStart);
		Invoke ("delaySound", DelayFromStart);
	}

	void Update () {
		if (delay) {
			timeToDelay -= Time.deltaTime;
			if (timeToDelay <= 0) {
				HitWood ();
				// Only hit counts from 2 to 5 have a sound; any other count pecks silently.
				switch (timesToHit) {
				case 2:
					SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_2X);
					break;
				case 3:
					SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_3X);
					break;
				case 4:
					SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_4X);
					break;
				case 5:
					SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_5X);
					break;
				}
				delay = false;
			}
		}
	}

	void delaySound () {
		switch (timesToHit) {
		case 2:
			SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_2X);
			break;
		case 3:
			SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_3X);
			break;
		case 4:
			SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_4X);
			break;
		case 5:
			SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.WOODPECKER_5X);
			break;
		}
	}

	/// <summary>
	/// Example with timesToHit 3: HitWood counts 1, HitWood2 counts 2 after 0.3 s, then HitWood
	/// counts 3, which resets counter and starts the pause.
	/// </summary>
	void HitWood () {
		counter++;
		Debug.Log ("Kljucanje detlica");
		OnHitWood.Invoke ();
		GetComponent<Animator> ().Play ("Detlic");
		// counter is at least 1 here, so a timesToHit below 1 never matches and the pecking never
		// pauses.
		if (counter == timesToHit) {
			counter = 0;
			timeToDelay = oldTime;
			delay = true;
		} else {
			Invoke ("HitWood2", 0.3f);
		}
	}

	void HitWood2 () {
		counter++;
		Debug.Log ("Kljucanje detlica");
		OnHitWood.Invoke ();
		GetComponent<Animator> ().Play ("Detlic");
		if (counter == timesToHit) {
			counter = 0;
			timeToDelay = oldTime;
			delay = true;
		} else {
			Invoke ("HitWood", 0.3f);
		}

	}
}
