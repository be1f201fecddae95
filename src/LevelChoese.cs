/*
 * Drives a level-selection screen built from UI objects tagged LevelButton. On each enable it
 * collects those buttons once and sorts them into hierarchy order. It then refreshes the look of
 * each unlocked button from PlayerPrefsController.instance.pointsArray and highlights the index
 * that RasporedNivoa.instance.UzmiIndexPoID returns for LevelController.currentLevelID.
 * SelectLevel keeps that index in selectedID, and PlaySelected passes it to the camera's
 * LevelController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelChoese : MonoBehaviour {

	public GameObject startScreen;
	public GameObject levelsScreen;

	/// <summary>
	/// Filled on the first enable and kept after that; index i is the i-th tagged button in
	/// hierarchy order, which SetLevelsScore pairs with pointsArray[i].
	/// </summary>
	GameObject[] scores;

	LevelController lvlController;

	/// <summary>
	/// Holds 0 on the first enable, because Unity runs OnEnable before Start, so the first
	/// SelectLevel call clears the highlight on button 0.
	/// </summary>
	int selectedID;

	// Use this for initialization
	void Start () {
		lvlController = Camera.main.GetComponent<LevelController>();
		int randomNivo = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
		selectedID = randomNivo;
	}


	private void OnEnable()
	{
		if (scores == null) {
			scores = GameObject.FindGameObjectsWithTag ("LevelButton");
			// The sort makes each array index follow the layout rather than the order in which the
			// search returned the objects.
			System.Array.Sort (scores, CompareHierarchyOrder);
		}

		SetLevelsScore ();
		StartCoroutine (LevelController.ObrisiResurse());
	}

	/// <summary>
	/// Compares the root-to-object sibling-index paths element by element; when one path is a
	/// prefix of the other, the shorter one (the ancestor) comes first. For example, [0,2] against
	/// [0,1,5] differs at the second element, and since 2 &gt; 1 the second object sorts first.
	/// </summary>
	private static int CompareHierarchyOrder(GameObject a, GameObject b)
	{
		List<int> pathA = HierarchyPath (a.transform);
		List<int> pathB = HierarchyPath (b.transform);
		for (int i = 0; i < pathA.Count && i < pathB.Count; i++) {
			if (pathA [i] != pathB [i])
				return pathA [i].CompareTo (pathB [i]);
		}
		return pathA.Count.CompareTo (pathB.Count);
	}

	private static List<int> HierarchyPath(Transform t)
	{
		List<int> path = new List<int> ();
		// Inserting at the front while walking up to the root makes the list read from the root
		// down to t.
		for (; t != null; t = t.parent)
			path.Insert (0, t.GetSiblingIndex ());
		return path;
	}

	//Ovo treba da se zove svaki put kad se pokaze dijalog za levele
	public void SetLevelsScore()
	{
		Debug.Log("RASPORED NIVOA SetLevelsScore currentLevelID=" + LevelController.currentLevelID);
		int randomNivo = RasporedNivoa.instance.UzmiIndexPoID( LevelController.currentLevelID );
		SelectLevel(randomNivo);
		Debug.Log("RASPORED NIVOA SetLevelsScore progress=" + PlayerPrefs.GetInt("progress"));
		// Only buttons 0 through progress are updated, so progress 2 touches three buttons. scores
		// and pointsArray need at least progress + 1 entries.
		for (int i = 0; i < PlayerPrefs.GetInt("progress") + 1; i++) {
			scores [i].transform.parent.GetChild(1).gameObject.SetActive (false);
			// A value of -2 shows children 3 and 5 with dark text and no outline. Any other value
			// hides child 3 and shows child 5 light and outlined. Every case hides child 4 and
			// enables child 6's Button; only values of 0 and above show child 2.
			if (PlayerPrefsController.instance.pointsArray [i] == -2) {
				Debug.Log("RASPORED NIVOA SetLevelsScore dugeme=["+i+"]=-2");
				scores [i].transform.GetChild(3).gameObject.SetActive (true);
				scores [i].transform.GetChild (5).gameObject.SetActive (true);
				scores [i].transform.GetChild (5).GetComponent<Text> ().color = new Color32 (38, 36, 37, 255);
				scores [i].transform.GetChild (5).GetComponent<Outline> ().enabled = false;
				scores [i].transform.GetChild (4).gameObject.SetActive (false);
				scores [i].transform.GetChild (6).GetComponent<Button> ().interactable = true;
				scores [i].transform.GetChild (2).gameObject.SetActive (false);
				scores [i].transform.parent.GetChild (1).gameObject.SetActive (false);

			} else if (PlayerPrefsController.instance.pointsArray [i] == -1) {
				Debug.Log("RASPORED NIVOA SetLevelsScore dugeme=["+i+"]=-1");
				Debug.Log ("<color=red> Test </color>");
				scores [i].transform.GetChild (3).gameObject.SetActive (false);
				scores [i].transform.GetChild (5).GetComponent<Text> ().color = new Color32 (254, 248, 194, 255);
				scores [i].transform.GetChild (5).GetComponent<Outline> ().enabled = true;
				scores [i].transform.GetChild (4).gameObject.SetActive (false);
				scores [i].transform.GetChild (5).gameObject.SetActive (true);
				scores [i].transform.GetChild (6).GetComponent<Button> ().interactable = true;
				scores [i].transform.GetChild (2).gameObject.SetActive (false);

			} else if (PlayerPrefsController.instance.pointsArray [i] >= 0) {
				Debug.Log("RASPORED NIVOA SetLevelsScore dugeme=["+i+"]>= 0");
				scores [i].transform.GetChild (3).gameObject.SetActive (false);
				scores [i].transform.GetChild (5).GetComponent<Text> ().color = new Color32 (254, 248, 194, 255);
				scores [i].transform.GetChild (5).GetComponent<Outline> ().enabled = true;
				scores [i].transform.GetChild (4).gameObject.SetActive (false);
				scores [i].transform.GetChild (5).gameObject.SetActive (true);
				scores [i].transform.GetChild (6).GetComponent<Button> ().interactable = true;
				scores [i].transform.parent.GetChild (1).gameObject.SetActive (false);
				scores [i].transform.GetChild (2).gameObject.SetActive (true);
			
			} else {
				Debug.Log("RASPORED NIVOA SetLevelsScore dugeme=["+i+"] prosolo u else");
				Debug.Log("<color=blue> Else </color>");
				scores [i].transform.GetChild (3).gameObject.SetActive (false);
				scores [i].transform.GetChild (5).GetComponent<Text> ().color = new Color32 (254, 248, 194, 255);
				scores [i].transform.GetChild (5).GetComponent<Outline> ().enabled = true;
				scores [i].transform.GetChild (4).gameObject.SetActive (false);
				scores [i].transform.GetChild (5).gameObject.SetActive (true);
				scores [i].transform.GetChild (6).GetComponent<Button> ().interactable = true;
				scores [i].transform.GetChild (2).gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Clears children 7 to 10 on the old selection, then shows 9 and 10 for a value of 0 or above
	/// and 7 and 8 for any other value.
	/// </summary>
	public void SelectLevel(int id){
		SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);

		scores [selectedID].transform.GetChild (7).gameObject.SetActive (false);
		scores [selectedID].transform.GetChild (8).gameObject.SetActive (false);
		scores [selectedID].transform.GetChild (9).gameObject.SetActive (false);
		scores [selectedID].transform.GetChild (10).gameObject.SetActive (false);

		selectedID = id;

		if (PlayerPrefsController.instance.pointsArray [id] == -2) {
			scores [id].transform.GetChild (7).gameObject.SetActive (true);
			scores [id].transform.GetChild (8).gameObject.SetActive (true);
		} else if (PlayerPrefsController.instance.pointsArray [id] >= 0) {
			scores [id].transform.GetChild (9).gameObject.SetActive (true);
			scores [id].transform.GetChild (10).gameObject.SetActive (true);
		} else {
			scores [id].transform.GetChild (7).gameObject.SetActive (true);
			scores [id].transform.GetChild (8).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// lvlController is assigned only in Start, so this method needs Start to have run first.
	/// </summary>
	public void PlaySelected(){
		LevelController.transformGivenID = true;

		lvlController.ToLevel (selectedID);
		levelsScreen.SetActive (true);
		startScreen.SetActive (false);

		lvlController.StartTimer (true);
	}
}
