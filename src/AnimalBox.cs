/*
 * Runs one draggable sprite in a sorting puzzle. Clicked makes it the shared selection and starts
 * an endless scale pulse, Move drags it with the mouse, and Relesed either eases it back to its
 * start or, inside a trigger named "Kutu", checks its kutija against id 1 through ToKutija and
 * KutijaClick. A match invokes OnRight and slides the object in two legs into place, then adds it
 * to the shared finished list and the counter. A mismatch invokes WrongOne and sends every
 * finished object back, then clears the list and resets the counter. The input methods only set
 * flags, and Update carries out the motion, scaling and fade frame by frame.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;


public class AnimalBox : MonoBehaviour {

    /// <summary>
    /// Hidden while this object is the selection or is being dragged, and faded back in by
    /// ActivateShodowAfter 0.4 s after a release.
    /// </summary>
    public GameObject senka;
    private bool fadeIn;
    /// <summary>
    /// Invoked on a mismatch; OnWrongListener can switch off one of its persistent listeners.
    /// </summary>
    public UnityEvent WrongOne;
    public UnityEvent OnRight;
    public Transform boxPosition;
    /// <summary>
    /// The id this object belongs to; KutijaClick counts the drop as right only when the id it is
    /// given equals this.
    /// </summary>
    public int kutija;
    /// <summary>
    /// Read as a point in the parent's local space and used as the second target once boxPosition
    /// has been reached.
    /// </summary>
    public Vector3 finishPosition;
    public GameObject counter;

    private Vector3 startPosition;
    private Vector3 scaleUpSize;
    private Vector3 normalScaleSize;
    /// <summary>
    /// Shared by every instance, so at most one object is selected at a time; DeactivateSelected
    /// and DeactivateRibicaSelected clear it.
    /// </summary>
    public static GameObject selected = null;
    private bool scaleUp;
    private bool scaleDown;
    private bool scaleUpDown;
    private float speed;
    private float clickRange;
    /// <summary>
    /// Objects placed correctly since the last mismatch; every instance's Start replaces it with a
    /// new empty list.
    /// </summary>
    public static List<GameObject> finished;
    private bool lerpToPosition;
    private Vector3 lerpPosition;
    /// <summary>
    /// Gates dragging in Move and the return slide in Relesed; ToKutija clears it, and
    /// DeactivateSelected and the mismatch branch set it again.
    /// </summary>
    private bool moveEnabled;
    /// <summary>
    /// -1 while outside the "Kutu" trigger and 1 while inside; Relesed only checks a drop when it
    /// is not -1.
    /// </summary>
    public int toKutija;
    /// <summary>
    /// Drives the constant-speed slide into place after a match; the mismatch branch and Pressed
    /// switch it off.
    /// </summary>
    private bool MoveToPosition;

	public GameObject objectToDisable;
	/// <summary>
	/// Shared; while true, Clicked and Move switch off objectToDisable's BoxCollider instead of
	/// selecting or dragging, and Update keeps its animatBio off.
	/// </summary>
	public static bool disabled;

	/// <summary>
	/// Restored whenever the Animator is stopped, so the sprite shows its starting image instead of
	/// the last animation frame.
	/// </summary>
	private Sprite startPic;
    private GameObject ribica;

    // Use this for initialization
    void Start()
    {
        // Captures the sprite, position and scale that later returns go back to; the enlarged size
        // is a fixed 1.2 by 1.2 whatever the starting scale.
        startPic = GetComponent<SpriteRenderer>().sprite;
        toKutija = -1;
        moveEnabled = true;
        clickRange = 0.5F;
        startPosition = transform.position;
        finished = new List<GameObject>();
        speed = 0;
        scaleUpSize = new Vector3(1.2F, 1.2F, 1);
        normalScaleSize = transform.localScale;

		disabled = false;
    }

    public void OnWrongListener(int index)
    {
        // The index counts the event's persistent listeners in the order they are set; once Off,
        // that listener is skipped on later Invoke calls.
        WrongOne.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha rises 0.1 per frame, so starting from 0 the fade takes roughly ten frames.
        if (fadeIn)
        {
            Color col = senka.GetComponent<SpriteRenderer>().color;
            col.a += 0.1f;
            senka.GetComponent<SpriteRenderer>().color = col;
            if (senka.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                fadeIn = false;
            }
        }

        // Runs every frame, so it also hides senka again if a delayed fade reactivates it while
        // this object is still selected.
        if (senka != null && gameObject == selected)
            senka.SetActive(false);

        // The Lerp factor is the time accumulated since the phase began, so the target is reached
        // once speed hits 1, for example after 60 frames at 60 fps, where Lerp clamps to the exact
        // target. With scaleUpDown set, each phase hands over to the other and the object keeps
        // pulsing.
        if (scaleUp)
        {
            speed += Time.deltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, scaleUpSize, speed);
            if (transform.localScale == scaleUpSize)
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
            speed += Time.deltaTime; ;
            transform.localScale = Vector3.Lerp(transform.localScale, normalScaleSize, speed);
            if (transform.localScale == normalScaleSize)
            {
                speed = 0;
                scaleDown = false;
                if (scaleUpDown)
                {
                    scaleUp = true;
                }
            }
        }

        // Covers 13% of the remaining distance each frame; Vector3 equality tolerates a tiny
        // difference, so the loop ends.
        if (lerpToPosition)
        {
            transform.position = Vector3.Lerp(transform.position, lerpPosition, 0.13f);
            if (transform.position == lerpPosition)
            {
                lerpToPosition = false;
            }
        }

       
        // Moves a fixed 0.003 units per frame, so the speed of this slide depends on frame rate.
        if (MoveToPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, lerpPosition, 0.003f);

            if (transform.position == lerpPosition)
            {
                if(gameObject != null)
                {                   
                    // On arrival, the sprite, its first two children and the first grandchild
                    // under child 1 switch to drawing only outside a SpriteMask; the mismatch
                    // branch sets them back to None.
                    GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                    if (transform.childCount != 0)
                    {
                        if (transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                        {
                            transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                        }

                        if (transform.childCount > 1)
                        {
                            if (transform.GetChild(1).transform.childCount != 0)
                            {
                                if (transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                                {
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                                }
                            }

                            if (transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
                            {
                                transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                            }
                        }
                    }

                    if (GetComponent<SpriteRenderer>() != null)
                    {
                        GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                    }

                    // Retargets to finishPosition converted to world space, so the slide continues
                    // on a second leg. At that point the conversion yields the same target, and
                    // the check below ends the slide.
                    GetComponent<AnimalBox>().lerpPosition = transform.parent.TransformPoint(GetComponent<AnimalBox>().finishPosition);
                }

                if (transform.position == lerpPosition)
                {
                    MoveToPosition = false;
                }
            }
        }

		// While the shared flag is set, switches off objectToDisable's animatBio every frame.
		if(disabled && objectToDisable.GetComponent<animatBio>())
		{
			objectToDisable.GetComponent<animatBio>().enabled = false;
		}
    }

    public void Pressed()
    {
        // Releases the previous selection before anything else, so its pulse and senka are
        // restored.
        DeactivateSelected();
        // A one-way enlarge: with scaleUpDown off, the scale-up does not hand over to a
        // scale-down.
        scaleUpDown = false;
        scaleUp = true;
        scaleDown = false;
        lerpToPosition = false;
        MoveToPosition = false;

        if(GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().enabled = false;
            GetComponent<SpriteRenderer>().sprite = startPic;
		}

		// Plays the sound whose id matches the object's name; any other name plays nothing.
		switch (name)
		{
			case ("ptica"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BIRD);
			break;
			case ("ribica"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FISH);
				break;
			case ("zaba"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FROG);
				break;
			case ("Pacov"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.RAT);
				break;
			case ("skorpija"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SCORPION);
				break;
			case ("puz"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SNAIL);
				break;
			case ("zmija"):
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SNAKE);
				break;
		}
	}

    public void Relesed()
    {
        Debug.Log("Released");
        // Shrinks back; when moveEnabled is set, it also eases back to startPosition and schedules
        // the senka fade.
        scaleDown = true;
        scaleUp = false;

        if (moveEnabled)
        {
            lerpPosition = startPosition;
            lerpToPosition = true;
            ActivateShadowDelay();
        }

        // Inside the trigger, ToKutija runs after the return was set up. On a match it retargets
        // lerpPosition to boxPosition, so both slides head there instead.
        if (toKutija != -1)
        {
            Debug.Log("Released");
            ToKutija(toKutija);
            if (GetComponent<Animator>() != null)
            {
                GetComponent<Animator>().enabled = false;
            }
            if (senka != null)
            {
                senka.SetActive(false);
            }
        }
        transform.position = new Vector3(transform.position.x, transform.position.y + diff, transform.position.z);
    }


    public void Clicked()
    {
        // Counts as a click only within clickRange (0.5) of startPosition on both axes, strictly.
        // For a start of (0,0), a press at (0.4,-0.3) selects the object, while one at (0.6,0)
        // falls to an else branch that turns the Animator back on.
        if (transform.position.x > startPosition.x - clickRange)
        {
            if (transform.position.x < startPosition.x + clickRange)
            {
                if (transform.position.y > startPosition.y - clickRange)
                {
                    if (transform.position.y < startPosition.y + clickRange)
                    {
						if (disabled)
						{
							objectToDisable.GetComponent<BoxCollider>().enabled = false;
						}
						else
						{
							if (GetComponent<Animator>() != null)
							{
								GetComponent<Animator>().enabled = false;
								GetComponent<SpriteRenderer>().sprite = startPic;
							}

							// Starts the endless pulse and makes this the shared selection that
							// KutijaClick and animatBio check.
							scaleUpDown = true;
							scaleUp = true;
							selected = gameObject;
						}
					}
                    else
                    {
                        if (GetComponent<Animator>() != null)
                        {
                            GetComponent<Animator>().enabled = true;
                        }
                    }
                }
                else
                {
                    if (GetComponent<Animator>() != null)
                    {
                        GetComponent<Animator>().enabled = true;
                    }
                }
            }
            else
            {
                if (GetComponent<Animator>() != null)
                {
                    GetComponent<Animator>().enabled = true;
                }
            }
        }
        else
        {
            if (GetComponent<Animator>() != null)
            {
                GetComponent<Animator>().enabled = true;
            }
        }
    }
    public void Move()
    {
        if (moveEnabled)
        {
			if (disabled)
			{
				objectToDisable.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{

				// Passes the object's depth from the camera as z, so ScreenToWorldPoint keeps the
				// dragged object in its own plane.
				Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
				Vector3 targetPosition = Camera.main.ScreenToWorldPoint(mousePosition);
				transform.position = targetPosition;
			}
		}

        if (senka != null)
            senka.SetActive(false);
    }

    public void DeactivateSelected()
    {
        // Puts the previous selection back to idle: shows senka, allows movement and shrinks it
        // without pulsing.
        if (selected != null)
        {
            if (selected.GetComponent<AnimalBox>().senka != null)
            {
                selected.GetComponent<AnimalBox>().senka.SetActive(true);
            }
            if (selected.GetComponent<Animator>() != null)
            {
                selected.GetComponent<Animator>().enabled = true;
            }

            if (selected.GetComponent<AnimalBox>())
            {
                selected.GetComponent<AnimalBox>().moveEnabled = true;
                selected.GetComponent<AnimalBox>().scaleUpDown = false;
                selected.GetComponent<AnimalBox>().scaleUp = false;
                selected.GetComponent<AnimalBox>().scaleDown = true;
            }
            if (selected.GetComponent<animatBio>())
            {

                // CancelInvoke drops pending Animation and ShowFirstFrame calls, so restarting the
                // loop from frame 0 leaves one chain running.
                selected.GetComponent<animatBio>().enabled = true;
                selected.GetComponent<animatBio>().Count = 0;
                selected.GetComponent<animatBio>().CancelInvoke();
                selected.GetComponent<animatBio>().Animation();

            }

            if (selected.name == "ribica")
            {
                // Undoes the sortingOrder of 18 that animatBio.Update sets while this object is
                // selected.
                selected.GetComponent<animatBio>().spriteRenderer.sortingOrder = 9;
            }

            // The Animator is switched off, then back on only for objects not in finished, so
            // objects already placed stay still.
            if (selected.GetComponent<Animator>() != null)
            {
                selected.GetComponent<Animator>().enabled = false;
            }

            if (!finished.Contains(selected) && selected.GetComponent<Animator>() != null)
            {
                selected.GetComponent<Animator>().enabled = true;
            }
            selected = null;
        }
    }

	/// <summary>
	/// Like DeactivateSelected, except that senka is not touched and the Animator is re-enabled
	/// even for finished objects.
	/// </summary>
	public void DeactivateRibicaSelected()
	{
		if (selected != null)
		{
			if (selected.GetComponent<Animator>() != null)
			{
				selected.GetComponent<Animator>().enabled = true;
			}

			if (selected.GetComponent<AnimalBox>())
			{
				selected.GetComponent<AnimalBox>().moveEnabled = true;
				selected.GetComponent<AnimalBox>().scaleUpDown = false;
				selected.GetComponent<AnimalBox>().scaleUp = false;
				selected.GetComponent<AnimalBox>().scaleDown = true;
			}
			if (selected.GetComponent<animatBio>())
			{

				selected.GetComponent<animatBio>().enabled = true;
				selected.GetComponent<animatBio>().Count = 0;
				selected.GetComponent<animatBio>().CancelInvoke();
				selected.GetComponent<animatBio>().Animation();

			}

			if (selected.name == "ribica")
			{
				selected.GetComponent<animatBio>().spriteRenderer.sortingOrder = 9;
			}

			selected = null;
		}
	}

    private void OnTriggerEnter(Collider other)
    {
        // Entering the trigger named "Kutu" sets 1, the only id that a release ever checks.
        if (other.gameObject.name.Equals("Kutu"))
        {
            toKutija = 1;

        }
    }

    private void OnTriggerExit(Collider other)
    {
		Debug.Log("trigger enter 3D " + this.gameObject.name + " " + other.gameObject.name);

		if (other.gameObject.name.Equals("Kutu"))
        {
            // Leaving the trigger cancels the pending drop and restarts the sprite animation
            // component.
            toKutija = -1;
            if (GetComponent<animatBio>())
            {
                GetComponent<animatBio>().enabled = true;
            }
        }
    }

    public void ToKutija(int id)
    {
        // KutijaClick judges the shared selection rather than this, so this object is made the
        // selection first.
        selected = gameObject;
        moveEnabled = false;
        KutijaClick(id);
    }

    public void KutijaClick(int id)
    {
        // Compares the selection's kutija with id; both branches end by releasing the selection.
        if (selected != null)
        {
            if (selected.GetComponent<AnimalBox>().kutija == id)
            {
                Debug.Log("RIGHT");
                OnRight.Invoke();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
                if (selected.GetComponent<AnimalBox>().senka != null)
                    selected.GetComponent<AnimalBox>().senka.GetComponent<SpriteRenderer>().enabled = false;
                // The shadow stays hidden: the delayed show that Relesed started is stopped.
                selected.GetComponent<AnimalBox>().StopAllCoroutines();
                // The placed object can no longer be clicked or dragged.
                selected.GetComponent<Collider>().enabled = false;
                // First leg of the slide; Update then moves on to finishPosition.
                selected.GetComponent<AnimalBox>().lerpPosition = selected.GetComponent<AnimalBox>().boxPosition.transform.position;
                selected.GetComponent<AnimalBox>().MoveToPosition = true;
                if (selected.GetComponent<Animator>() != null)
                {
                    selected.GetComponent<Animator>().enabled = false;
                    Debug.Log("Animator=False");
                }
                // The counter rises once per correct drop; a mismatch empties the list and resets
                // the counter.
                finished.Add(selected);
                counter.GetComponent<CounterBio>().IncriseCounter();
            }
            else
            {
                WrongOne.Invoke();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_WRONG_CODE);
                Debug.Log("WRONG");

                // Each placed object is sent back to its start and made usable again.
                foreach (GameObject go in finished)
                {
                    if (go.GetComponent<AnimalBox>().senka != null)
                    {
                        go.GetComponent<AnimalBox>().ActivateShadowDelay();
                    }
                    if (go.GetComponent<AnimalBox>().senka != null)
                    {
                        go.GetComponent<AnimalBox>().senka.SetActive(false);
                    }
                    // The iterator comes from this instance, so it fades this object's senka,
                    // although go runs it.
                    go.GetComponent<AnimalBox>().StartCoroutine(ActivateShodowAfter());
                    go.GetComponent<AnimalBox>().toKutija = -1;
                    go.GetComponent<Collider>().enabled = true;
                    go.GetComponent<AnimalBox>().moveEnabled = true;
                    go.GetComponent<AnimalBox>().lerpPosition = go.GetComponent<AnimalBox>().startPosition;
                    go.GetComponent<AnimalBox>().lerpToPosition = true;
                    go.GetComponent<AnimalBox>().MoveToPosition = false;
                    // Undoes the mask settings made when the slide finished, on the sprite and the
                    // same children.
                    go.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                    if (go.GetComponent<Animator>() != null && go.name != "ribica")
                    {
                        go.GetComponent<Animator>().enabled = true;
                    }

                    if (go.transform.childCount != 0)
                    {
                        if (go.transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                        {
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                        }

                        if (go.transform.childCount > 1)
                        {
                            if (go.transform.GetChild(1).transform.childCount != 0)
                            {
                                if (go.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                                {
                                    go.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                                }
                            }

                            if (go.transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
                            {
                                go.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                            }
                        }
                    }

                    if (go.GetComponent<SpriteRenderer>() != null)
                    {
                        go.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                    }

                    // For "ribica" the Animator stays off and RibicaDelay turns it on 0.4 s later;
                    // the field keeps only the latest such object.
                    if (go.name == "ribica")
                    {
                        go.GetComponent<Animator>().enabled = false;
                        ribica = go;
                        Invoke("RibicaDelay", 0.4F);
                    }
                }
                finished.Clear();
                counter.GetComponent<CounterBio>().ResetCounter();
            }
            DeactivateSelected();

        }
    }

    /// <summary>
    /// Called by name through Invoke from the mismatch branch.
    /// </summary>
    void RibicaDelay()
    {
        ribica.GetComponent<Animator>().enabled = true;
    }

    float diff;
    public void ActivateShadowDelay()
    {
        // Cancels a pending fade first, so only one runs; this also stops any other coroutine on
        // this component.
        StopAllCoroutines();
        StartCoroutine(ActivateShodowAfter());
    }
    IEnumerator ActivateShodowAfter()
    {
        // After 0.4 s, senka is shown at zero alpha and fadeIn lets Update raise it.
        yield return new WaitForSeconds(0.4f);
        if (senka != null)
        {
            senka.GetComponent<SpriteRenderer>().enabled = true;
            senka.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
            fadeIn = true;
            senka.SetActive(true);
        }
    }
}
