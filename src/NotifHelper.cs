/*
 * Shows this object's Image and its first child's Text as a badge only while show is false and btn
 * is interactable; Update re-checks this every frame. Start sets show to false when the saved
 * notifSpin value is 1. SetShowBool2 also stores 0 for notifSpin.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifHelper : MonoBehaviour
{
    public Button btn;
    public bool show;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so show starts true.
        if (PlayerPrefs.GetInt("notifSpin") == 1)
        {
            show = false;
            Debug.Log("SHOW");
        }
        else
        {
            show = true;
            Debug.Log("DON'T SHOW");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        if (show==false)
        {
            if (btn.interactable)
            {
                GetComponent<Image>().enabled= true;
                transform.GetChild(0).GetComponent<Text>().enabled=true;
            }
            else
            {
                GetComponent<Image>().enabled = false;
                transform.GetChild(0).GetComponent<Text>().enabled = false;
            }
        }
        else
        {
            GetComponent<Image>().enabled = false;
            transform.GetChild(0).GetComponent<Text>().enabled = false;
        }
    }

    public void SetShowBool(bool b)
    {
        show = b;
    }
    public void SetShowBool2(bool b)
    {
        PlayerPrefs.SetInt("notifSpin",0);
        show = b;
    }
   
}
