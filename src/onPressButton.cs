using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/**
 * Klasa koja se zove na svakom od dugmica koje treba da aktivira side iconice
 * One se zovu ovako da bi iconica ostala da se dobro prikazuje u zaokruzenom delu
 */
public class onPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler
{
    public GameObject checkmark;

    //Svi objekti koji treba da se aktiviraju tj koji predstavljaju iconice
	public GameObject[] objForActivation;

    //Da li je to dugme za aktivni jezik, aktivno dugme ne radi nista ako se na njega pritisne
	bool interactable;
	public UnityEvent InternetOn;
	public UnityEvent InternetOff;
    
    //Da li je taster zakljucan
    bool locked;

    //Ako je taster pritisnut
    bool pressed;

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        // ButtonNO_SOUND plays nothing; on the language screen a non-interactable button is also
        // silent.
        if (!gameObject.name.Equals("ButtonNO_SOUND"))
        {
            if (locked)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
            }
            else
            {
                if (!transform.parent.parent.parent.gameObject.name.Equals("LanguageScreen"))
                {
                    Debug.Log("Locked");
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOCKED_ITEM);
                }
            }
        }
    }

    public void SetButtonEventOff(int index)
    {
        GetComponent<Button>().onClick.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    private void OnEnable()
    {
        // On the language screen, the button of the saved language shows its icons and overlay and
        // cannot be pressed.
        if (transform.parent.parent.parent.name.Equals("LanguageScreen"))
        {
            Debug.Log(transform.parent.parent.parent.name);
            Debug.Log(transform.parent.GetChild(3).gameObject.name);
            string language = PlayerPrefs.GetString("language");
            bool name = this.transform.parent.name.Equals(language);
            if (objForActivation.Length>0)
                foreach (var item in objForActivation)
                {
                    item.SetActive(name);
                }
            // Child 3 is only toggled when it is named overlay.
            if (transform.parent.GetChild(3).gameObject.name == "overlay")
            {
                transform.parent.GetChild(3).gameObject.SetActive(!name);
            }
            gameObject.GetComponent<Button>().interactable = !name;
            interactable = name;
        }
        else
        {
            if (objForActivation.Length>0)
                foreach (var item in objForActivation)
                {
                    item.SetActive(false);
                }
        }

        //Provera da li je aktivno dugme More Rewards i ako jeste poziva se funkcija
        if (gameObject.name == "ButtonMoreRewards")
        {
            // Cancels the previous poll so re-enabling does not start a second loop.
            CancelInvoke();

            CheckMoreRewards();
        }
    }
    void CheckMoreRewards()
    {
        //Ukoliko je aktivan objekat (ostavljeno zbog provere neaktivnih dugmica u pozadini) 
        //I ukoliko je aktivno dugme More Rewards
        if (gameObject.activeInHierarchy && gameObject.name == "ButtonMoreRewards")
        {
            //Ukoliko nema konekcije 
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("No internet access");
                GetComponent<Button>().interactable = false;
                Invoke("CheckMoreRewards", 1f);
                return;
            }
            //Ukoliko ima konekcije proverava se da li je da su video reklame spremne za prikaz
            if (VideoController.videoController.AreVideoAdsReady())
            {
                //Ako jesu dugme More rewards radi
                GetComponent<Button>().interactable = true;
                Invoke("CheckMoreRewards", 1f);

            }
            else
            {
                //Ukoliko nisu More rewards dugme se deaktivira
                GetComponent<Button>().interactable = false;
                Invoke("CheckMoreRewards", 1f);
            }
        }
                
    }

    public void OnPointerDown(PointerEventData eventData)
    {

		locked = gameObject.GetComponent<Button>().interactable?true:false;
		
		// Icons appear on press only for pressable buttons that are not the current language.
		if (!interactable && gameObject.GetComponent<Button>().interactable)
        {
            pressed = true;
            if (objForActivation.Length>0)
                foreach (var item in objForActivation)
                {
                    item.SetActive(true);
                }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
		if (!interactable)
        {
            pressed = false;
            if (objForActivation.Length>0)
                foreach (var item in objForActivation)
                {
                    item.SetActive(false);
                }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // While held, icons follow the pointer entering and leaving the button.
        if (!interactable && pressed)
        {
            if (objForActivation.Length>0)
                foreach (var item in objForActivation)
                {
                    item.SetActive(true);
                }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!interactable && pressed)
        {
            if (objForActivation.Length>0)
                foreach (var item in objForActivation)
                {
                    item.SetActive(false);
                }
        }
    }

    public void TurnAssetBarOn()
    {
        LevelCanvas.instance.gameObject.SetActive(true);
    }
    public void TurnAssetBarOff()
    {
        LevelCanvas.instance.gameObject.SetActive(false);
    }
    public void AssetBarOn()
    {
        LevelCanvas.instance.TurnOn();
    }
    public void AssetBarOff()
    {
        LevelCanvas.instance.TurnOff();
    }

    public void AssetAnimOn()
    {
        LevelCanvas.instance.TurnAnimOn();
    }
    public void AssetAnimOff()
    {
        LevelCanvas.instance.TurnAnimOff();
    }
    /// <summary>
    /// Plays the checkmark feedback only; no coins are deducted here.
    /// </summary>
    public void CheckBuy(int cost)
    {
        if (PlayerPrefsX.GetLong("coins") >= cost)
        {
            Debug.Log("Buy");
            if (checkmark != null)
            {
                checkmark.GetComponent<Animator>().Play("check", -1, 0);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SHOP_BUY);
            }
            
        }
    }

    public void CheckInternet()
    {
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
            InternetOff.Invoke();
		}
		else
		{
            InternetOn.Invoke();
        }
	}
    public void Izlaz()
    {
        Application.Quit();
    }

    public void SetDisableFalse()
    {
        TutorialLvl4Helper.disabled = false;
        // Re-enables escape handling and the lvl 4 tutorial in one step.
        BackButton.listenEscape = true;
    }

    public void pressThisButton()
    {

        GetComponent<Button>().onClick.Invoke();
    }
}
