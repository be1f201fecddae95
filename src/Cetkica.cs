/*
 * Drives a paint brush for a colouring mini-game, in which a palette colour is picked and then
 * applied to fields whose colours are checked against a target. SelectColor sets selektovanaBoja,
 * which stays -1 until a colour is picked. FillColorSprite paints a field with that colour and
 * calls CheckCorrection, which marks hint steps per field. When every field matches,
 * CheckCorrection sets finished, which blocks further fills and colour changes, and closes the
 * level. Show and Hide only set flags; Update moves the brush toward the matching target each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Cetkica : MonoBehaviour
{
    public UnityEvent onChangeColor;
    public UnityEvent onFieldFilled;

    public GameObject Leptir;

    /// <summary>
    /// Filled only when the picture is complete, from the 2D colliders under Leptir.
    /// </summary>
    PolygonCollider2D[] col;

    public MiniGameContrloller bojanka;

    public Vector3 originalPos;

    public SpriteRenderer vrh;

    /// <summary>
    /// vrhovi and bojeVrhova are indexed by palette id, so both arrays need an entry for every id
    /// passed to SelectColor.
    /// </summary>
    public Sprite[] vrhovi;
    public Color[] bojeVrhova;
    /// <summary>
    /// These four arrays are parallel and indexed by field, so they need the same length as
    /// poljaZaBojenje.
    /// </summary>
    public SpriteRenderer[] poljaZaBojenje;
    public Color[] ispravneBojeZaPolja;
    public int[] stepIDzaPolja;
    public int[] stepZaOdabirBoja;
    /// <summary>
    /// -1 means no colour has been picked yet; FillColorSprite ignores fills until SelectColor sets
    /// a real index.
    /// </summary>
    private int selektovanaBoja;

    private Vector3 hidePos;
    private Vector3 startPosition;

    private bool show;
    private bool hide;

    private float clickRange;
    private bool cetkicaSelected;
    private bool rotateRight;

    private Vector3 oldPosition;

    private bool fillEnabled;

    public UnityEvent onFinished;
    private bool finished;

    // Start is called before the first frame update
    void Start()
    {
        clickRange = .5f;
        // The scene placement becomes the hide target, so Hide returns the brush to where it
        // started.
        hidePos = transform.position;
        selektovanaBoja = -1;
        cetkicaSelected = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves at 5 world units per second; the equality test ends the motion because MoveTowards
        // lands exactly on the target.
        if (show && !hide) {
            transform.position = Vector3.MoveTowards(transform.position, originalPos, Time.deltaTime * 5);

            if (transform.position == originalPos) {
                show = false;
            }
        }
        else if (hide && !show) {
            transform.position = Vector3.MoveTowards(transform.position, hidePos, Time.deltaTime * 5);
            if (transform.position == hidePos) {
                hide = false;
            }
        }
    }

    public void Pressed() {
        // The z value is the camera-to-brush distance, so ScreenToWorldPoint lands the point on
        // the brush's own depth plane.
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        // Anchors the drag so that the first Draging call moves the brush by the pointer delta and
        // not from an earlier stale point.
        oldPosition = Camera.main.ScreenToWorldPoint(mousePos);
        startPosition = oldPosition;
    }

    public void ClickOnPalleteColor(int color)
    {
        if (cetkicaSelected)
        {
            SelectColor(color);
        }
    }

    public void ClickOnField(GameObject field)
    {
        // Nothing is painted when the touch ray returns the brush itself, so a press on the brush
        // does not fill the field behind it.
        if(TouchController.instance.Ray() != this.gameObject && !finished){
            Debug.Log("ZVUK ON FILL");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            onFieldFilled.Invoke();

            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 newPosition = Camera.main.ScreenToWorldPoint(mousePos);
            // The brush jumps to the pointer, offset 1 unit right and 2 units down.
            transform.position = newPosition + new Vector3(1, -2, 0);

            FillColorSprite(field.GetComponent<SpriteRenderer>());
        }
    }

    public void Draging() {

        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(mousePos);
        Vector3 diff = newPosition - oldPosition;
        // Only x and y follow the pointer, so the brush keeps its depth.
        diff.z = 0;
        transform.position += diff;
        oldPosition = newPosition;
    }

    public void SelectColor(int id)
    {
        Debug.Log("MENJA SE BOJA ZVUK <<<<");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COLOR_PICK);
        onChangeColor.Invoke();
        // The sound and onChangeColor still fire after the picture is finished; only the selection
        // itself is blocked.
        if (!finished)
        {
            selektovanaBoja = id;
            
            vrh.sprite = vrhovi[id];

            // Ids 0 to 5 each mark one fixed hint step; any other id marks none.
            switch (id)
            {
                case 0:
                    HintWithAssets.instance.SetStepDone(11);
                    break;
                case 1:
                    HintWithAssets.instance.SetStepDone(6);
                    break;
                case 2:
                    HintWithAssets.instance.SetStepDone(18);
                    break;
                case 3:
                    HintWithAssets.instance.SetStepDone(14);
                    break;
                case 4:
                    HintWithAssets.instance.SetStepDone(1);
                    break;
                case 5:
                    HintWithAssets.instance.SetStepDone(21);
                    break;
            }

            // A field that is not yet painted correctly loses its colour-choice step when the new
            // colour is not its correct one. For example, if field 2 needs red, its choice step is
            // done and blue is picked, stepZaOdabirBoja[2] is set back to not done.
            for (int i = 0; i < ispravneBojeZaPolja.Length; i++)
            {
                if (ispravneBojeZaPolja[i] != bojeVrhova[id] && HintWithAssets.instance.stepsDone[stepZaOdabirBoja[i]] && !HintWithAssets.instance.stepsDone[stepIDzaPolja[i]])
                {
                    HintWithAssets.instance.SetStepNotDone(stepZaOdabirBoja[i]);
                }
            }

        }

    }

    public void FillColorSprite(SpriteRenderer s)
    {
        // fillEnabled locks filling for 0.1 seconds, so further fill calls in that window are
        // ignored.
        if(selektovanaBoja != -1 && !fillEnabled&&!finished)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            s.color = bojeVrhova[selektovanaBoja];
            fillEnabled = true;

            CheckCorrection();
            StartCoroutine(DisableFillFor());
        }
    }

    IEnumerator DisableFillFor()
    {
        yield return new WaitForSeconds(.1f);
        fillEnabled = false;
    }

    private void CheckCorrection()
    {
        // Starts by assuming the picture is complete and clears the flag on any mismatch. Colours
        // are compared exactly, and fills only copy bojeVrhova entries, so each correct colour has
        // to equal one of those entries.
        finished = true;
        for(int i=0;i< poljaZaBojenje.Length; i++)
        {
            if (poljaZaBojenje[i].color != ispravneBojeZaPolja[i])
            {
                HintWithAssets.instance.SetStepNotDone(stepIDzaPolja[i]);
                finished = false;
            }
            else if (!HintWithAssets.instance.stepsDone[stepIDzaPolja[i]])
            {
                HintWithAssets.instance.SetStepDone(stepIDzaPolja[i]);
            }
        }

        if (finished)
        {
            finished = true;

            // Turns off the brush's 3D collider, so it stops receiving further touches.
            GetComponent<Collider>().enabled = false;

            onFinished.Invoke();

            // The 2-second close and the 2-second delayed sound are timed together.
            bojanka.CloseAfter(2);
            // Invoke looks up delaySound by its name string, so renaming that method stops the
            // sound without a compile error.
            Invoke("delaySound", 2f);

            // Requires the brush's parent to carry a Level component.
            transform.parent.GetComponent<Level>().FinishLevel();

            Destroy(bojanka.gameObject.GetComponent<BoxCollider>());

            // The 2D colliders under Leptir are disabled so that the fields can no longer be
            // clicked.
            col = Leptir.GetComponentsInChildren<PolygonCollider2D>();
            
            foreach (PolygonCollider2D c in col)
            {
                c.enabled = false;
            }
        }
    }

    void delaySound() {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }

    public void Show()
    {
        // Setting one flag clears the other, so Update runs exactly one movement; a call during a
        // motion reverses from the current position.
        show = true;
        hide = false;
    }

    public void Hide()
    {
        show = false;
        hide = true;
    }
}
