/*
 * Checks that objects are dropped in a set order. A trigger entry records whether the entering
 * object is the one expected next. On mouse release, a wrong object plays the error sound and the
 * right one advances the shared index.
 */
using UnityEngine;

public class TriggerEnterError : MonoBehaviour
{
    
    public GameObject[] correctObjects;
    bool wrongObjEntered;
    bool correctObjEntered;

    private bool checkMouseUp = true;

    /// <summary>
    /// Static, so every instance shares one position, and each Start resets it to 0.
    /// </summary>
    public static int correctObjectIndex;

	void Start ()
    {
        correctObjectIndex = 0;
	}
	
	void Update ()
    {
		if(Input.GetMouseButtonUp(0))
        {
            if (wrongObjEntered && !correctObjEntered)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
                wrongObjEntered = false;
                correctObjEntered = false;
            }else if (!wrongObjEntered && correctObjEntered)
            {
                correctObjectIndex++;
                wrongObjEntered = false;
                correctObjEntered = false;
            }
        }
	}
    void OnTriggerEnter(Collider other)
    {
        // Once every expected object has been matched, entries are ignored.
        if (correctObjectIndex >= correctObjects.Length)
            return;
        if(other.gameObject != correctObjects[correctObjectIndex])
        {
            wrongObjEntered = true;
            correctObjEntered = false;
            
        }else
        {
            wrongObjEntered = false;
            correctObjEntered = true;
            
        }
    }

    public void CheckMouseUp(bool b)
    {
        checkMouseUp = b;
    }

    void OnTriggerExit(Collider other)
    {
        wrongObjEntered = false;
        correctObjEntered = false;
    }


}
