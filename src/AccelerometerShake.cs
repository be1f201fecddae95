using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Counts alternating left and right tilts of the phone along x. onShaked fires once shakeTimes
/// direction changes happen with no gap longer than maxPauseBetween.
/// </summary>
public class AccelerometerShake : MonoBehaviour //Detektuje pomeranje logike za spustanje liftova i platformi na lvl 19  
{


    public UnityEvent onShaked;
    public float accelerationLeft = -2f;
    public float accelerationRight = 2f;

    public int shakeTimes = 2;
    public float maxPauseBetween = 1.5f;
    public float enableAfterTime = 0.5f;

    private int shaked = 0;
    private bool shakedLeft = false;
    private bool shakedRight = false;

    private bool done = false;

    // Use this for initialization
    void Start()
    {


    }

    float time = 0;
    void Update()
    {
        if (LevelController.instance.LevelUI.activeInHierarchy)//provera da li je trenutni LVL U mitinke ili zadatak
        {


            float acceleration = Input.acceleration.x; //Akceleracija pomeranja telefona

            //Logika za detektovanje pomeranja telefona sa obe strane
            if (accelerationLeft > acceleration && !done)
            {
                // Only a change of direction counts. Holding the phone past the same threshold
                // keeps resetting the pause timer but adds nothing.
                if (!shakedLeft)
                {
                    shakedLeft = true;
                    shakedRight = false;
                    shaked += 1;
                }
                time = 0;
            }
            else if (accelerationRight < acceleration && !done)
            {
                if (!shakedRight)
                {
                    shakedLeft = false;
                    shakedRight = true;
                    shaked += 1;
                }
                time = 0;
            }
            else//ako telefon nije pomeren brojac za max pauzu se povecava i ako i dalje nitije pomeren otkazuje se
            {
                time += Time.deltaTime;

                // For example, with maxPauseBetween 1.5, spending 1.5 s between -2 and 2 clears
                // any partial count.
                if (time > maxPauseBetween)
                {
                    shaked = 0;
                }
            }

            if (shaked >= shakeTimes && !done)//telefon je pomeren dovoljan broj puta u maksimalnom vremenu
            {
                // done blocks further counting until EnableAfter clears it enableAfterTime seconds
                // later.
                done = true;
                shaked = 0;
                onShaked.Invoke(); //aktivira event kojim se spustaju liftovi i platforme
                StartCoroutine(EnableAfter());
            }
        }
    }

    IEnumerator EnableAfter() //cekanje da se liftovi i platforme spuste
    {
        yield return new WaitForSeconds(enableAfterTime);
        done = false;
    }

}
