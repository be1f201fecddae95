/*
 * A rotatable dial is turned by dragging and snapped to the overlapped slot on release; it must
 * pick slots in a fixed sequence. Press stores an angle offset that OnDrag uses so the dial turns
 * from where it was grabbed. Release reads the overlapped object from rotateCheck's
 * OnTriggerEnterEvent, snaps to a 45 degree step by the name of its first child, and locks input.
 * After 0.4 seconds Check compares that name with nextGem: a match enables its mask and advances
 * the sequence, a mismatch calls ResetSafe. Once every mask is enabled, FinishDelay opens the
 * sealed object and Update fades the sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SefRotate : MonoBehaviour
{
    public UnityEvent onRestart;
    public UnityEvent onFinish;
    public UnityEvent onCorrect;
    public GameObject rotateCheck;
    /// <summary>
    /// One mask per slot; all enabled means the sequence is complete.
    /// </summary>
    public SpriteMask[] masks;
    /// <summary>
    /// Slot colliders; each is expected to have child 0 with a SpriteMask, read without null checks
    /// in Check.
    /// </summary>
    public BoxCollider[] colliders;
    public BoxCollider background;
    public Level lvl;
    public Animator anim;
    public GameObject Papir;
    public GameObject OpenSef;
    public Animator PapirAnim;

    /// <summary>
    /// Fade lists are driven frame by frame in Update while transp is true.
    /// </summary>
    public SpriteRenderer[] FadeIn;
    public SpriteRenderer[] FadeOut;

    private bool finish = false;
    bool transp = false;
    private Camera myCam;
    private Vector3 screenPos;
    private float angleOffset;

    /// <summary>
    /// Name of the slot child that must be chosen next; Start overwrites any Inspector value with
    /// Red.
    /// </summary>
    public string nextGem;

    void Start ()
    {
        nextGem = "Red";
        myCam = Camera.main;
	}

    public void ClearOnTrigger()
    {
        rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj = null;
    }

    public void ActivateListenerOnCorrect(int index)
    {
        onCorrect.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void DeactivateListenerOnCorrect(int index)
    {
        onCorrect.SetPersistentListenerState(index, UnityEventCallState.Off);
    }


    private void OnMouseDown()
    {
        Press();
    }

    private void OnMouseUp()
    {
        Release();
    }

    /// <summary>
    /// Stores the difference between the dial's current angle and the pointer's angle around the
    /// dial's screen position. With the dial at 0 and the pointer at 30 degrees the offset is -30.
    /// </summary>
    public void Press()
    {
        screenPos = myCam.WorldToScreenPoint(transform.position);
        Vector3 vec3 = Input.mousePosition - screenPos;
        angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(vec3.y, vec3.x)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Rotation is the pointer angle plus the stored offset; continuing the example, moving the
    /// pointer to 90 degrees turns the dial to 60.
    /// </summary>
    public void OnDrag()
    {
        Vector3 vec3 = Input.mousePosition - screenPos;
        float angle = (Mathf.Atan2(vec3.y, vec3.x)) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);
    }

    /// <summary>
    /// Release without an overlapped slot leaves the dial where it was dragged.
    /// </summary>
    public void Release()
    {
        Debug.Log("Proso");
        if (rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
            // Input stays off until Check runs 0.4 seconds later.
            GetComponent<CircleCollider2D>().enabled = false;
            foreach (BoxCollider c in colliders)
            {
                c.enabled = false;
            }
            background.enabled = false;

            // Snaps by the child's name in 45 degree steps: Red 0, Pink 45, Blue 90, Green 135,
            // Orange -180, Purple -135, Yellow -90, Cyan -45; any other name gives 0.
            switch (rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.transform.GetChild(0).name)
            {
                case "Red":
                    {
                        transform.rotation = Quaternion.identity;
                        break;
                    }
                case "Cyan":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, -45);
                        break;
                    }
                case "Yellow":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, -90);
                        break;
                    }
                case "Purple":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, -135);
                        break;
                    }
                case "Orange":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, -180);
                        break;
                    }
                case "Green":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, 135);
                        break;
                    }
                case "Blue":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, 90);
                        break;
                    }
                case "Pink":
                    {
                        transform.rotation = Quaternion.Euler(0, 0, 45);
                        break;
                    }
                default:
                    {
                        transform.rotation = Quaternion.identity;
                        break;
                    }
            }

            StartCoroutine(Check());
        }
    }

    /// <summary>
    /// Restores input first: a slot collider comes back only if its mask is still disabled, so
    /// finished slots stay unclickable.
    /// </summary>
    IEnumerator Check()
    {
        yield return new WaitForSeconds(0.4f);
        GetComponent<CircleCollider2D>().enabled = true;
        background.enabled = true;
        foreach (var col in colliders)
        {
            if (col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled == false)
            {
                col.enabled = true;
            }
            else
            {
                col.enabled = false;
            }
        }

        Debug.Log("Pre");

        // The collider loop above ran before this match, so the matched slot is re-enabled there
        // and disabled again here.
        if (nextGem == rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.transform.GetChild(0).name)
        {
            rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.transform.GetChild(0).GetComponent<SpriteMask>().enabled = true;
            rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
            rotateCheck.GetComponent<OnTriggerEnterEvent>().otherObj = null;
            CheckGems();
            onCorrect.Invoke();

            Debug.Log("OVDE IDE ZVUK KAD JE TACNO");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);

            // Sequence runs Red, Yellow, Pink, Blue, Cyan, Green, Purple, Orange; Orange has no
            // case, so nextGem stays Orange afterwards.
            switch (nextGem)
            {
                case "Red":
                    {
                        nextGem = "Yellow";
                        break;
                    }
                case "Yellow":
                    {
                        nextGem = "Pink";
                        break;
                    }
                case "Pink":
                    {
                        nextGem = "Blue";
                        break;
                    }
                case "Blue":
                    {
                        nextGem = "Cyan";
                        break;
                    }
                case "Cyan":
                    {
                        nextGem = "Green";
                        break;
                    }
                case "Green":
                    {
                        nextGem = "Purple";
                        break;
                    }
                case "Purple":
                    {
                        nextGem = "Orange";
                        break;
                    }
            }


        }
        else
        {
            ResetSafe();
        }
    }

    /// <summary>
    /// finish is true only if every mask is enabled, stopping at the first disabled one.
    /// </summary>
    void CheckGems()
    {
        foreach (var obj in masks)
        {
            if (obj.enabled)
                finish = true;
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

    /// <summary>
    /// Locks input and fires onFinish at once, then after 1.3 seconds activates OpenSef and starts
    /// the fade, and after 2 more seconds turns the FadeOut renderers off.
    /// </summary>
    IEnumerator FinishDelay()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        Debug.Log("Level Finished");
        background.enabled = false;
        PapirAnim.SetBool("Front", false);
        Destroy(Papir.GetComponent<BoxCollider>());

        GetComponent<CircleCollider2D>().enabled = false;

        onFinish.Invoke();

        yield return new WaitForSeconds(1.3f);

        OpenSef.SetActive(true);

        Debug.Log("OTVARA SE SEF ZVUK <<<<");

        transp = true;
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SAFE_OPENING);

        yield return new WaitForSeconds(2f);
        foreach (var var in FadeOut)
        {
            var.enabled = false;
        }
    }

    /// <summary>
    /// Color alpha runs from 0 to 1, so each frame moves it by 0.04; from 0 a FadeIn sprite reaches
    /// full opacity in 25 frames, at a speed tied to the frame rate.
    /// </summary>
    void Update()
    {
        if (transp)
        {
            for (int i = 0; i < FadeIn.Length; i++)
            {
                Color temp = FadeIn[i].color;
                temp.a += 0.04f;
                FadeIn[i].color = temp;
                if (temp.a >= 255)
                {
                    transp = false;
                }
            }

            for (int i = 0; i < FadeOut.Length; i++)
            {
                Color temp = FadeOut[i].color;
                temp.a -= 0.04f;
                FadeOut[i].color = temp;
            }
        }

    }

    /// <summary>
    /// Wrong choice: error sound, onRestart, all masks off, all slot colliders on, and the sequence
    /// restarts at Red.
    /// </summary>
    public void ResetSafe()
    {
        Debug.Log("Ovde ide zvuk kad se pogresi");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        onRestart.Invoke();
        foreach (var obj in masks)
        {
            obj.enabled = false;
        }
        foreach (BoxCollider c in colliders)
        {
            c.enabled = true;
        }
        nextGem = "Red";
    }

    /// <summary>
    /// Same reset without the error sound and without re-enabling slot colliders.
    /// </summary>
    public void ResetSafeHint()
    {
        Debug.Log("Ovde ide zvuk kad se pogresi <<<<");
        onRestart.Invoke();
        nextGem = "Red";
        foreach (var obj in masks)
        {
            obj.enabled = false;
        }
    }
}
