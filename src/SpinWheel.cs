/*
 * Spins a reward wheel with an Animator and grants a prize from the field it stops on.
 * SpinTheWheel starts the animation at speed 1. Stop makes Update lower the speed by 0.01 per
 * frame, and while it slows, trigger hits tagged pair record the latest field. At zero speed both
 * buttons are disabled, the Timer starts its countdown, the reward is granted, and onSpiningEnd
 * fires after delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SpinWheel : MonoBehaviour
{
    public UnityEvent onSpiningEnd;

    public Button startBtn;
    public Button stopBtn;
    public GameObject Timer;

    private bool stopSpining;
    public float delay;
    private GameObject lastField;

    private static Dictionary<string, int> vl;

    private void Update()
    {
        if (stopSpining)
        {
            // From speed 1 this takes 100 frames, so the length of the slowdown depends on frame
            // rate.
            GetComponent<Animator>().speed -= 0.01f;
        
            if (GetComponent<Animator>().speed <= 0)
            {
                startBtn.enabled = false;
                stopBtn.enabled = false;
                Timer.GetComponent<Timer>().StartCounting();
                GetComponent<Animator>().speed = 0f;
                stopSpining = false;
                // Fields touched before Stop are ignored. If none is hit while slowing, the name
                // is empty and no case matches.
                TakeReward(lastField != null ? lastField.name : string.Empty);
                StartCoroutine(TurnOff());
            }
        }
    }

    private void TakeReward(string objName) {

        Debug.Log(objName);

        // Rewards are keyed by the field object's name, so renaming a field in the scene removes
        // its prize.
        switch (objName)
        {
            case "polje":
                Debug.Log("+40 coina");
                PlayerPrefsController.instance.CoinsPlus(40);
                break;
            case "polje (1)":
                Debug.Log("+50 coina");
                PlayerPrefsController.instance.CoinsPlus(50);
                break;
            case "polje (2)":
                Debug.Log("+60 coina");
                PlayerPrefsController.instance.CoinsPlus(60);
                break;
            case "polje (3)":
                Debug.Log("+50 coina");
                PlayerPrefsController.instance.CoinsPlus(50);
                break;
            case "polje (4)":
                Debug.Log("+500 coina");
                PlayerPrefsController.instance.CoinsPlus(500);
                break;
            case "polje (5)":
                Debug.Log("+1 hint");
                break;
            case "polje (6)":
                Debug.Log("+1 skip lvl");
                break;
            case "polje (7)":
                Debug.Log("+2 hint");
                break;
        }
    }

    private IEnumerator TurnOff() {
        yield return new WaitForSeconds(delay);
        onSpiningEnd.Invoke();
    }

    public void SpinTheWheel() {
        GetComponent<Animator>().Play("spinWheel");
        GetComponent<Animator>().speed = 1f;
    }

    public void Stop() {
        stopSpining = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (stopSpining && col.tag == "pair") {
            lastField = col.gameObject;
        }
    }
}
