/*
 * Lays out the gift screen from CommunicationController's hintsGift and coinsGift flags. It shows
 * or hides the coin and hint objects and moves them to the matching anchor positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftScreenHelper : MonoBehaviour {

	public GameObject coins, hints;
	public Transform onlyHintPos, onlyGoldPos, goldBothPos, hintBothPos;

	/// <summary>
	/// With both gifts, each object goes to its both position. With one gift, only that object is
	/// shown, at its solo position. When neither flag is set, the hints still show at the both
	/// position and the coins are hidden.
	/// </summary>
	public void CheckWhatToSet() {
		if (CommunicationController.communicationController.hintsGift == true && CommunicationController.communicationController.coinsGift == true) {
			Debug.Log("OBA");
			coins.SetActive(true);
			hints.SetActive(true);
			coins.transform.position = goldBothPos.position;
			hints.transform.position = hintBothPos.position;
		}

		else if (CommunicationController.communicationController.hintsGift == false && CommunicationController.communicationController.coinsGift == true) {
			Debug.Log("Samo gold");
			coins.SetActive(true);
			hints.SetActive(false);
			coins.transform.position = onlyGoldPos.position;
		}

		else if (CommunicationController.communicationController.hintsGift == true && CommunicationController.communicationController.coinsGift == false) {
			Debug.Log("Samo hints");
			coins.SetActive(false);
			hints.SetActive(true);
			hints.transform.position = onlyHintPos.position;
		}

		else {
			coins.SetActive(false);
			hints.SetActive(true);
			coins.transform.position = goldBothPos.position;
			hints.transform.position = hintBothPos.position;
			Debug.Log("ERROR");
		}
	}

}
