/*
 * On each hit it stops one loop sound, plays the hit sound, raises OnMuvaHit and reselects the
 * tool. Once every object in muve is inactive, it also stops the remaining sounds, hides the tool
 * and finishes the level.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MuvaChecker : MonoBehaviour
{
	public UnityEvent OnMuvaHit;
	public GameObject[] muve;
	public Level lvl;
	public GameObject muhotepAsset;
	public GameObject muhotepMove;

	bool finish;
	public void Check()
    {
		Debug.Log("MUVA HIT SOUND");
		SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.MUVE].StopSound();
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLYSWATTER);

		OnMuvaHit.Invoke();
		muhotepAsset.GetComponent<AssetBarItem>().Select();

		if (AssetBar.selected == null)
		{
			muhotepAsset.GetComponent<AssetBarItem>().Select();
		}



		// finish ends true only when the loop meets no active object; the first active one sets it
		// false and stops the loop, and an empty array leaves the previous value.
		foreach (GameObject m in muve)
        {
            if (!m.activeSelf)
            {
				finish = true;
			}
            else
            {
				finish = false;
				break;
            }
        }
        if(finish == true)
        {
			SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.MUVE_WON].StopSound();
			SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.MUVE_LOOP].StopSound();
			Destroy(muhotepMove);
			muhotepAsset.GetComponent<AssetBarItem>().backgroundColor.GetComponent<Image>().color = new Color32(251, 255, 0, 0);
			AssetBar.selected = null;
			muhotepAsset.SetActive(false);
			muhotepAsset.transform.parent.gameObject.SetActive(false);
			muhotepMove.SetActive(false);
			lvl.FinishLevel();

		}

		

	}

	public void FixColliders()
    {
        foreach(GameObject o in muve)
        {
			o.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.2f);
        }
    }

}
