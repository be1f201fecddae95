/*
 * Drag-and-join jigsaw piece. OnPress records the cursor's world position and lifts the piece and
 * its group. OnDragAllConnected then moves them all by each frame's cursor delta while the piece
 * stays inside the xMin..xMax, yMin..yMax box. On release, any edge trigger that touches another
 * piece merges the two groups into one shared connected list, and checkHint marks hint steps.
 * SetPosition and ClearTriggersAndCheckFinish snap a group into place and start FinishDelay once
 * seven pieces are joined. The static flags and dragingObj are shared by every piece.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AustralijaPuzzle : MonoBehaviour {

	/// <summary>
	/// Target for this piece while a hint is playing, in SetPosition and connectFirstOneHint.
	/// </summary>
	public GameObject firstPos;
	public GameObject pointerDrag;
	public BoxCollider background;
	public GameObject finalPos;
	public BoxCollider tabla;
	/// <summary>
	/// Every piece of the puzzle; checkHint reads indices 0 to 6, so it needs at least seven
	/// entries.
	/// </summary>
	public GameObject[] sr;
	/// <summary>
	/// Index into positions for snapping; DeleteBackgroundCollider also matches it against its id
	/// argument.
	/// </summary>
	public int ID;
	/// <summary>
	/// Edge triggers of this piece; null entries are skipped, and a non-null otherObj means the
	/// edge touches another piece's trigger.
	/// </summary>
	public OnTriggerEnterEvent[] triggers;
	/// <summary>
	/// Group this piece belongs to. After a join, every member is assigned the same list instance,
	/// so the list also contains the piece itself, and a change seen by one member is seen by all.
	/// </summary>
	public List<GameObject> connected;
	/// <summary>
	/// Snap targets, indexed by each piece's ID.
	/// </summary>
	public List<GameObject> positions;
	public static bool wallHit;
	bool enableWalls;
	private Vector3 oldPosition;
	/// <summary>
	/// Static flag, cleared 0.1 s after every release by ClearOnce2.
	/// </summary>
	public static bool once2;
	GameObject needed;
	Transform selected;
	int index;
	/// <summary>
	/// Static guard: only the first SetPosition call snaps, until ClearTriggersAndCheckFinish
	/// clears it 0.1 s later.
	/// </summary>
	public static bool once;
	/// <summary>
	/// Start overwrites this with 0.06. Update uses it as a per-frame step that is not scaled by
	/// deltaTime.
	/// </summary>
	public float speed = 0.02f;
	bool moveToward;
	List<GameObject> sprites;

	/// <summary>
	/// Each piece's Start resets the shared statics again and replaces the inspector bounds with x
	/// in (-3, 3) and y in (-2, 2).
	/// </summary>
	void Start () 
	{
		once = false;
		once2 = false;
		wallHit = false;
		enableWalls = false;
		xMax = 3;
		xMin = -3;
		yMax = 2;
		yMin = -2;
		speed = 0.06f;
		once3 = false;
	}

	/// <summary>
	/// Stores this piece in the static dragingObj for the SetXMin-style methods. oldPosition is the
	/// cursor at press time, so the first drag delta is measured from the press point.
	/// </summary>
	public void OnPress () {
		dragingObj = gameObject;
		// Using the camera-to-piece depth as z puts the converted point on the piece's own plane.
		Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y,  transform.position.z - Camera.main.transform.position.z);
		oldPosition = Camera.main.ScreenToWorldPoint(mousePos);

		enableWalls = true;
		// Order 10 lifts the held group above the rest; release lowers pieces to 8 if grouped and
		// to 5 if alone.
		GetComponent<SpriteRenderer> ().sortingOrder = 10;
		foreach (GameObject go in connected) {
			go.GetComponent<SpriteRenderer> ().sortingOrder = 10;
		}
		SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.PIECE_HOLD);
	}

	/// <summary>
	/// Runs OnRelease on every other group member, so their edge triggers can also join groups.
	/// </summary>
	public void OnReleaseCheckOthers () {
		foreach (GameObject go in connected) {
			if (go != gameObject) {
				go.GetComponent<AustralijaPuzzle> ().OnRelease ();
			}
		}
	}

	/// <summary>
	/// After restoring sort orders, each trigger plays one sound: touching triggers play the
	/// achievement sound, the rest play the release sound.
	/// </summary>
	public void OnRelease () {
		if (connected.Count == 0) {
			GetComponent<SpriteRenderer> ().sortingOrder = 5;
		} else {
			foreach (GameObject go in sr) {
				if (!connected.Contains (go)) {
					go.GetComponent<SpriteRenderer> ().sortingOrder = 5;
				} else {
					go.GetComponent<SpriteRenderer> ().sortingOrder = 8;
				}
			}
		}
		enableWalls = false;
		foreach (OnTriggerEnterEvent ont in triggers) {
			if (ont != null && ont.otherObj != null) {
				SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.ACHIEVEMENT);
				Debug.Log ("SPAJA SE");
				// Joins only a piece not already in the group. Example: lone A touches lone C. A's
				// list becomes {C}, C's becomes {A}, and A copies C's list to get {C, A}. The loop
				// below then gives that same list to both A and C.
				if (!connected.Contains (ont.otherObj.transform.parent.gameObject)) {
					connected.Add (ont.otherObj.transform.parent.gameObject);
					if (!ont.otherObj.transform.parent.GetComponent<AustralijaPuzzle> ().connected.Contains (gameObject)) {
						ont.otherObj.transform.parent.GetComponent<AustralijaPuzzle> ().connected.Add (gameObject);
					}
					// Dodavanje elemenata svakog od povezanih komada u listu objekta kog spajamo
					foreach (GameObject go in ont.otherObj.transform.parent.GetComponent<AustralijaPuzzle> ().connected) {
						if (!connected.Contains (go)) {
							connected.Add (go);
						}
					}
					// Prosledjivanje svakom polju za povezivanje spisak svih polja koji su povezani
					foreach (GameObject go in connected) {
						if(ont.otherObj!=null && ont.otherObj.transform.parent.gameObject!=null && !ont.otherObj.transform.parent.GetComponent<AustralijaPuzzle> ().connected.Contains (go))
							ont.otherObj.transform.parent.GetComponent<AustralijaPuzzle> ().connected.Add (go);

						go.GetComponent <AustralijaPuzzle> ().connected = connected;
						foreach (OnTriggerEnterEvent ontt in go.GetComponent<AustralijaPuzzle>().triggers) {
							if (ontt != null && ontt.otherObj != null) {
								// An edge that has already touched is switched off, so it cannot
								// join again.
								ontt.GetComponent<BoxCollider> ().enabled = false;
								Debug.Log ("SPAJA OVA 2");
							}
						}
					}
				}
			} else {
				SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.PIECE_RELEASE);
			}
		}
		checkHint ();
		Invoke ("ClearOnce2", 0.1f);
	}

	/// <summary>
	/// Hint mode. Removes the background and tabla colliders, then leaves clickable only the piece
	/// whose ID is id, its group, and their triggers. This piece's own group then has its body
	/// colliders turned off and its triggers kept on.
	/// </summary>
	public void DeleteBackgroundCollider (int id) {
		Debug.Log ("HINT<<<");
		if (background != null) {
			Destroy (background);
		}
		if (tabla != null) {
			Destroy (tabla);
		}
		needed = null;
		foreach (GameObject go in sr) {
			if (go.GetComponent<AustralijaPuzzle> ().ID != id) {
				go.GetComponent<BoxCollider> ().enabled = false;
				foreach (OnTriggerEnterEvent ont in go.GetComponent<AustralijaPuzzle>().triggers) {
					if (ont != null) {
						ont.gameObject.GetComponent<BoxCollider> ().enabled = false;
					}
				}
			} else {
				needed = go;
				go.GetComponent<BoxCollider> ().enabled = true;
				foreach (OnTriggerEnterEvent ont in go.GetComponent<AustralijaPuzzle>().triggers) {
					if (ont != null) {
						ont.gameObject.GetComponent<BoxCollider> ().enabled = true;
					}
				}
			}
		}

		if (needed != null && needed.GetComponent<AustralijaPuzzle> ().connected.Count != 0) {
			foreach (GameObject go in needed.GetComponent<AustralijaPuzzle>().connected) {
				go.GetComponent<BoxCollider> ().enabled = true;
				foreach (OnTriggerEnterEvent ont in go.GetComponent<AustralijaPuzzle>().triggers) {
					if (ont != null) {
						ont.gameObject.GetComponent<BoxCollider> ().enabled = true;
					}
				}
			}
		}

		foreach (GameObject go in connected) {
			Debug.Log ("DISCONNECTED");
			go.GetComponent<BoxCollider> ().enabled = false;
			foreach (OnTriggerEnterEvent ont in go.GetComponent<AustralijaPuzzle>().triggers) {
				Debug.Log ("Triggers");
				if (ont != null) {
					ont.gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
			}

		}
		// For a nonzero id, this piece is disabled and hintDelay repeats the group disabling 0.1 s
		// later. For id 0, this piece and its group are re-enabled instead.
		if (id != 0) {
			GetComponent<BoxCollider> ().enabled = false;
		}
		foreach (OnTriggerEnterEvent ont in triggers) {
			if (ont != null) {
				ont.gameObject.GetComponent<BoxCollider> ().enabled = true;
			}
		}
		if (id == 0) {
			GetComponent<BoxCollider> ().enabled = true;
			foreach (GameObject go in connected) {
				go.GetComponent<BoxCollider> ().enabled = true;
			}

		} else {
			Invoke ("hintDelay", 0.1f); 
		}
	}

	/// <summary>
	/// Repeats the earlier step 0.1 s later: turns off the group's body colliders and leaves their
	/// triggers on.
	/// </summary>
	void hintDelay () {
		foreach (GameObject go in connected) {
			Debug.Log ("CONNECTED = " + go.name);
			go.GetComponent<BoxCollider> ().enabled = false;
			foreach (OnTriggerEnterEvent ont in go.GetComponent<AustralijaPuzzle>().triggers) {
				Debug.Log ("Triggers");
				if (ont != null) {
					ont.gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Each hint step from 3 to 8 is marked once, when both of its listed pieces (by index in sr)
	/// are in this group.
	/// </summary>
	void checkHint () {
		if (!HintWithAssets.instance.stepsDone [3] && connected.Contains (sr [0]) && connected.Contains (sr [2])) {
			HintWithAssets.instance.SetStepDone (3);
		}
		if (!HintWithAssets.instance.stepsDone [4] && connected.Contains (sr [0]) && connected.Contains (sr [1])) {
			HintWithAssets.instance.SetStepDone (4);
		}
		if (!HintWithAssets.instance.stepsDone [5] && connected.Contains (sr [2]) && connected.Contains (sr [3])) {
			HintWithAssets.instance.SetStepDone (5);
		}
		if (!HintWithAssets.instance.stepsDone [6] && connected.Contains (sr [6]) && connected.Contains (sr [1])) {
			HintWithAssets.instance.SetStepDone (6);
		}
		if (!HintWithAssets.instance.stepsDone [7] && connected.Contains (sr [4]) && connected.Contains (sr [3])) {
			HintWithAssets.instance.SetStepDone (7);
		}
		if (!HintWithAssets.instance.stepsDone [8] && connected.Contains (sr [5]) && connected.Contains (sr [6])) {
			HintWithAssets.instance.SetStepDone (8);
		}
	}

	public void SetPosHelp (Transform sel) {
		selected = sel;
	}

	/// <summary>
	/// Moves every piece of the touched piece's group to positions[ID], or to firstPos while a hint
	/// plays. It then clears the edge and schedules the cleanup 0.1 s later. The trigger object is
	/// destroyed even when once blocks the snap.
	/// </summary>
	public void SetPosition (OnTriggerEnterEvent ont) {
		if (!once) {
			once = true;
			Debug.Log ("ONCE<<HINT");
			index = 0;
			foreach (GameObject go in ont.otherObj.transform.parent.GetComponent<AustralijaPuzzle>().connected) {
				if (!HintWithAssets.instance.playHint) {
					index++;
					go.transform.position = positions [go.GetComponent<AustralijaPuzzle> ().ID].transform.position;
				} else {
					go.transform.position = go.GetComponent<AustralijaPuzzle> ().firstPos.transform.position;
				}
			}
			ont.otherObj = null;	
			Invoke ("ClearTriggersAndCheckFinish", 0.1f);
			// Seven is the full group size that also starts FinishDelay in
			// ClearTriggersAndCheckFinish.
			if (connected.Count == 7) {
				
				foreach (GameObject go in connected) {
					go.GetComponent<BoxCollider> ().enabled = false;
				}
			}
		}
		Destroy (ont.gameObject);
	}

	/// <summary>
	/// Turns off every group trigger that still holds a partner, then clears once. A full group of
	/// seven starts the finish sequence.
	/// </summary>
	void ClearTriggersAndCheckFinish () {
		foreach (GameObject go in connected) {
			foreach (OnTriggerEnterEvent ont in go.GetComponent<AustralijaPuzzle>().triggers) {
				if (ont != null && ont.otherObj != null) {
					ont.GetComponent<BoxCollider> ().enabled = false;
					ont.otherObj = null;
				}
			}
		}
		once = false;
		if (connected.Count == 7) {
			StartCoroutine (FinishDelay ());
		} 
	}
		
	void ClearOnce2 () {
		once2 = false;
	}

	/// <summary>
	/// The 0.02 s delay means the OnTriggerEnterEvent component is turned off on a later frame, not
	/// at once.
	/// </summary>
	public void turnOffOnTrigger () {
		Invoke ("DisableOwnTrigger", 0.02f);
	}

	void DisableOwnTrigger () {
		if (GetComponent<OnTriggerEnterEvent> () != null) {
			GetComponent<OnTriggerEnterEvent> ().enabled = false;
		}
	}

	/// <summary>
	/// FinishDelay sets moveToward. MoveTowards lands exactly on the target, so the equality test
	/// ends the move.
	/// </summary>
	void Update () {
		if (moveToward) {
			transform.position = Vector3.MoveTowards (transform.position, finalPos.transform.position, speed);
			if (transform.position == finalPos.transform.position) {
				moveToward = false;
			}	
		}
	}	

	/// <summary>
	/// Disables every piece, marks hint steps 0 to 7 and parents the group to this piece so its
	/// slide carries them all. After 0.4 s it calls FinishLevel on the Level four parents up; after
	/// a further second it clears Front on the grandparent.
	/// </summary>
	IEnumerator FinishDelay () {
		foreach (GameObject go in sr) {
			go.GetComponent<BoxCollider> ().enabled = false;
		}
		Destroy (tabla);
		pointerDrag.SetActive (false);
		HintWithAssets.instance.SetStepDone (0);
		HintWithAssets.instance.SetStepDone (1);
		HintWithAssets.instance.SetStepDone (2);
		HintWithAssets.instance.SetStepDone (3);
		HintWithAssets.instance.SetStepDone (4);
		HintWithAssets.instance.SetStepDone (5);
		HintWithAssets.instance.SetStepDone (6);
		HintWithAssets.instance.SetStepDone (7);
		if (background != null) {
			background.enabled = false;
		}
		foreach (GameObject go in connected) {
			go.GetComponent<BoxCollider> ().enabled = false;
			if (go != gameObject) {
				go.transform.SetParent (gameObject.transform);
			}
		}

		moveToward = true;
		yield return new WaitForSeconds (0.4f);
		transform.parent.parent.parent.parent.GetComponent<Level> ().FinishLevel ();
		yield return new WaitForSeconds (1f);
		transform.parent.parent.GetComponent<SetAnimationBool> ().setBoolFalse ("Front");
	}

	/// <summary>
	/// Most recently pressed piece; the bound setters below change its limits, not the caller's.
	/// </summary>
	public static GameObject dragingObj;

	public float xMin;
	public float xMax;
	public float yMin;
	public float yMax;

	/// <summary>
	/// Example: the cursor moves 0.5 right while the piece is at x 2.8. The new x of 3.3 is not
	/// below xMax 3, so nothing moves, yet oldPosition still advances and that 0.5 is dropped, not
	/// carried to the next frame.
	/// </summary>
	public void OnDragAllConnected () {
		Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y,  transform.position.z - Camera.main.transform.position.z);
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
		Vector3 diff = worldPos - oldPosition;
		// Only x and y follow the cursor; depth is kept.
		diff.z = 0f;
		oldPosition = worldPos;
		Vector3 newPos = transform.position + diff;
		if (newPos.x > xMin && newPos.x < xMax && newPos.y > yMin && newPos.y < yMax) {
			transform.position += diff;
			foreach (GameObject go in connected) {
				if (go != gameObject) {
					go.transform.position += diff;
				}
			}
		}
	}

	/// <summary>
	/// Sets the bound at the piece's current x. Because the test is strict, a later step in that
	/// direction is rejected.
	/// </summary>
	public void SetXMin () {
		dragingObj.GetComponent<AustralijaPuzzle> ().xMin = dragingObj.transform.position.x;
	}

	public void SetXMax () {
		dragingObj.GetComponent<AustralijaPuzzle> ().xMax = dragingObj.transform.position.x;
	}

	public void SetYMin () {
		dragingObj.GetComponent<AustralijaPuzzle> ().yMin = dragingObj.transform.position.y;
	}

	public void SetYMax () {
		dragingObj.GetComponent<AustralijaPuzzle> ().yMax = dragingObj.transform.position.y;
	}

	bool once3;
	/// <summary>
	/// Runs once per piece after Start. Puts this piece at firstPos and the rest of its group at
	/// their snap positions, then marks hint step 2.
	/// </summary>
	public void connectFirstOneHint () {
		if (!once3) {
			once3 = true;
			transform.position = firstPos.transform.position;
			foreach (GameObject go in connected) {
				if (go != gameObject) {
					go.transform.position = positions [go.GetComponent<AustralijaPuzzle> ().ID].transform.position;
				}
			}
			SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.ACHIEVEMENT);
			HintWithAssets.instance.SetStepDone (2);

		}
	}

	/// <summary>
	/// Switches the first persistent listener of onOtherEnter to RuntimeOnly, so it is called
	/// during play.
	/// </summary>
	public void ActivateListener (){
		GetComponent<OnTriggerEnterEvent> ().onOtherEnter.SetPersistentListenerState (0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
	}
}
