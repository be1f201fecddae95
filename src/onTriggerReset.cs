/*
 * Watches a drop target for three items, identified by exact GameObject name, and fires one
 * UnityEvent per item. When an expected item enters a 3D or 2D trigger, it is stored in otherObj
 * and flagged on its AssetItemMouseController. The matching event then fires at once, or, with
 * onRelese set, when Update sees a left-button release while the item is still stored. Exits clear
 * otherObj and done, and done keeps OnTriggerStay from firing repeatedly.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class onTriggerReset : MonoBehaviour
{
	public string zelena;
    public string narandzasta;
    public string ljubicasta;

	public bool onRelese = false;

	public UnityEvent onZelenaEnter;
	public UnityEvent onLjubicastaEnter;
	public UnityEvent onNarandzastaEnter;
	public UnityEvent onOtherExit;

	public GameObject otherObj;
	public bool useOnTriggerStay;

	/// <summary>
	/// Set whenever an event fires and cleared on exit; only OnTriggerStay reads it.
	/// </summary>
	private bool done = false;

	void Update() {
		// The three checks are independent, but otherObj has one name, so each release fires one
		// event unless two configured names are equal; done is not consulted, so every release
		// repeats the event.
		if (onRelese && Input.GetMouseButtonUp(0)) {
			if (otherObj != null && otherObj.name.Equals(zelena)) {
				done = true;
				onZelenaEnter.Invoke();
			}
		}

		if (onRelese && Input.GetMouseButtonUp(0)) {
			if (otherObj != null && otherObj.name.Equals(narandzasta)) {
				done = true;
				onNarandzastaEnter.Invoke();
			}
		}

		if (onRelese && Input.GetMouseButtonUp(0)) {
			if (otherObj != null && otherObj.name.Equals(ljubicasta)) {
				done = true;
				onLjubicastaEnter.Invoke();
			}
		}
	}

	void OnTriggerEnter(Collider other) { // 3D
		Debug.Log("trigger enter 3D " + gameObject.name + " " + other.gameObject.name);
		// Each expected item overwrites otherObj, so the latest entry wins when several overlap.
		if (other.gameObject.name.Equals(zelena)) {
			otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese) {
				Debug.Log("upala");
				onZelenaEnter.Invoke ();
				done = true;
			}
		}

		if (other.gameObject.name.Equals(narandzasta)) {
			otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese) {
				Debug.Log ("upala");
				onNarandzastaEnter.Invoke ();
				done = true;
			}
		}

		if (other.gameObject.name.Equals(ljubicasta)) {
			otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese) {
				Debug.Log ("upala");
				onLjubicastaEnter.Invoke ();
				done = true;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) { // 2D
        Debug.Log("trigger enter 2D " + gameObject.name + " " + other.gameObject.name);
        if (other.gameObject.name.Equals(zelena)) {
			otherObj = other.gameObject;
            // As in the 3D path, the flag update is skipped for items without AssetItemMouseController.
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese) {
				onZelenaEnter.Invoke ();
				done = true;
			}
		}

		if (other.gameObject.name.Equals(narandzasta)) {
			otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese) {
				onNarandzastaEnter.Invoke ();
				done = true;
			}
		}

		if (other.gameObject.name.Equals(ljubicasta)) {
			otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese) {
				onLjubicastaEnter.Invoke ();
				done = true;
			}
		}
	}

	void OnTriggerExit(Collider other) {//for 3D collider
		// Any expected item leaving clears otherObj, even if a different expected item is the one
		// stored, and fires onOtherExit.
		if (other.gameObject.name.Equals(zelena)) {
			otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }
            done = false;
			onOtherExit.Invoke ();
		}

		if (other.gameObject.name.Equals(ljubicasta)) {
			otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }
            done = false;
			onOtherExit.Invoke ();
		}

		if (other.gameObject.name.Equals(narandzasta)) {
			otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }
            done = false;
			onOtherExit.Invoke ();
		}
	}

	void OnTriggerExit2D(Collider2D other) {//for 2D collider
		// Unlike the 3D exit, this path does not invoke onOtherExit.
		if (IsExpected(other.gameObject.name)) {
			otherObj = null;
			if (other.GetComponent<AssetItemMouseController>() != null)
			{
				other.GetComponent<AssetItemMouseController>().enterInDestination = false;
			}
			done = false;
		}
	}

	/// <summary>
	/// Exact, case-sensitive match against the three configured names; a null name field simply
	/// never matches.
	/// </summary>
	private bool IsExpected(string itemName) {
		return itemName.Equals(zelena) || itemName.Equals(narandzasta) || itemName.Equals(ljubicasta);
	}

	void OnTriggerStay(Collider other) {
		// Active only with useOnTriggerStay and while done is false. An expected item is stored
		// and its event fires once, without setting enterInDestination. An unexpected collider
		// matches no block, so onOtherExit fires three times per call. An item named narandzasta
		// skips the first block as expected, fires in the second, and done then skips the third.
		if (useOnTriggerStay && !done) {
			if (other.gameObject.name.Equals(zelena)) {
				otherObj = other.gameObject;
				onZelenaEnter.Invoke ();
				done = true;
			} else if (!IsExpected(other.gameObject.name)) {
				onOtherExit.Invoke ();
			}
		}

		if (useOnTriggerStay && !done) {
			if (other.gameObject.name.Equals(narandzasta)) {
				otherObj = other.gameObject;
				onNarandzastaEnter.Invoke ();
				done = true;
			} else if (!IsExpected(other.gameObject.name)) {
				onOtherExit.Invoke ();
			}
		}

		if (useOnTriggerStay && !done) {
			if (other.gameObject.name.Equals(ljubicasta)) {
				otherObj = other.gameObject;
				onLjubicastaEnter.Invoke ();
				done = true;
			} else if (!IsExpected(other.gameObject.name)) {
				onOtherExit.Invoke ();
			}
		}
	}
}
