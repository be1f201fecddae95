/*
 * Toggles a light state that tints objectsColor, swaps which of two object lists is active, and
 * controls sifra. Roll and Laptop set flags that are never cleared. sifra shows only while both
 * flags are set and the light is off, either at once from LightOff or after a delay from Check or
 * CheckPlatno. While the light is on, Update hides sifra every frame.
 */
using UnityEngine;

public class Prekidac : MonoBehaviour
{

    public bool isLightOff;
    public SpriteRenderer[] objectsColor;
    public GameObject[] objectToShow;
    public GameObject[] objectToHide;

    public BoxCollider keypad;

    public GameObject sifra;

    public SpriteRenderer keypadSR;

    public Color32 lightOffColor;

    bool RollUp;

    bool laptop;

    // Start is called before the first frame update
    void Start()
    {
        laptop = false;
        RollUp = false;
        isLightOff = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isLightOff == false && sifra != null)
        {
           sifra.SetActive(false);
        }
    }

    public void Switch()
    {
        if (isLightOff == true)
        {
            LightOn();
        }
        else if (isLightOff == false)
        {
            LightOff();
        }

    }
    void LightOff()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LIGHTS_OFF);
        // sifra appears here only if both flags were set before the light went off.
        if (RollUp == true && laptop == true)
		{
            if(sifra != null)
			    sifra.SetActive(true);
		}

        foreach (var item in objectsColor)
        {
            // Null entries are skipped here, as they are in LightOn.
            if (item != null && item.GetComponent<SpriteRenderer>() != null)
            {
                var color = item.GetComponent<SpriteRenderer>();
                color.color = lightOffColor;

            }         
        }

        // Show

        if (objectToShow != null)
        {
            foreach (var item in objectToShow)
            {
                // Only the arrays are null-checked, so every entry of objectToShow and
                // objectToHide must be set.
                item.SetActive(true);
            }
        }

        // Hide

        if (objectToHide != null)
        {
            foreach (var item in objectToHide)
            {
                item.SetActive(false);
            }
        }
        isLightOff = true;
    }
    void LightOn()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LIGHTS_ON);
		if (RollUp == true && laptop == true)
		{
            if(sifra != null)
			    sifra.SetActive(false);
		}
        // Turning the light on re-enables the keypad collider; turning it off leaves it unchanged.
        if (keypad != null)
        {
            keypad.enabled = true;
        }

        foreach (var item in objectsColor)
        {
            if (item == null)
                continue;
            var color = item.GetComponent<SpriteRenderer>();
            color.color = Color.white;
        }

        // Show

        if (objectToShow != null)
        {
            foreach (var item in objectToShow)
            {
                item.SetActive(false);
            }
        }

        // Hide

        if (objectToHide != null)
        {
            foreach (var item in objectToHide)
            {
                item.SetActive(true);
            }
        }

        isLightOff = false;
    }

    public void Roll()
    {
        RollUp = true;
	}

    /// <summary>
    /// Removes the switch's own BoxCollider, so it can no longer be clicked.
    /// </summary>
    public void Delete()
    {
        Destroy(GetComponent<BoxCollider>());
        Debug.Log("qweqwe");
    }

    public void Laptop()
    {
        laptop = true;
	}

    public void Check()
    {
        if (RollUp == true && laptop == true && isLightOff == true)
        {
            Invoke("Show", 1);
        }	
	}
    /// <summary>
    /// Invoked by name. isLightOff is checked again because the light may have come back on during
    /// the delay.
    /// </summary>
    void Show()
    {
        if (sifra != null && isLightOff == true)
        {
            sifra.SetActive(true);
        }
	}

    /// <summary>
    /// Same as Check, with a 0.4 s delay instead of 1 s.
    /// </summary>
    public void CheckPlatno()
    {
        if (RollUp == true && laptop == true && isLightOff == true)
        {
            Invoke("Show", 0.4f);
        }
    }
}
