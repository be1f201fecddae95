/*
 * Update moves the current pin back and forth between a pair of positions chosen by posNumber. If
 * the clicked pin's trigger holds an object, Click advances to the next pin on the next pair at a
 * higher speed and marks a hint step done. Otherwise it resets every pin and fires the restart
 * events. After the fourth success a coroutine stops movement, disables colliders, raises onFinish
 * and reveals kutija.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Katanac : MonoBehaviour
{
	public UnityEvent onRestartHint;
	public UnityEvent onRestartSound;
	public UnityEvent onFinish;
	public float defaultSpeed;
	public float speed;
	public Transform[] positions;
	public int posNumber;
	public GameObject[] pins;
	public int currentPin;
	bool stop;

	public Animator anim;
	public GameObject kutija;
	public BackgroundController bc;

	bool move;
    // Update is called once per frame
    void Update()
    {
		if (stop == false)
		{
			// MoveTowards never overshoots, so the exact equality check below fires when the pin
			// arrives.
			pins[currentPin].transform.position = Vector3.MoveTowards(pins[currentPin].transform.position, positions[posNumber].position, speed * Time.deltaTime);
			if (pins[currentPin].transform.position == positions[posNumber].position)
            {
                // Positions come in pairs (0,1), (2,3), (4,5) and (6,7), and reaching one end
                // swaps the target to the other end of the same pair.
                switch (posNumber)
                {
					case 0: posNumber = 1;
						break;
					case 1: posNumber = 0;
						break;
					case 2: posNumber = 3;
						break;
					case 3: posNumber = 2;
						break;
					case 4: posNumber = 5;
						break;
					case 5: posNumber = 4;
						break;
					case 6: posNumber = 7;
						break;
					case 7: posNumber = 6;
						break;

				}
            }
        }
    }

	public void Click()
    {
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
		// Speed is zeroed first so the pin halts whatever the outcome; success sets a new speed,
		// and failure restores defaultSpeed after 0.5 seconds.
		speed = 0;
		if (pins[currentPin].GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
			currentPin++;
			// With defaultSpeed 2, pins two, three and four run at 2.5, 3 and 3.5; the fourth
			// success sets no speed and starts finishing.
			switch (currentPin)
			{
				case 1: Debug.Log("CLICK ON RIGHT");
					transform.parent.parent.parent.GetComponent<HintWithAssets>().SetStepDone(3);
					posNumber = 2;
					speed = defaultSpeed + 0.5f;
					break;
				case 2: Debug.Log("CLICK ON RIGHT");
					transform.parent.parent.parent.GetComponent<HintWithAssets>().SetStepDone(4);
					posNumber = 4;					
					speed = defaultSpeed + 1f;
					break;
				case 3: Debug.Log("CLICK ON RIGHT");
					transform.parent.parent.parent.GetComponent<HintWithAssets>().SetStepDone(5);
					posNumber = 6;
					speed = defaultSpeed + 1.5f;
					break;
				case 4: Debug.Log("CLICK ON RIGHT");
					transform.parent.parent.parent.GetComponent<HintWithAssets>().SetStepDone(6);
					StartCoroutine(FinishDelay());	
					break;
			}
		}
        else
        {
			currentPin = 0;
			posNumber = 0;
			foreach(GameObject o in pins)
            {
				o.GetComponent<OnTriggerEnterEvent>().otherObj = null;
				Vector3 v = o.transform.localPosition;
				// Every pin goes back to local y -2.36 and loses its held object, the same reset
				// that Restart performs.
				v.y = -2.36f;
				o.transform.localPosition = v;
            }
			onRestartHint.Invoke();
			Invoke("speedDelay", 0.5f);
			Debug.Log("RESTART");
			onRestartSound.Invoke();
		}
    }

	private void speedDelay()
    {
		speed = defaultSpeed;
    }

	public void TurnPinsOn()
    {
		speed = 0;
		Invoke("TurnOn", 1.25f);
    }

	private void TurnOn()
    {
		speed = defaultSpeed;
	}
	public void TurnPinsOff()
    {
		speed = 0;
    }

	public void OpenGameObjectDelay()
    {
		Invoke("Open", 0.5f);
	}

	private void Open()
    {
		bc.OpenObject(transform.parent.transform.parent.gameObject);
    }

	public void Restart()
    {
		currentPin = 0;
		posNumber = 0;
		foreach (GameObject o in pins)
		{
			o.GetComponent<OnTriggerEnterEvent>().otherObj = null;
			Vector3 v = o.transform.localPosition;
			v.y = -2.36f;
			o.transform.localPosition = v;
		}
		onRestartHint.Invoke();
	}

	IEnumerator FinishDelay()
    {
		// Everything before the first yield runs in the same frame as the click, so stop is set
		// before Update can move a pin past currentPin 4.
		bc.gameObject.GetComponent<BoxCollider>().enabled = false;
		Destroy(transform.parent.transform.parent.gameObject.GetComponent<BoxCollider>());
		stop = true;		
		foreach(GameObject p in pins)
        {
			p.GetComponent<BoxCollider>().enabled = false;
		}
		GetComponent<BoxCollider>().enabled = false;
		Debug.Log("Finish");
		onFinish.Invoke();


		yield return new WaitForSeconds(1.5f);
		anim.SetBool("Front", false);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
		Debug.Log("ZatvaraSeKatanac");

		yield return new WaitForSeconds(0.9f);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.OPENED_TIN);
		Debug.Log("OtvaraSeKutija");

		kutija.SetActive(true);
		Debug.Log("ZVUK ZA OTVARANJE KUTIJE");
		transform.parent.parent.gameObject.SetActive(false);
		
	}

	public void SetSpeed(float amount)
    {
		speed = amount;
		defaultSpeed = amount;
	}

	public void SetOnlySpeed(float amount)
    {
		// Unlike SetSpeed, this fixes defaultSpeed at 4 whatever amount is, so later resets return
		// to 4.
		defaultSpeed = 4f;
		speed = amount;
	}

}
