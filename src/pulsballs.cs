/*
 * Pulses one ball at a time by scaling it between 1 and 1.2. Clicked waits 0.1 s and sets the
 * static pulsingBall. If a ball is still selected, it starts an up-down loop that Update runs by
 * lerping the scale toward each target and flipping direction on arrival. StopPulsing ends the
 * loop, shrinks the ball and clears pulsingBall after 0.1 s. instance is set in Start, which must
 * run before the ball classes call it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pulsballs : MonoBehaviour {

    public static pulsballs instance;
    Vector3 scaleUpSize;
    Vector3 normalScaleSize;


    public bool scaleUp;
    public bool scaleDown;
    public bool scaleUpDown;

    float speed;
    public static GameObject pulsingBall; 
	// Use this for initialization
	void Start () {
        speed = 0;
        scaleUpSize = new Vector3(1.2f, 1.2f, 1);
        normalScaleSize = Vector3.one;
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        if (pulsingBall != null)
        {
            if (scaleUp)
            {


                // speed grows by frame time and is used as the Lerp factor, which clamps at 1, so
                // each half of the pulse ends within about one second.
                speed += Time.deltaTime;
                pulsingBall.transform.localScale = Vector3.Lerp(pulsingBall.transform.localScale, scaleUpSize, speed);
                // Vector3 == compares approximately, so the scale counts as arrived once it is
                // within a tiny distance of the target.
                if (pulsingBall.transform.localScale == scaleUpSize)
                {
                    speed = 0;
                    scaleUp = false;
                    if (scaleUpDown)
                    {
                        scaleDown = true;
                    }
                }

            }
            else if (scaleDown)
            {


                speed += Time.deltaTime;
                pulsingBall.transform.localScale = Vector3.Lerp(pulsingBall.transform.localScale, normalScaleSize, speed);
                if (pulsingBall.transform.localScale == normalScaleSize)
                {
                    speed = 0;
                    scaleDown = false;
                    if (scaleUpDown)
                    {
                        scaleUp = true;
                    }
                }
            }
        }
    }

    public void StopPulsing()
    {
        Debug.Log("stop pulsing");
        scaleUpDown = false;
        scaleUp = false;
        // With scaleUpDown off the shrink does not repeat, and Update acts on it only until
        // Deselect clears pulsingBall.
        scaleDown = true;
        StartCoroutine(Deselect());
    }

    IEnumerator Deselect()
    {
        yield return new WaitForSeconds(.1f);
        pulsingBall = null;
    }
    IEnumerator Selection(GameObject obj)
    {
        yield return new WaitForSeconds(.1f);
        pulsingBall = obj;
        // Checked after the wait, so the pulse is skipped if the selection was cleared in between.
        if (BilogyLvl3_ballMove1.selected != null)
        {
            scaleUpDown = true;
            scaleUp = true;
        }
    }
    public void Clicked(GameObject obj)
    {
        StartCoroutine(Selection(obj));
        
    }
}
