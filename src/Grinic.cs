/*
 * Checks a three-step turning sequence for globus. OnTriggerEnter judges each grinic entry that
 * follows a marker pass by the sign of globus's rotation z component: positive is the expected
 * move in the first phase, negative in the next three moves, and positive in the last two.
 * Checker, called from outside, compares counter and tracker with each step's target and either
 * marks the step done or resets everything; the third step starts Delay, which finishes the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Grinic : MonoBehaviour
{
    public UnityEvent onGood;
    public UnityEvent onBad;
    public GameObject pointer;
    public GameObject level;
    public GameObject globus;
    public GameObject globusScene;
    public GameObject background;
    public GameObject grinic;
    public GameObject marker;
    bool press;
    public GameObject[] lines;
    private bool rotation;
    /// <summary>
    /// counter counts accepted moves over the whole sequence (0 to 6); tracker counts accepted
    /// moves since the last successful step and drops to 0 on a wrong-direction entry.
    /// </summary>
    int counter;
    int tracker;
    /// <summary>
    /// Set by OnTriggerStay while grinic overlaps and cleared by every Checker call, so a step only
    /// passes if grinic has overlapped since the last check.
    /// </summary>
    bool activator;

    public void Checker()
    {
        // Example: one positive move gives counter 1 and tracker 1 for step one; three negative
        // moves then give counter 4 and tracker 3; two positive moves give counter 6 and tracker
        // 2.
        if(counter==1 && tracker==1 && activator)
        {
            lines[0].gameObject.SetActive(true);
            tracker=0;
            activator = false;
            Debug.Log("OVDE IDE ZVUK AKO JE ISPRAVNO OKRENUO");
            onGood.Invoke();
            HintWithAssets.instance.SetStepDone(1);
        }

        else if(counter==4 && tracker==3 && activator)
        {
            lines[1].gameObject.SetActive(true);
            tracker=0;
            activator = false;
            Debug.Log("OVDE IDE ZVUK AKO JE ISPRAVNO OKRENUO");
            onGood.Invoke();
            HintWithAssets.instance.SetStepDone(2);
        }

        else if(counter>=6 && tracker==2 && activator)
        {
            lines[2].gameObject.SetActive(true);
            tracker=0;
            activator = false;
            Debug.Log("OVDE IDE ZVUK AKO JE ISPRAVNO OKRENUO");
            onGood.Invoke();
            HintWithAssets.instance.SetStepDone(3);
            pointer.SetActive(false);
            StartCoroutine(Delay());

        }
        else
        {
            // Any other state, including a wrong turn that zeroed tracker in mid-phase, restarts
            // the whole sequence and hides all three lines.
            Debug.Log("OVDE IDE ZVUK AKO JE POGRESNO OKRENUO");
            onBad.Invoke();
            HintWithAssets.instance.SetKypadStepsNotDone(1);
            tracker=0;
            counter=0;
            tracker=0;
            rotation = false;
            activator = false;
            lines[0].gameObject.SetActive(false);
            lines[1].gameObject.SetActive(false);
            lines[2].gameObject.SetActive(false);
        }

    }
    private void OnTriggerStay(Collider other) {
        if(other.name.Equals(grinic.name))
        {
            activator = true;
        }
    }
    private void OnTriggerEnter(Collider other) {
        // Each marker entry toggles rotation, and a grinic entry is only judged while rotation is
        // true.
        if(other.name.Equals(marker.name)&&rotation==false)
        {
            rotation = true;
        }
        else if(other.name.Equals(marker.name)&&rotation==true)
        {
            rotation = false;
        }
        // Each accepted or rejected entry clears rotation, so at most one of the checks below acts
        // per entry; without this, counter going from 0 to 1 would also satisfy the next phase's
        // check in the same call.
        if(other.name.Equals(grinic.name)&&rotation==true){
        if(globus.transform.rotation.z > 0 && counter==0){
            tracker++;
            rotation = false;
            counter++;
            Debug.Log("Desno"+counter);
        }
        }

        if(other.name.Equals(grinic.name)&&rotation==true){
        if(globus.transform.rotation.z < 0 && counter==0){
            tracker = 0;
            rotation = false;
            Debug.Log("GTEST");
        }
        }

        if(other.name.Equals(grinic.name)&&rotation==true){
        if(globus.transform.rotation.z < 0 && counter>0 && counter<4){
            tracker++;
            rotation = false;
            counter++;
            Debug.Log("Levo"+counter);
        }
        }

        if(other.name.Equals(grinic.name)&&rotation==true){
        if(globus.transform.rotation.z > 0 && counter>0 && counter<4){
            tracker = 0;
            rotation = false;
        }
        }

        if(other.name.Equals(grinic.name)&&rotation==true){
        if(globus.transform.rotation.z > 0 && counter>=4 && counter < 6){
            tracker++;
            rotation = false;
            counter++;
            Debug.Log("Desno"+counter);
        }
        }

        if(other.name.Equals(grinic.name)&&rotation==true){
        if(globus.transform.rotation.z < 0 && counter>=4 && counter <= 6){
            tracker = 0;
            rotation = false;
            Debug.Log("TESTSTEST");
        }
        }

        if(grinic.name.Equals(other.name))
        {
            Debug.Log(tracker);
            if(activator)
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
        }
        
    }

    IEnumerator Delay()
    {
        // counter only reaches 6 through the last phase, so this guard passes right after the
        // third step succeeds.
        if (counter == 6)
        {
            counter = 0;
            globusScene.GetComponent<Collider>().enabled = false;
            background.GetComponent<Collider>().enabled = false;
            yield return new WaitForSeconds(1.3f);
            transform.parent.parent.parent.parent.GetComponent<Animator>().SetBool("Front", false);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
            yield return new WaitForSeconds(0.5f);
            level.GetComponent<Level>().FinishLevel();
        }
    }
}
