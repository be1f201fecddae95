/*
 * Swaps two groups of sprites by fading alpha by 0.01 per frame. Finish waits 0.55 s, turns off
 * collidersToTurnOff, and sets the flag that Update reads. When any fade-out sprite reaches alpha
 * 0, the flag clears and collidersToTurnOn are enabled. From full alpha, this takes 100 frames.
 */
using UnityEngine;

public class Sir : MonoBehaviour
{

    public SpriteRenderer[] objectsToFadeOut;
    public SpriteRenderer[] objectsToFadeIn;
    public BoxCollider[] collidersToTurnOff;
    public BoxCollider[] collidersToTurnOn;
    bool finish = false;
    bool moveAparat = false;

    // Update is called once per frame
    void Update()
    {
        if (finish == true)
        {
            foreach (SpriteRenderer sr in objectsToFadeIn)
            {
                // Fade-in sprites are activated on every frame of the fade, so they can start
                // inactive.
                sr.gameObject.SetActive(true);
                Color newColor = sr.color;
                newColor.a += 0.01f;
                sr.color = newColor;
            }
            foreach (SpriteRenderer sr in objectsToFadeOut)
            {
                Color newColor = sr.color;

                newColor.a -= 0.01f;
                sr.color = newColor;
                // With an empty objectsToFadeOut, nothing clears finish and collidersToTurnOn stay
                // off.
                if (newColor.a <= 0)
                {
                    finish = false;
                    foreach (BoxCollider bc in collidersToTurnOn)
                    {
                        bc.enabled = true;
                    }
                }

            }
        }
    }
    public void Finish()
    {
        Invoke("DisableCollidersAndFinish", 0.55f);
    }

    void DisableCollidersAndFinish()
    {
        foreach (BoxCollider bc in collidersToTurnOff)
        {
            bc.enabled = false;
        }
        finish = true;
    }

}
