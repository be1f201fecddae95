/*
 * One row of a rotating-line puzzle. A left or right shift moves every LineObject in the row and
 * steps selectedIndex around the ring. CheckCorrection then records whether it equals correctIndex
 * and asks FieldCheck.instance to test the whole field.
 */
using UnityEngine;

public class LineCorrect : MonoBehaviour {

    public static int numOfVerticalFields;
    public GameObject[] objects;
    private int selectedIndex;
    public int correctIndex;
    public bool correct;
    public int startPlace;
	// Use this for initialization
	void Start () {
        // correct is set only in CheckCorrection, so it stays false until the first shift even if
        // startPlace equals correctIndex.
        selectedIndex = startPlace;
        numOfVerticalFields = 4;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ObjectsToLeft()
    {
        // Wraps to 0 past the end: with 4 objects, index 3 shifted left becomes 0; ObjectsToRight
        // wraps 0 back to 3.
        selectedIndex++;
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

    public void ObjectsToRight()
    {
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

    private void CheckCorrection()
    {
        if (correctIndex == selectedIndex)
        {
            correct = true;
            Debug.Log(">>>>>>>>>>>>>CORRECT");
        }
        else
        {
            correct = false;
            Debug.Log(">>>>>>>>>>>>>NOT CORRECT");
        }
        // Relies on FieldCheck.instance, which FieldCheck sets in its Start.
        FieldCheck.instance.CheckFields();
    }
}
