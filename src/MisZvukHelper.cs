/*
 * Plays the rat squeak only when it is not already playing. Each frame, it keeps this object's
 * collider off while AssetBar.selected is set.
 */
using UnityEngine;

public class MisZvukHelper : MonoBehaviour {

	public void CheckIfSelected()
	{
		if(!SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.RAT_SQUEAK].Clip.isPlaying)
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.RAT_SQUEAK);
		}
	}

    private void Update()
    {
        if(AssetBar.selected!= null)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GetComponent<BoxCollider>().enabled = true;
        }
    }
}
