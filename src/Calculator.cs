/*
 * Checks a number puzzle in which tiles sit in eleven slots. Five lines of three slots, all
 * sharing the centre slot numbers[5], must each add up to 18. CheckCalculator raises onSwitch,
 * marks a check in progress and runs Check shortly after, and the checking flag stops Update from
 * toggling the tile colliders meanwhile. On success the colliders are disabled and FinishLevel
 * ends the level after a pause; otherwise checking is cleared. Start saves each tile's local
 * position in pos so Restart can put the tiles back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Calculator : MonoBehaviour
{
    /// <summary>
    /// Persistent listeners raised at the start of every check. DeactivateListener and
    /// ActivateListener switch single ones off or back on by their index.
    /// </summary>
    public UnityEvent onSwitch;
    public ObjectFunctions objFunct;
    public GameObject[] numbers;
    public BoxCollider[] boxcolliders;
    public BoxCollider board;
    public Animator Matematika;
    public Level lvl;
    public int Line1;
    public int Line2;
    public int Line3;
    public int Line4;
    public int Line5;
    public bool boxcolider;
    bool checking;
    public bool hintPlaying;
    public OnEnableCloud oec;
    /// <summary>
    /// Must hold at least as many entries as boxcolliders, since Start and Restart use the same
    /// index into both.
    /// </summary>
    public Vector3[] pos;
    int index;
    void Start()
    {
        index = 0;
        foreach(BoxCollider box in boxcolliders)
        {
            pos[index] = box.gameObject.transform.localPosition;
            index++;
        }
    }

    public void DeactivateListener(int index)
    {
        onSwitch.SetPersistentListenerState(index,UnityEventCallState.Off);
    }

    public void ActivateListener(int index)
    {
        onSwitch.SetPersistentListenerState(index,UnityEventCallState.RuntimeOnly);
    }

    public void HintSet(bool state)
    {
        hintPlaying = state;
    }

    /// <summary>
    /// The first two branches run only while no check is pending. The last runs every frame and
    /// turns the tiles off whenever the Matematika animator exists and its Front flag is false,
    /// which overrides the first branch.
    /// </summary>
    void Update()
    {
        if(boxcolider && !checking && !hintPlaying)
        {
            foreach(BoxCollider box in boxcolliders)
            {
                box.enabled = true;
            }
        }

        else if(!boxcolider && !checking)
        {
            // The board collider comes back only once the cloud is not fading.
            if(!oec.fading){
                board.enabled = true;
            }
            
            foreach(BoxCollider box in boxcolliders)
            {
                box.enabled = false;
            }
        }

        if (Matematika != null && !Matematika.GetBool("Front"))
        {
            foreach (BoxCollider box in boxcolliders)
            {
                box.enabled = false;
            }
        }

    }
    public void CheckCalculator()
    {
        checking = true;
        onSwitch.Invoke();
        // The short delay lets the NumberCheck triggers, which update in OnTriggerStay, pick up
        // tiles that were just moved before the sums are read.
        Invoke("Check", 0.02f);
    }

    /// <summary>
    /// Each line adds the sprite names of three slots' tiles, parsed as integers, so every tile
    /// sprite must be named with a whole number; a non-numeric name throws a FormatException. The
    /// lines pair slots 1 and 9, 2 and 8, 4 and 6, 3 and 7, and 0 and 10 around the centre slot 5.
    /// </summary>
    private void Check() {
        if (numbers[1].GetComponent<NumberCheck>().currentGameObject.gameObject != null) {
            Line1 = System.Convert.ToInt32(numbers[1].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[5].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[9].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name);
        }
        if (numbers[2].GetComponent<NumberCheck>().currentGameObject.gameObject != null) {
            Line2 = System.Convert.ToInt32(numbers[2].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[5].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[8].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name);
        }
        if (numbers[4].GetComponent<NumberCheck>().currentGameObject.gameObject != null) {
            Line3 = System.Convert.ToInt32(numbers[4].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[5].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[6].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name);
        }
        if (numbers[3].GetComponent<NumberCheck>().currentGameObject.gameObject != null) {
            Line4 = System.Convert.ToInt32(numbers[3].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[5].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[7].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name);
        }
        if (numbers[0].GetComponent<NumberCheck>().currentGameObject.gameObject != null) {
            Line5 = System.Convert.ToInt32(numbers[0].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[5].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name) + System.Convert.ToInt32(numbers[10].GetComponent<NumberCheck>().currentGameObject.GetComponent<SpriteRenderer>().sprite.name);
        }

        // With a centre tile worth 6, each line needs its two outer tiles to add to 12, for
        // example 5 and 7.
        if (Line1 == 18 && Line2 == 18 && Line3 == 18 && Line4 == 18 && Line5 == 18)
        {
            foreach (BoxCollider box in boxcolliders)
            {
                box.enabled = false;
            }
            // checking stays true from here on, so Update no longer re-enables the tiles once the
            // puzzle is solved.
            StartCoroutine(FinishLevel());
        }
        else
        {
            checking = false;
        }
    }

    /// <summary>
    /// Waits 1.3 seconds, then finishes the level, clears the Front animation flag, plays the
    /// achievement sound and disables the board.
    /// </summary>
    IEnumerator FinishLevel()
    {
        yield return new WaitForSeconds(1.3f);
        lvl.FinishLevel();
        objFunct.AnimationSetBoolFalse("Front");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        board.enabled = false; 
    }

    /// <summary>
    /// Moves every tile back to the position saved in Start and gives each slot a fixed tile as its
    /// recorded one. Only the first two tile colliders are re-enabled here; the others are left to
    /// Update.
    /// </summary>
    public void Restart()
    {
        Debug.Log("Restart");
        index = 0;
        foreach (BoxCollider box in boxcolliders)
        {
            box.gameObject.transform.localPosition = pos[index];
            index++;
        }
        numbers[0].GetComponent<NumberCheck>().currentGameObject = boxcolliders[6].gameObject;
        numbers[1].GetComponent<NumberCheck>().currentGameObject = boxcolliders[2].gameObject;
        numbers[2].GetComponent<NumberCheck>().currentGameObject = boxcolliders[3].gameObject;
        numbers[3].GetComponent<NumberCheck>().currentGameObject = boxcolliders[1].gameObject;
        numbers[4].GetComponent<NumberCheck>().currentGameObject = boxcolliders[9].gameObject;
        numbers[5].GetComponent<NumberCheck>().currentGameObject = boxcolliders[10].gameObject;
        numbers[6].GetComponent<NumberCheck>().currentGameObject = boxcolliders[5].gameObject;
        numbers[7].GetComponent<NumberCheck>().currentGameObject = boxcolliders[4].gameObject;
        numbers[8].GetComponent<NumberCheck>().currentGameObject = boxcolliders[7].gameObject;
        numbers[9].GetComponent<NumberCheck>().currentGameObject = boxcolliders[8].gameObject;
        numbers[10].GetComponent<NumberCheck>().currentGameObject = boxcolliders[0].gameObject;
        boxcolliders[0].enabled = true;
        boxcolliders[1].enabled = true;

    }
}
