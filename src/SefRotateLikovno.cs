/*
 * Drives a rotatable safe dial that the player drags to turn. On release, if rotateCheck's
 * OnTriggerEnterEvent holds a touched gem slot, the dial snaps to that gem's preset angle and
 * input colliders pause. After 0.1 s, Check compares the gem's child name with nextGem. A match
 * lights that gem's mask, fires onCorrect and advances the order Red, Orange, Purple, Green, Cyan,
 * Blue, Yellow, Pink; a mismatch clears every mask and restarts from Red. Once all masks are on,
 * FinishDelay opens the safe and Update fades the FadeIn and FadeOut sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SefRotateLikovno : MonoBehaviour
{
	public UnityEvent onRestart;
	public UnityEvent onCorrect;
	public UnityEvent onFinishSafe;

	/// <summary>
	/// Its OnTriggerEnterEvent.otherObj is the slot the dial currently points at; Release and Check
	/// read it and ClearOnTrigger empties it.
	/// </summary>
	public GameObject rotateCheck;
	/// <summary>
	/// One mask per gem; a gem counts as solved while its mask is enabled, and the safe finishes
	/// only when every mask is.
	/// </summary>
	public SpriteMask[] masks;
	public BoxCollider[] colliders;
	public BoxCollider background;
	public Level lvl;

	public Animator anim;
	public GameObject Papir;
	public GameObject OpenSef;
	public Animator PapirAnim;
	public SpriteRenderer[] FadeIn;
	public SpriteRenderer[] FadeOut;

	private bool finish = false;
	private bool transp = false;

	private Camera myCam;
	private Vector3 screenPos;

	private float angleOffset;

	public string nextGem;

	private static Dictionary<string, int> uz = new Dictionary<string, int>();
	private static Dictionary<string, int> va = new Dictionary<string, int>();

	void Start()
	{
		// Start overrides any inspector value, so the sequence always begins at Red.
		nextGem = "Red";
		myCam = Camera.main;
	}

	public void ClearOnTrigger()
	{
		rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj = null;
	}

	//da moze da se stavi u editor <uniti jedan listener i dodati drugi>
	public void ActivateListenerOnCorrect(int index){
		onCorrect.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);	
	}

	public void DeactivateListenerOnCorrect(int index){
		onCorrect.SetPersistentListenerState(index, UnityEventCallState.Off);	
	}

	/// <summary>
	/// Turns off every inspector-assigned listener of onFinishSafe; listeners added at runtime with
	/// AddListener are not persistent and are unaffected.
	/// </summary>
	public void DisableOnFinish(){

		for(int i=0; i<onFinishSafe.GetPersistentEventCount();i++){
			onFinishSafe.SetPersistentListenerState(i, UnityEventCallState.Off);
		}
	}

	void OnMouseDown()
	{
		Press();
	}

	void OnMouseUp()
	{
		Release();
	}

	public void Press()
	{
		// Stores the difference between the dial's right-axis angle and the cursor angle, with
		// 57.29578 converting radians to degrees, so dragging keeps the grab point; e.g. axis at
		// 30 and cursor at 90 give offset -60, and a cursor at 120 then yields 60.
		screenPos = myCam.WorldToScreenPoint(transform.position);
		Vector3 vector = Input.mousePosition - screenPos;
		angleOffset = Mathf.Atan2(transform.right.y, transform.right.x) * 57.29578f - Mathf.Atan2(vector.y, vector.x) * 57.29578f;
	}

	public void OnDrag()
	{
		// Relies on screenPos and angleOffset from Press, so Press must run first; rotation is
		// only ever about Z.
		Vector3 vector = Input.mousePosition - screenPos;
		float num = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
		transform.eulerAngles = new Vector3(0f, 0f, num + angleOffset);
	}

	public void Release() {

		// Does nothing unless a slot is currently overlapped; otherwise dial, slot and background
		// colliders stay off until Check re-enables them 0.1 s later.
		if (rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj != null) {
			GetComponent<CircleCollider2D>().enabled = false;

			foreach (BoxCollider c in colliders)
            {
                c.enabled = false;
            }

			background.enabled = false;

			// Child 0's name picks a snap angle 45 degrees apart per gem: Red 0, Pink 45, Blue 90,
			// Green 135, Orange 180, Purple 225, Yellow 270, Cyan 315; unknown names get 360, the
			// same as 0.
			switch (rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.transform.GetChild(0).name)
			{
				case "Red":
					transform.rotation = Quaternion.identity;
					break;

				case "Cyan":
					transform.rotation = Quaternion.Euler(0, 0, 360-45);
					break;

				case "Yellow":
					transform.rotation = Quaternion.Euler(0, 0, 360 - 90);
					break;

				case "Purple":
					transform.rotation = Quaternion.Euler(0, 0, 360 - 90-45);
					break;

				case "Orange":
					transform.rotation = Quaternion.Euler(0, 0, 360 - 90 - 90);
					break;

				case "Green":
					transform.rotation = Quaternion.Euler(0, 0, 90+90-45);
					break;

				case "Blue":
					transform.rotation = Quaternion.Euler(0, 0, 90);
					break;

				case "Pink":
					transform.rotation = Quaternion.Euler(0, 0, 45);
					break;
			    
				default:
				    transform.rotation = Quaternion.Euler(0, 0, 360);
				    break;
			}

			StartCoroutine(Check());
		}
	}

	private IEnumerator Check() {

		yield return new WaitForSeconds(0.1f);

		// Only slots whose gem mask is still off get their colliders back, so solved gems cannot
		// be hit again.
		GetComponent<CircleCollider2D>().enabled = true;
		background.enabled = true;
        foreach (BoxCollider c in colliders)
        {
	        if (!c.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled)
                c.enabled = true;
	        else
		        c.enabled = false;
        }

        // A match locks the gem: mask on, slot collider off, and otherObj cleared so the next
        // Release needs a new trigger contact.
        if (nextGem == rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.transform.GetChild(0).name)
        {
            rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.transform.GetChild(0).GetComponent<SpriteMask>().enabled = true;
            rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
            rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj = null;
            CheckGems();
            Debug.Log("OVDE IDE ZVUK KAD SE POGODI DOBAR");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            onCorrect.Invoke();
            // Pink has no case, so after the last gem nextGem stays Pink.
            switch (nextGem)
                {
                    case "Red":
                        nextGem = "Orange";
                        break;

                    case "Orange":
                        nextGem = "Purple";
                        break;

                    case "Purple":
                        nextGem = "Green";
                        break;

                    case "Green":
                        nextGem = "Cyan";
                        break;

                    case "Cyan":
                        nextGem = "Blue";
                        break;

                    case "Blue":
                        nextGem = "Yellow";
                        break;

                    case "Yellow":
                        nextGem = "Pink";
                        break;
			    }
            

        }
        else
        {
            // Any wrong gem restarts the whole sequence.
            ResetSafe();
        }

	}

	private void CheckGems()
    {
        
        // finish ends true only if every mask is enabled, and the first disabled one breaks with
        // false; an empty masks array leaves finish at its previous value.
        foreach (SpriteMask m in masks)
        {
	        if (m.enabled) {
		        finish = true;
	        }
	        else
            {
		        finish = false;
		        break;
	        }
        }

        if (finish)
        {
	        StartCoroutine(FinishDelay());
        }
    }

	private IEnumerator FinishDelay()
	{
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
		Debug.Log("Level Finished");
		onFinishSafe.Invoke();
		// Shuts off the parent collider, the background, the paper's collider (destroyed, not
		// disabled) and the dial, so the opening safe takes no more input.
		transform.parent.GetComponent<Collider>().enabled = false;
		background.enabled = false;
        PapirAnim.SetBool("Front", false);

        Destroy(Papir.GetComponent<BoxCollider>());
        GetComponent<CircleCollider2D>().enabled = false;
		// After 1.3 s the open safe appears and transp starts Update's fades; the FadeOut sprites
		// are hidden outright 2 s later.
		yield return new WaitForSeconds(1.3f);
		OpenSef.SetActive(true);
		transp = true;
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SAFE_OPENING);
		yield return new WaitForSeconds(2.0f);
		foreach (SpriteRenderer s in FadeOut)
			s.enabled = false;
	}

	void Update()
	{
		if (transp)
		{
			for (int i=0; i<FadeIn.Length; i++) {
				Color newColor = FadeIn [i].color; // necessary because Color is a struct
				// Alpha rises by 0.04 per frame, so a sprite starting at 0 reaches full opacity
				// after 25 frames.
				newColor.a += 0.04f; // set new alpha
				FadeIn [i].color = newColor;
				if (newColor.a >= 255)
					transp = false;
			}
			for (int i=0; i<FadeOut.Length; i++) {
				Color newColor = FadeOut [i].color; // necessary because Color is a struct
				newColor.a -= 0.04f; // set new alpha
				FadeOut [i].color = newColor;
			}
		}
	}
    
    private void ResetSafe()
    {
	    Debug.Log("Ovde ide zvuk kad se pogresi <<<<");
	    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
	    onRestart.Invoke();
	    // Clears every mask and re-enables every slot collider, undoing all progress.
	    foreach (SpriteMask m in masks)
        {
            m.enabled = false;
        }

	    foreach (BoxCollider c in colliders)
        {
            c.enabled = true;
        }

	    nextGem = "Red";
    }

    public void ResetSafeHint()
    {
	    Debug.Log("Ovde ide zvuk kad se pogresi <<<<");
	    onRestart.Invoke();
	    nextGem = "Red";
	    // Same restart without the error sound, and slot colliders are left as they are.
	    foreach (SpriteMask m in masks)
        {
            m.enabled = false;
        }
    }

}
