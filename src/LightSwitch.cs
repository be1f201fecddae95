/*
 * Toggles a lights-off state. Switch alternates between two methods. LightOff tints every listed
 * renderer with lightOffColor, shows objectToShow and hides objectToHide. LightOn restores white,
 * reverses both lists and enables the keypad collider. Start clears isLightOff, so the first
 * Switch turns the lights off.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour
{
    public bool isLightOff;
    public SpriteRenderer[] objectsColor;
    public GameObject[] objectToShow;
    public GameObject[] objectToHide;
    public BoxCollider keypad;
    public SpriteRenderer keypadSR;
    public Color32 lightOffColor;
    // Start is called before the first frame update
    void Start()
    {
        
        isLightOff = false;
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Switch()
    {
        if(isLightOff == true)
        {
            LightOn();
        }
        else if(isLightOff == false)
        {
            LightOff();
        }
    }

    private void LightOff()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LIGHTS_OFF);
        foreach (SpriteRenderer objectColor in objectsColor)
        {
            objectColor.GetComponent<SpriteRenderer>();
            objectColor.color = lightOffColor;
        }

        // A null array is skipped, so either list can be left unassigned.
        if (objectToShow != null)
        {
            foreach (GameObject obj in objectToShow)
            {
                obj.SetActive(true);
            }
        }

        if (objectToHide != null)
        {
            foreach (GameObject obj in objectToHide)
            {
                obj.SetActive(false);
            }
        }


        isLightOff = true;
    }

    private void LightOn()
    {
        
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LIGHTS_ON);
        // Only LightOn touches the keypad; LightOff leaves its collider as it was.
        keypad.enabled = true;
        foreach (SpriteRenderer objectColor in objectsColor)
        {
            objectColor.GetComponent<SpriteRenderer>();
            objectColor.color = Color.white;
        }

        if (objectToShow != null)
        {
            foreach (GameObject obj in objectToShow)
            {
                obj.SetActive(false);
            }
        }

        if (objectToHide != null)
        {
            foreach (GameObject obj in objectToHide)
            {
                obj.SetActive(true);
            }
        }


        isLightOff = false;
    }

}
