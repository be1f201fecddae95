/*
 * Handles two buttons whose presses are kept in static flags shared by all instances. Each press
 * moves and squashes the first child, sets its flag and plays a keypad sound. Once both flags are
 * set, in either order, the level finishes through the parent's Level. Start clears the flags and,
 * when alignUP is set, places the button near the top of the screen and limits both balloons'
 * movement fields below it.
 */
using UnityEngine;

/*Logika za tastere u Lvl 22
 * 
 *Klasa se koristi za 2 tastera u 22. lvl-u
 * "Normalne" taster-e
 * prmpup + balon (za otvaranje vrata), 
 * 
 */
public class Taster : MonoBehaviour
{

    public static int counter = 0;

    public bool alignUP = false;
    public float maxUp;
    public GameObject balonVoda;
    public GameObject balonHelijum;

    public static bool pressedDown = false;
    public static bool pressedUp = false;
    // Use this for initialization
    void Start()
    {
        pressedDown = false;
        pressedUp = false;
        counter = 0;
        if (alignUP)
        {
            // A height of 0.985 of the screen puts the button 1.5% below the top edge, capped at
            // maxUp, while x keeps its current value.
            Vector3 up = LevelController.instance.TouchCamera.ScreenToWorldPoint(new Vector3(0, Screen.height * 0.985f, transform.position.z));
            up.x = transform.position.x;
            if (up.y > maxUp)
            {
                up.y = maxUp;
            }
            transform.position = up;
            // Converts the button position into the water balloon's parent space and uses 90% of
            // that height as maxY for both balloons; for example, a button at local y 5 gives 4.5.
            float balonMax = balonVoda.transform.parent.InverseTransformPoint(transform.position).y * 0.9f;
            balonVoda.GetComponent<FieldOfMove>().maxY = balonMax;
            balonHelijum.GetComponent<FieldOfMove>().maxY = balonMax;
        }
    }

    public void PressDown()//aktivacija animacije za taster 1
    {
        transform.GetChild(0).transform.localPosition = new Vector3(0.09f, 0.077f, 0f);
        transform.GetChild(0).transform.localScale = new Vector3(1f, 0.4625f, 1f);
        pressedDown = true;
        CheckCorrect();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
    }

    public void PressUp()//aktivacija animacije za taster 2
    {
        transform.GetChild(0).transform.localPosition = new Vector3(0.16f, -0.112f, 0f);
        transform.GetChild(0).transform.localScale = new Vector3(1f, 0.4625f, 1f);
        pressedUp = true;
        CheckCorrect();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
    }

    private void CheckCorrect()//zavrsetak lvl-a ako su oba tastera ukljucena
    {
        // The finish runs on each press once both flags are set.
        if (pressedUp && pressedDown)
        {
            transform.parent.GetComponent<Level>().FinishLevel();
        }
    }

}
