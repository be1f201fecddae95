/*
 * Counts IskljuciMasku calls in a static counter shared by every instance; every third call
 * deactivates whichever object made it.
 */
using UnityEngine;

public class TurnOnMasks : MonoBehaviour
{
	private static int turnOffEvery;
	private static int trenutni;

	void Start()
	{
		TurnOnMasks.turnOffEvery = 3;
	}

	void Update() {
		
	}

	public void IskljuciMasku() {

		TurnOnMasks.trenutni ++;

		if (TurnOnMasks.trenutni == TurnOnMasks.turnOffEvery) {
			TurnOnMasks.trenutni = 0;
			gameObject.SetActive (false);
		}
	}
}
