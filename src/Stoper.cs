/*
 * Animates the pointer that sits against the wheel and decides the prize. While the wheel reports
 * spinning, Update holds the pointer at -25 degrees, or at -20 right after a trigger hit. When the
 * wheel raises returnStoper, the pointer swings to 25 and the flag is cleared. Each trigger
 * contact plays the spin sound, records the touched object as Prize and schedules a reset. When
 * the wheel stops, CheckPrize waits 0.2 s, then awards coins, hints or skips by Prize's name,
 * shows the matching win-dialog children and raises onFinished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Stoper: MonoBehaviour
{

    public GameObject winDialog;
    public Text txt;
    public Text txt2;
    public Text txt3;
    private RectTransform rect;

    public SpinTheWheel stw;
    public GameObject Prize;
    bool hit;
    bool notSpin;
    public UnityEvent onFinished;

    void Start()
    {
        rect = this.GetComponent<RectTransform>();
    }
    void Update()
    {

        if (stw.spinning == true)
        {
            // A new ReturnTwo is queued on every frame that hit stays true, so several may be
            // pending; each one only clears hit.
            if (hit)
            {
                // The identity quaternion's x and y components are both 0, so only the z angle is
                // set.
                rect.transform.localRotation = Quaternion.Euler(Quaternion.identity.x, Quaternion.identity.y, -20);
                Invoke("ReturnTwo", 0.05f);
            }
            else
            {
                rect.transform.localRotation = Quaternion.Euler(Quaternion.identity.x, Quaternion.identity.y, -25);
            }
        }
        if (stw.returnStoper == true)
        {
            rect.transform.localRotation = Quaternion.Euler(Quaternion.identity.x, Quaternion.identity.y, 25);
            // Cleared here so the swing happens once per stop; SpinTheWheel sets the flag again
            // after its next delay.
            stw.returnStoper = false;
        }
    }

    void ReturnTwo()
    {
        hit = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (stw.spinning == true)
        {
            hit = true;
        }

        // Plays on every contact, spinning or not. Because this goes through PlaySound, all other
        // non-Unstoppable effects are stopped first.
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
        // The 8-degree tilt applies only when the object differs from the previous one. Prize is
        // replaced on every contact, so the last object entered before the wheel stops decides the
        // award.
        if (Prize != col.gameObject)
        {
            rect.transform.localRotation = Quaternion.Euler(Quaternion.identity.x, Quaternion.identity.y, 8);
        }

        Prize = col.gameObject;
        Invoke("Return", 0.08f);



    }
    void Return()
    {

        // Resets to 25 only once the wheel has stopped; while it spins, Update controls the angle.
        if (stw.spinning == false)
        {
            rect.transform.localRotation = Quaternion.Euler(Quaternion.identity.x, Quaternion.identity.y, 25);
        }
    }

    public void CheckPrize()
    {
        Invoke("WinDelay", 0.2f);
    }

    void WinDelay()
    {
        // Every child is hidden first, so only the ones chosen below stay visible. The child
        // indexes must match the dialog's layout.
        for (int i = 0; i < winDialog.transform.childCount; i++)
        {
            winDialog.transform.GetChild(i).gameObject.SetActive(false);
        }

        // GetInt returns 0 for a missing key, so a first hint prize stores 1.
        int hints = PlayerPrefs.GetInt("hintsLeft");
        int skips = PlayerPrefs.GetInt("skipsLeft");

        // Prize must be set before this runs, or reading its name throws. Matching is on the exact
        // GameObject name.
        switch (Prize.name)
        {
            // Coin prizes go through PlayerPrefsController.CoinsPlus. The 40, 50 and 60 cases show
            // children 7 and 9 with the amount in txt3; the 500 case shows children 0 and 4 with
            // txt.
            case ("40Coins"):
                Debug.Log("<color=red> You won 40 coins! </color>");

                PlayerPrefsController.instance.CoinsPlus(40);
                winDialog.transform.GetChild(7).gameObject.SetActive(true);
                winDialog.transform.GetChild(9).gameObject.SetActive(true);
                txt3.text = "40";

                break;

            case ("50Coins"):
                Debug.Log("<color=orange> You won 50 coins! </color>");

                PlayerPrefsController.instance.CoinsPlus(50);
                winDialog.transform.GetChild(7).gameObject.SetActive(true);
                winDialog.transform.GetChild(9).gameObject.SetActive(true);
                txt3.text = "50";

                break;

            case ("60Coins"):
                Debug.Log("<color=yellow> You won 60 coins! </color>");

                PlayerPrefsController.instance.CoinsPlus(60);
                winDialog.transform.GetChild(7).gameObject.SetActive(true);
                winDialog.transform.GetChild(9).gameObject.SetActive(true);
                txt3.text = "60";

                break;

            case ("500Coins"):
                Debug.Log("<color=purple> You won 500 coins! </color>");

                PlayerPrefsController.instance.CoinsPlus(500);
                winDialog.transform.GetChild(0).gameObject.SetActive(true);
                winDialog.transform.GetChild(4).gameObject.SetActive(true);
                txt.text = "500";

                break;
            case ("1000Coins"):
                Debug.Log("<color=green> You won 50 coins! </color>");

                PlayerPrefsController.instance.CoinsPlus(50);
                winDialog.transform.GetChild(7).gameObject.SetActive(true);
                winDialog.transform.GetChild(9).gameObject.SetActive(true);
                txt3.text = "50";

                break;
            case ("1xHint"):
                Debug.Log("<color=pink> You won 1 hint! </color>");

                // Hints and skips are written straight to PlayerPrefs from the counts read above.
                // Both show children 5 and 6, plus child 1 for hints or child 2 for skips, with
                // the count in txt2.
                PlayerPrefs.SetInt("hintsLeft", hints + 1);
                winDialog.transform.GetChild(1).gameObject.SetActive(true);
                winDialog.transform.GetChild(5).gameObject.SetActive(true);
                winDialog.transform.GetChild(6).gameObject.SetActive(true);
                txt2.text = "1";

                break;
            case ("x3Hint"):
                Debug.Log("<color=yellow> You won 2 hints! </color>");

                PlayerPrefs.SetInt("hintsLeft", hints + 2);
                winDialog.transform.GetChild(1).gameObject.SetActive(true);
                winDialog.transform.GetChild(5).gameObject.SetActive(true);
                winDialog.transform.GetChild(6).gameObject.SetActive(true);
                txt2.text = "2";
                break;
                
            case ("1xSkip"):
                Debug.Log("<color=cyan> You won 1 skip! </color>");

                PlayerPrefs.SetInt("skipsLeft", skips + 1);
                winDialog.transform.GetChild(2).gameObject.SetActive(true);
                winDialog.transform.GetChild(5).gameObject.SetActive(true);
                winDialog.transform.GetChild(6).gameObject.SetActive(true);
                txt2.text = "1";
                break;
            // An unknown name awards nothing and leaves all dialog children hidden, yet onFinished
            // still fires below.
            default:
               Debug.Log ("Error");
                break;
               
                

        }
        onFinished.Invoke();
    }


}
