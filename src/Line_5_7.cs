/*
 * Runs one spinning column. A spin shifts all its LineObjects and tracks which index is selected,
 * then sets correct when that index equals correctIndex and has FieldController recheck every
 * column. Spins are ignored once FieldController.done is set.
 */
using UnityEngine;

public class Line_5_7 : MonoBehaviour
{
    public static int numOfVerticalFields;

	public GameObject[] objects;
	public int correctIndex;
	public bool correct;

	private int selectedIndex;

	// Use this for initialization
	void Start () {
		// The object at index 2 counts as selected at the start.
		selectedIndex = 2;
		numOfVerticalFields = 4;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ObjectsToLeft() {
		if (!FieldController.done)
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
			selectedIndex++;
			// Wraps past the last index, e.g. with 4 objects, 3 becomes 0. ObjectsToRight wraps
			// the other way, from -1 to 3.
			if (selectedIndex >= objects.Length)
			{
				selectedIndex = 0;
			}

			for (int i = 0; i < objects.Length; i++)
			{
				objects[i].GetComponent<LineObject>().ToLeft();
			}
			CheckCorrection();
		}
	}

	public void ObjectsToRight()
	{
		if (!FieldController.done)
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
			selectedIndex--;
			if (selectedIndex < 0)
			{
				selectedIndex = objects.Length - 1;
			}

			for (int i = 0; i < objects.Length; i++)
			{
				objects[i].GetComponent<LineObject>().ToRight();
			}
			CheckCorrection();
		}
	}

	void CheckCorrection() {
		if (correctIndex == selectedIndex) {
			correct = true;
		} else {
			correct = false;
		}
		FieldController.instance.CheckFields();
	}
}
