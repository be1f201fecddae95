using UnityEngine;

/// <summary>
/// Plays sounds by the name of the object hit, so renaming scene objects changes which sound plays.
/// </summary>
public class CollisionHelper : MonoBehaviour
{
    // PUSKANJE MUZIKE KOD SUDARA //

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name.Equals("Walls"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PAD_KNJIGA_NA_POD);

        }

        else if (col.gameObject.name != "wRight" && col.gameObject.name != "wasd") // kod sudara loptice sa bilo cim
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);
            // Cuts the bounce sound after 0.2 seconds; the string must match the method name StopBounceSound.
            Invoke("StopBounceSound", 0.2f);

        }
        // Separate if, not else if, so hitting "blocker" plays the bounce sound as well as the
        // falling key sound.
        if (col.gameObject.name.Equals("blocker"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FALLING_KEY);

        }
    }
    void StopBounceSound()
    {
        SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);


    }
}
