/*
 * Runs a letter-card word puzzle in which each card compares its letter with the next expected
 * one. currentLetter and correctLetters are static, so every card shares the progress and the list
 * of flipped cards. A correct card advances the progress. A wrong card resets it to zero and,
 * after one second, flips back every recorded card. When progress reaches 6, Update finishes the
 * level and disables all sibling colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SlovaRotation : MonoBehaviour
{
    public string[] testWord;
    public static int currentLetter;
    private bool currentBool;

    /// <summary>
    /// Static array that holds the flipped card at each word position, so one card can flip back
    /// all of them.
    /// </summary>
    private static GameObject[] correctLetters;

   
    public Level lvl;

    public UnityEvent onCorrect;
    public UnityEvent onMistake;

    bool once;
    private void Awake()
    {
        currentLetter = 0;

        testWord = new string[] { "M", "O", "Z", "A", "R", "T" };
        correctLetters = new GameObject[6];
    }
    void Start()
    {
        testWord = new string[] { "M", "O", "Z", "A", "R", "T" };
        correctLetters = new GameObject[6];
        currentLetter = 0;
    }

    void Update()
    {
        // The first card whose Update sees 6 resets it to 0, so the other cards do not repeat
        // FinishLevel in that frame.
        if(currentLetter == 6)
        {
            lvl.FinishLevel();
            if (!once)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
                once = true;
            }
            foreach (Collider itemsOfType in transform.parent.GetComponentsInChildren<Collider>())
            {
                itemsOfType.enabled = false;
            }
            currentLetter = 0;
        }
    }

    public void OppositeBool(string letter)
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        GetComponent<Animator>().SetBool("Front", true);
        // E.g. with currentLetter 2 and letter "Z", the card is stored at 2 and currentLetter
        // becomes 3.
        if (testWord[currentLetter].Equals(letter))
        {
            onCorrect.Invoke();
            correctLetters[currentLetter] = this.gameObject;
            currentLetter++;
        }
        else
        {
           
            onMistake.Invoke();
            // The wrong card is recorded too so it flips back, and progress resets right away
            // while the flip-back waits.
            correctLetters[currentLetter] = this.gameObject;
            StartCoroutine(DelayTurnBackAnimation(1));
            currentLetter = 0;
        }
    }
    public void Close()
    {
        StartCoroutine(DelayTurnBackAnimation(0));
    }

    /// <summary>
    /// Disables all sibling colliders during the wait so no card can be clicked, then flips back
    /// and clears every recorded card before enabling them again.
    /// </summary>
    IEnumerator DelayTurnBackAnimation(float sec)
    {
        foreach (Collider itemsOfType in transform.parent.GetComponentsInChildren<Collider>())
        {
            itemsOfType.enabled = false;
        }
        yield return new WaitForSeconds(sec);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        for (int i = 0; i < correctLetters.Length; i++)
        {

            if (correctLetters[i] != null)
            {
                correctLetters[i].GetComponent<Animator>().SetBool("Front", false);
                correctLetters[i] = null;
            }
        }
        foreach (Collider itemsOfType in transform.parent.GetComponentsInChildren<Collider>())
        {
            itemsOfType.enabled = true;
        }
    }
}
