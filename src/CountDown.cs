/*
 * Counts a two-digit number down from max to min, one step per second, showing tens and units on
 * two segment displays. Each tick invokes OnCount, and reaching min invokes OnCounterFinish and
 * deactivates its own GameObject. The first two ticks play the countdown sound and cut it off
 * after 0.4 seconds, while the third plays it once uncut.
 */
using UnityEngine;
using UnityEngine.Events;


public class CountDown : MonoBehaviour //odbrojavac za trajanje eng zvuka 
{
    public UnityEvent OnCount;
    public UnityEvent OnCounterFinish;

    public int max = 15;
    public int min = 0;

    public DisplayNumber8Segments displayDesetice;
    public DisplayNumber8Segments display;

    private float currentSec = 0;

    // Use this for initialization
    void Start()//postavljanje maksimalnog broja za odbrojavanje
    {
        currentSec = 0;


        // Splits max into two digits: for example, 15 gives tens 15 / 10 = 1 and units 15 - 10 =
        // 5.
        int desetina = max / 10;
        displayDesetice.SetNumber(desetina);

        int jedinica = max - (desetina * 10);
        display.SetNumber(jedinica);

        // Equal bounds leave nothing to count, so the counter hides itself before any tick
        // happens.
        if (max == min)
        {
            gameObject.SetActive(false);
        }




    }

    private bool once = false;
    private int count = 0;
    // Update is called once per frame
    void Update() //aktivacija odbrojavanja
    {
        currentSec += Time.deltaTime;


        // Frame time accumulates and one tick fires per elapsed second; currentSec is reset to 0
        // rather than reduced by 1, so any leftover fraction is dropped.
        if (currentSec >= 1f)
        {
            OnCount.Invoke();
            Debug.Log("OVDE IDE ZVUK ZA ODBROJAVANJE");

            // count stops at 2 after the first two ticks, and once limits the later branch to a
            // single uncut play.
            if (count < 2)
            {
                count += 1;
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COUNT_DOWN);
                Invoke("Stop", 0.4f);
            }
            else
                if (!once)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COUNT_DOWN);
                once = true;
            }
            max -= 1;
            currentSec = 0;


            int desetina = max / 10;
            displayDesetice.SetNumber(desetina);

            int jedinica = max - (desetina * 10);
            display.SetNumber(jedinica);

            // Deactivating the object stops Update, so no tick follows OnCounterFinish.
            if (max == min)
            {
                gameObject.SetActive(false);
                Debug.Log("<color=green>TIMER END ovde ide zvuk za kraj timera</color>");
                OnCounterFinish.Invoke();

            }
        }


    }

    private void Stop()
    {
        SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.COUNT_DOWN].StopSound();
    }
}
