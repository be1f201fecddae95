/*
 * Lets the player rotate the object by dragging around its screen center. On release it updates a
 * shared counter when one or two destination flags have changed. Presed stores the screen center
 * and an angle offset, and OnDrag applies the cursor angle plus that offset. Relese compares the
 * externally set destination flags with the correctPlace flags, so the counter moves only on a
 * change. ConnectShield aligns the cc objects, disables their colliders for a delay, then restores
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StitRotation : MonoBehaviour
{

	//postavi na jednu od da bi se ukljucio kad stigne na destinacju
	private bool enterToDestination;
	private bool enterToDestination2;
	public GameObject counter;
	public bool useTwoTriggers;
	public BoxCollider background;
	public GameObject[] cc;

	private Camera myCam;
	private Vector3 screenPos;
	private float angleOffset;
	 

	private bool correctPlace;
	private bool correctPlace2;
	private Quaternion targetRotation=Quaternion.identity;
	private bool activator;

	// Use this for initialization
	void Start()
	{

		myCam = Camera.main;
	}

	// Update is called once per frame
	void Update()
	{
		if (activator)
		{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, 200 * Time.deltaTime);
			if (transform.rotation == targetRotation)
				activator = false;
		}

	}


	public void PlaySpinSound()
	{
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
	}
	private void OnMouseDown()
	{
		Presed();
	}

	private void OnMouseUp()
	{
		Relese();
	}

	public void OnDrag()
	{

		Vector3 diff = Input.mousePosition - screenPos;
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

		transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);

	}

	public void Presed()
	{
		screenPos = myCam.WorldToScreenPoint(transform.position);
		Vector3 diff = Input.mousePosition - screenPos;
		// The offset keeps the object from jumping when grabbed; for example, facing 90° with the
		// cursor at 30° gives an offset of 60, so the first drag frame sets 30 + 60 = 90.
		angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(diff.y, diff.x)) * Mathf.Rad2Deg;

	}
	public void Relese()
	{
		// Incrementing only when not already counted, and decrementing only when counted, keeps
		// each trigger's contribution to the counter at zero or one.
		if (enterToDestination && !correctPlace)
		{
			counter.GetComponent<Counter>().IncriseCounter();
			correctPlace = true;
		}
		else if ((!enterToDestination && correctPlace) )
		{
			counter.GetComponent<Counter>().DecriseCounter();
			correctPlace = false;
		}

		if (useTwoTriggers)
        {
			if (enterToDestination2 && !correctPlace2)
			{
				counter.GetComponent<Counter>().IncriseCounter();
				correctPlace2 = true;
			}
			else if ((!enterToDestination2 && correctPlace2))
			{
				counter.GetComponent<Counter>().DecriseCounter();
				correctPlace2 = false;
			}
		}

	}

	public void TurnShieldCollidersOff()
    {
		Quaternion rotatiljka = cc[0].transform.rotation;
		foreach (GameObject l in cc)
        {
			l.transform.rotation = rotatiljka;
			l.GetComponent<CircleCollider2D>().enabled = false;
        }

    }

	public void SetEnterToDestination(bool b)
    {
		enterToDestination = b;
    }

	public void SetEnterToDestination2(bool b)
    {
		enterToDestination2 = b;
    }

	public void ConnectShield(float delay)
    {


		StartCoroutine(ConnectDelay(delay));
    }


	IEnumerator ConnectDelay(float delay)
    {
		// The three rotations are saved before cc[1] and cc[2] are turned to match cc[0]; after
		// the delay the saved world rotations are written back as local rotations.
		Quaternion lquat = cc[0].transform.rotation;
		Quaternion rquat = cc[1].transform.rotation;
		Quaternion lquat2 = cc[2].transform.rotation;

		cc[1].transform.rotation = lquat;
		cc[2].transform.rotation = lquat;
		background.enabled = false;
		foreach (GameObject l in cc)
		{
			l.GetComponent<CircleCollider2D>().enabled = false;
		}
		yield return new WaitForSeconds(delay);

		foreach (GameObject l in cc)
		{
			l.GetComponent<CircleCollider2D>().enabled = true;
		}


		cc[0].transform.localRotation = lquat;
		cc[1].transform.localRotation = rquat;
		cc[2].transform.localRotation = lquat2;
		background.enabled = true;
		Debug.Log("Proslo");
		// The hint button becomes usable again only after the delay has passed.
		LevelController.instance.useHintBtn.interactable = true;
	}



}
