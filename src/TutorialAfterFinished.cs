/*
 * When a tutorial level (ids 0 to 3) loads after it has already been played, marks its hint steps
 * done and turns on the components and children the tutorial would otherwise unlock, so the level
 * starts past those steps. For id 3 not yet played, it grants one hint if none are left. Other ids
 * only log.
 */
using UnityEngine;

public class TutorialAfterFinished : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Children are reached by fixed index, so these cases depend on the order of children
        // under the level object.
        switch (GetComponent<Level>().id)
        {
            case 0: // Tutorial for level1
                {
                    // A points entry of -1 means the level has not been played yet. Points are kept by
                    // play-order index, so the id is converted first.
                    if (PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(GetComponent<Level>().id)] != -1)
                    {
                        GetComponent<HintWithAssets>().SetStepDone(0);
                        transform.GetChild(0).GetComponent<BackgroundController>().enabled = true;
                    }
                    break;
                }
            case 1: // Tutorial for level2
                {
                    if (PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(GetComponent<Level>().id)] != -1)
                    {
                        GetComponent<HintWithAssets>().SetStepDone(0);
                    }
                    break;
                }
            case 2: // Tutorial for level3
                {
                    if (PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(GetComponent<Level>().id)] != -1)
                    {
                        GetComponent<HintWithAssets>().SetStepDone(0);
                        GetComponent<HintWithAssets>().SetStepDone(1);
                        GetComponent<HintWithAssets>().SetStepDone(2);
                        // Besides its three steps, level 3 turns on shaking and a child's collider
                        // and turns off the ZoomTutorial on child 13.
                        GetComponent<AccelerometerShake>().enabled = true;
                        transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
                        transform.GetChild(13).GetComponent<ZoomTutorial>().enabled = false;
                    }
                    break;
                }
            case 3: // Tutorial for level4
                {
                    if (PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(GetComponent<Level>().id)] != -1)
                    {
                        GetComponent<HintWithAssets>().SetStepDone(0);
                        GetComponent<Level>().DeactivateListenerOnFinish(0);
                        transform.GetChild(1).GetComponent<BackgroundController>().enabled = true;
                        Debug.Log("BIBLIOTEKA");
                    } else
                    {
                        // An unplayed level 4 with a stored hint count of zero or less receives
                        // one hint through PlayerPrefsController.
                        if(PlayerPrefs.GetInt("hintsLeft") <= 0)
                        {
                            Debug.Log("0 hints");
                            PlayerPrefsController.instance.AddHints(1);
                        }
                    }
                    break;
                }
            // Other ids are not tutorials and only log.
            default:
                {
                    Debug.Log("Not tutorial playing again");
                    break;
                }
        }
    }
}
