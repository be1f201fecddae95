/*
 * Writes a debug log line and plays the main button click sound.
 */
using UnityEngine;

public class MainButtonHelper49lvl : MonoBehaviour
{
    public void playSound()
    {
        Debug.Log("TESTTESTTEST");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
    }
}
