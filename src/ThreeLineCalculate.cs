/*
 * Checks a nine-slot number puzzle. Each otee slot holds a tile in otherObj whose sprite name is
 * read as an integer. The puzzle is solved when three lines of four slots, sharing slots 0, 3 and
 * 6, each sum to 20. ThreeLineCheck fires onSwitch and runs Check shortly after, and Update sets
 * which colliders take input except while a check runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ThreeLineCalculate : MonoBehaviour {

    public UnityEvent onSwitch;
    public OnTriggerEnterEvent[] otee;
    public BoxCollider[] colliders;
    public Animator Matematika;
	public GameObject level;
    public GameObject tabla;
    public bool boxcolider;
    /// <summary>
    /// True from ThreeLineCheck until a failed Check. While it is true, Update leaves every
    /// collider as it is.
    /// </summary>
    private bool checking = false;

    public int line1;
    public int line2;
    public int line3;

    public OnEnableCloud oec;
    /// <summary>
    /// Start positions of the tiles in colliders 9 to 17, so pos needs nine entries and colliders
    /// needs eighteen.
    /// </summary>
    public Vector3[] pos;
    public bool hintPlaying;

    private void Start()
    {

        pos[0] = colliders[9].gameObject.transform.localPosition;
        pos[1] = colliders[10].gameObject.transform.localPosition;
        pos[2] = colliders[11].gameObject.transform.localPosition;
        pos[3] = colliders[12].gameObject.transform.localPosition;
        pos[4] = colliders[13].gameObject.transform.localPosition;
        pos[5] = colliders[14].gameObject.transform.localPosition;
        pos[6] = colliders[15].gameObject.transform.localPosition;
        pos[7] = colliders[16].gameObject.transform.localPosition;
        pos[8] = colliders[17].gameObject.transform.localPosition;
    }

    public void HintSet(bool state)
    {
        hintPlaying = state;
    }

    public void DeactivateListener(int index)
    {
        // Turns off the persistent onSwitch listener at that index, so ThreeLineCheck skips it.
        // ActivateListener turns it back on for play mode only.
        onSwitch.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void ActivateListener(int index)
    {
        onSwitch.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }
    // Update is called once per frame
    void Update()
    {
        // Input enabled: every collider goes on unless a hint is playing. During a hint both
        // branches are skipped and the colliders keep their state.
        if (boxcolider == true && checking == false && hintPlaying == false)
        {
            foreach (var item in colliders)
            {
                item.enabled = true;
            }
        }
        else if (boxcolider == false && checking == false)
        {
            // Input disabled: the board's collider goes on once the cloud is not fading, and every
            // slot and tile collider goes off.
            if (oec.fading == false)
            {
                tabla.GetComponent<BoxCollider>().enabled = true;
            }
            foreach (var item in colliders)
            {
                item.enabled = false;
            }
        }

        // Runs after both branches, so a false Front bool overrides them in the same frame and
        // keeps all colliders off.
        if (Matematika != null)
        {
            if (Matematika.GetBool("Front") == false)
            {
                foreach (var item in colliders)
                {
                    item.enabled = false;
                }
            }
        }
    }

    public void ThreeLineCheck()
    {
        checking = true;
		onSwitch.Invoke ();
        // Check runs 0.04 s later through Invoke, giving the effects of the onSwitch listeners
        // time to settle before the slots are read.
        Invoke("Check",0.04f);
    }

    private void Check()
    {
		// Sums are computed only when there are slots and Front is true; otherwise line1 to line3
		// keep their previous values. Every sprite name must be an integer string, or
		// Convert.ToInt32 throws.
		if (otee.Length > 0 && Matematika.GetBool ("Front") == true) {
			line1 = Convert.ToInt32 (otee [0].otherObj.GetComponent<SpriteRenderer> ().sprite.name) + Convert.ToInt32 (
				otee[1].otherObj.GetComponent<SpriteRenderer>().sprite.name) + Convert.ToInt32 (otee[2].otherObj.GetComponent<SpriteRenderer>().sprite.name) +
				Convert.ToInt32(otee[3].otherObj.GetComponent<SpriteRenderer>().sprite.name);
			line2 = Convert.ToInt32 (otee [0].otherObj.GetComponent<SpriteRenderer>().sprite.name) + Convert.ToInt32 (
				otee[4].otherObj.GetComponent<SpriteRenderer>().sprite.name) + Convert.ToInt32 (otee[5].otherObj.GetComponent<SpriteRenderer>().sprite.name) +
				Convert.ToInt32(otee[6].otherObj.GetComponent<SpriteRenderer>().sprite.name);
			// line3 joins slot 3, the end of line1, to slot 6, the end of line2, through slots 8
			// and 7. For example, tiles named 2, 8, 7 and 3 give 20.
			line3 = Convert.ToInt32 (otee [3].otherObj.GetComponent<SpriteRenderer>().sprite.name) + Convert.ToInt32 (
				otee[8].otherObj.GetComponent<SpriteRenderer>().sprite.name) + Convert.ToInt32 (otee[7].otherObj.GetComponent<SpriteRenderer>().sprite.name) +
				Convert.ToInt32(otee[6].otherObj.GetComponent<SpriteRenderer>().sprite.name);
		}
		// Only all three sums at 20 solve the puzzle. A solve leaves checking true, so Update
		// never turns input back on.
		if (line1==20 && line2==20 && line3==20)
		{
			tabla.GetComponent<BoxCollider>().enabled = false;
			foreach (var item in colliders)
			{
				item.enabled = false;
			}
			StartCoroutine(LevelFinishA());
		}
        else
        {
            checking = false;
        }
    }

    private IEnumerator LevelFinishA()
    {
        yield return new WaitForSeconds(1.3f);

        level.GetComponent<Level>().FinishLevel();

        level.GetComponent<Animator>().SetBool("Front", false);

			SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.ACHIEVEMENT);

        tabla.GetComponent<BoxCollider>().enabled = false;
    }

    public void Restart()
    {
        Debug.Log("RESTART");

        colliders[9].gameObject.transform.localPosition = pos[0];
        colliders[10].gameObject.transform.localPosition = pos[1];
        colliders[11].gameObject.transform.localPosition = pos[2];
        colliders[12].gameObject.transform.localPosition = pos[3];
        colliders[13].gameObject.transform.localPosition = pos[4];
        colliders[14].gameObject.transform.localPosition = pos[5];
        colliders[15].gameObject.transform.localPosition = pos[6];
        colliders[16].gameObject.transform.localPosition = pos[7];
        colliders[17].gameObject.transform.localPosition = pos[8];

        //reseting after triggers

        colliders[0].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[14].gameObject;
        colliders[1].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[15].gameObject;
        colliders[2].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[16].gameObject;
        colliders[3].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[17].gameObject;
        colliders[4].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[12].gameObject;
        colliders[5].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[11].gameObject;
        colliders[6].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[9].gameObject;
        colliders[7].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[10].gameObject;
        colliders[8].GetComponent<OnTriggerEnterEvent>().otherObj = colliders[13].gameObject;

        // Each tile's TriggerEvent points back at the slot whose OnTriggerEnterEvent points at it,
        // for example slot 6 and tile 9, so both ends of every pair agree.
        colliders[9].GetComponent<TriggerEvent>().otherObj = colliders[6].gameObject;
        colliders[10].GetComponent<TriggerEvent>().otherObj = colliders[7].gameObject;
        colliders[11].GetComponent<TriggerEvent>().otherObj = colliders[5].gameObject;
        colliders[12].GetComponent<TriggerEvent>().otherObj = colliders[4].gameObject;
        colliders[13].GetComponent<TriggerEvent>().otherObj = colliders[8].gameObject;
        colliders[14].GetComponent<TriggerEvent>().otherObj = colliders[0].gameObject;
        colliders[15].GetComponent<TriggerEvent>().otherObj = colliders[1].gameObject;
        colliders[16].GetComponent<TriggerEvent>().otherObj = colliders[2].gameObject;
        colliders[17].GetComponent<TriggerEvent>().otherObj = colliders[3].gameObject;

        colliders[6].GetComponent<BoxCollider>().enabled = true;
        colliders[8].GetComponent<BoxCollider>().enabled = true;
    }
}
