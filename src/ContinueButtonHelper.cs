/*
 * Plays the main button click sound when the PlayerPrefsX bool "sound" is on; a missing key counts
 * as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButtonHelper : MonoBehaviour
{
    public AudioSource audioSx;

    public void CheckIfPlaySound()
    {
        if(PlayerPrefsX.GetBool("sound", true))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
            Debug.Log("CONTINUE BUTTON SOUND");
        }
    }
}
