/*
 * Drives one draggable sprite in a sort-into-boxes game: the item can be picked, dragged with the
 * pointer and dropped on a box trigger whose name sets a box id. Dropping it in the box whose id
 * equals kutija sends the item to boxPosition and then finishPosition, adds it to the static
 * finished list and raises the counter. A wrong drop sends every finished item back to its start
 * and resets the counter. The static selected field holds the item currently picked across all
 * instances, and Update runs the scale pulse, both kinds of movement and the shadow fade each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Slovo : MonoBehaviour
{
    public UnityEvent OnReturnAllObjects;
    public UnityEvent OnRight;
    public UnityEvent OnWrong;
    public Transform boxPosition;
    public int kutija;
    public Vector3 finishPosition;
    public GameObject counter;
    public GameObject senka;

    private Vector3 startPosition;
    private Vector3 scaleUpSize;
    private Vector3 normalScaleSize;

    private bool scaleUp;
    private bool scaleDown;
    private bool scaleUpDown;

    private float speed;
    private float clickRange;
    public float clickRangePlus;

    /// <summary>
    /// Shared by all items: the item currently picked, and below it the items dropped in their
    /// correct box since the last wrong drop.
    /// </summary>
    public static GameObject selected;
    public static List<GameObject> finished;
    private bool fadeIn;
    private bool lerpToPosition;
    private Vector3 lerpPosition;
    private bool moveEnabled;
    private int toKutija;
    /// <summary>
    /// Set for a correct drop; moves by a fixed step toward boxPosition and then finishPosition,
    /// unlike the proportional lerpToPosition.
    /// </summary>
    private bool MoveToPosition;
    public void LerpDisable()
    {
        lerpToPosition = false;
    }
    /// <summary>
    /// Turns off the Inspector-assigned OnWrong listener at the given index, so later wrong drops
    /// skip it.
    /// </summary>
    public void OnWrongListener(int index)
    {
        OnWrong.SetPersistentListenerState(index, UnityEventCallState.Off);
    }
    // Start is called before the first frame update
    void Start()
    {
        toKutija = -1;
        moveEnabled = true;
        // Half-width of the square around the start in which Clicked accepts a press; with
        // clickRangePlus 0.2, clicks are accepted up to 0.7 units from the start on each axis.
        clickRange = 0.5f + clickRangePlus;
        startPosition = transform.position;
        lerpPosition = startPosition;
        // Each item's Start replaces the shared list and selection, so after all Starts they are
        // empty.
        finished = new List<GameObject>();
        selected = null;
        speed = 0;
        scaleUpSize = new Vector3(1.2f, 1.2f, 1f);
        normalScaleSize = transform.localScale;
    
    }


    void Update()
    {
        //scale up normalan
        if (scaleUp == true)
        {
            // speed is the Lerp factor and grows by frame time, and Lerp clamps it at 1, so the
            // target is reached within about one second, e.g. 60 frames at 60 fps. When
            // scaleUpDown is set, reaching either end starts the other, giving a pulse that lasts
            // until scaleUpDown is cleared.
            speed += Time.deltaTime;

            transform.localScale = Vector3.Lerp(transform.localScale, scaleUpSize, speed);
            if (transform.localScale == scaleUpSize)
            {
                speed = 0;
                scaleUp = false;
                if (scaleUpDown == true)
                {
                    scaleDown = true;
                }
            }
        }
        //scale down normalan
        else if (scaleDown == true)
        {
            speed += Time.deltaTime;

            transform.localScale = Vector3.Lerp(transform.localScale, normalScaleSize, speed);
            if (transform.localScale == normalScaleSize)
            {
                speed = 0;
                scaleDown = false;
                if (scaleUpDown == true)
                {
                    scaleUp = true;
                }
            }
        }

        if (lerpToPosition == true)
        {
            // Covers 13% of the remaining distance each frame, so it never overshoots; Unity's
            // approximate Vector3 equality lets the arrival test pass.
            transform.position = Vector3.Lerp(transform.position, lerpPosition, 0.13f);
            if (transform.position == lerpPosition)
            {
                if (lerpPosition == startPosition)
                {
                }

                else if (GetComponent<SpriteRenderer>() != null && GetComponent<Slovo>() != null)
                {
                    GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                    GetComponent<Slovo>().lerpPosition = transform.parent.TransformPoint(GetComponent<Slovo>().finishPosition); ;
                }
                if (transform.position == lerpPosition)
                {
                    lerpToPosition = false;
                }
            }
        }

        if (MoveToPosition == true)
        {
            // Moves 0.003 units per frame whatever the frame time, e.g. 0.3 units take 100 frames.
            transform.position = Vector3.MoveTowards(transform.position, lerpPosition, 0.003f);
            if (transform.position == lerpPosition)
            {
                if (gameObject != null)
                {
                    // On arrival the sprite and the same child slots reset in KutijaClick are set
                    // to show outside the mask. The target then becomes finishPosition and the
                    // move continues until that point is reached.
                    GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                    if(transform.childCount != 0)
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
                    
                    GetComponent<Slovo>().lerpPosition = transform.parent.TransformPoint(GetComponent<Slovo>().finishPosition);
                }
                if (transform.position == lerpPosition)
                {
                    MoveToPosition = false;
                }
            }
        }
        if (senka != null)
        {
            // The shadow stays hidden while this item is the selected one.
            if (gameObject == selected)
            {
                senka.SetActive(false);
            }
        }

        if (fadeIn)
        {
            Color c = senka.GetComponent<SpriteRenderer>().color;
            // Alpha rises by 0.1 per frame, so a fade from 0 takes 10 frames.
            c.a = c.a + 0.1f;
            senka.GetComponent<SpriteRenderer>().color = c;
            if (senka.GetComponent<SpriteRenderer>().color.a >= 1f)
            {
                fadeIn = false;
            }
        }
    }
    public void Pressed()
    {
        // deaktiviranje selected odje je selected sa starim 5
        DeactivateSelected();
        //selected paljenjem novog
        scaleUpDown = false;
        // Starts a single scale-up with no pulse, and cancels both movements so the item stays
        // under the pointer.
        scaleUp = true;
        scaleDown = false;
        //prekidanje delay rekacije
        lerpToPosition = false;
        MoveToPosition = false;
        
        if (senka != null)
        {
            senka.SetActive(false);
        }
    }
    public void Relesed()
    {
        scaleDown = true;
        scaleUp = false;

        // Only an item with moveEnabled set starts the lerp back to its start; ToKutija clears
        // that flag.
        if (moveEnabled == true)
        {
            lerpPosition = startPosition;
            lerpToPosition = true;
            Debug.Log("released");
        }

        // If the pointer was released over a box trigger, the drop is judged now, and that can
        // replace lerpPosition with boxPosition.
        if (toKutija != -1)
        {
            ToKutija(toKutija);
        }

        // Checked after the drop, so a correct drop, which set lerpPosition to boxPosition, keeps
        // the shadow hidden. Any other release fades the shadow back in after a delay.
        if (lerpPosition == boxPosition.position)
        {
            if(senka != null)
            {
                senka.SetActive(false);
            }
        }
        else
        {
            if(senka != null)
            {
                ActivateShadowDelay();
            }
               
        }
    }

    public void Clicked()
    {
        // Accepts a click only when the item lies strictly inside the clickRange square around its
        // start, so an item away from its start does not start the pulse.
        if(transform.position.x > startPosition.x - clickRange)
        {
            if (transform.position.x < startPosition.x + clickRange)
            {
                if (transform.position.y > startPosition.y - clickRange)
                {
                    if (transform.position.y < startPosition.y + clickRange)
                    {
                        //clickable
                        // scale normalan
                        scaleUpDown = true;
                        scaleUp = true;
                        GetComponent<SpriteRenderer>().sortingOrder = 19;
                        selected = gameObject;

                    }
                }
            }
        }

    }
    public void Move()
    {
        if (moveEnabled == true)
        {
            // ScreenToWorldPoint takes z as the distance from the camera, so passing the z gap
            // keeps the item at its current depth while x and y follow the pointer.
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 worldPosition = Camera.main.ScreenToWorldPoint(pos);
            transform.position = worldPosition;
        }
        if (senka != null)
        {
            senka.SetActive(false);
        }
    }

    public void DeactivateSelected()
    {
        if (selected != null)
        {
            // This reads this item's own lerpPosition, while the changes below act on the selected
            // item; sortingOrder 3 replaces the 19 set in Clicked.
            if (lerpPosition == startPosition)
            {
                if (selected.GetComponent<Slovo>().senka != null)
                {
                    selected.GetComponent<Slovo>().senka.SetActive(true);
                }
            }
            selected.GetComponent<SpriteRenderer>().sortingOrder = 3;
            selected.GetComponent<Slovo>().moveEnabled = true;
            selected.GetComponent<Slovo>().scaleUpDown = false;
            selected.GetComponent<Slovo>().scaleUp = false;
            selected.GetComponent<Slovo>().scaleDown = true;
            selected = null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Box ids come from exact trigger names: kutijaEgipat gives 3, kutijaGrcka 1, kutijaRim 2
        // and Kutija 1; any other trigger leaves toKutija unchanged.
        if (other.gameObject.name.Equals("kutijaEgipat"))
        {
           
            toKutija = 3;
        }
        else if (other.gameObject.name.Equals("kutijaGrcka"))
        {
            
            toKutija = 1;
        }
        else if (other.gameObject.name.Equals("kutijaRim"))
        {
            
            toKutija = 2;
        }
        else if (other.gameObject.name.Equals("Kutija"))
        {
            
            toKutija = 1;
            Debug.Log("TOKUTIJA");
        }
    }
    

    void OnTriggerExit(Collider other)
    {
        // Leaving any of the four boxes sets toKutija to -1, which Relesed reads as no drop.
        if (other.gameObject.name.Equals("kutijaEgipat") || other.gameObject.name.Equals("kutijaGrcka") || other.gameObject.name.Equals("kutijaRim") || other.gameObject.name.Equals("Kutija"))
        {
            toKutija = -1;
            Debug.Log("TOKUTIJA");
        }
    }

    public void ToKutija(int id)
    {
        selected = gameObject;
        // Clearing moveEnabled keeps a later release from sending the item back to its start.
        moveEnabled = false;
        KutijaClick(id);
    }
    public void KutijaClick(int id)
    {
        if (selected != null)
        {
            // A drop through the triggers is correct when the box id equals the item's kutija,
            // e.g. kutija 2 matches only kutijaRim. The item's collider is then disabled so it
            // can't be picked again.
            if (selected.GetComponent<Slovo>().kutija == id)
            {
                Debug.Log("IDE U KUTIJU ZVUK");

                //onRight
                OnRight.Invoke();
                selected.GetComponent<Collider>().enabled = false;
                selected.GetComponent<Slovo>().lerpPosition = selected.GetComponent<Slovo>().boxPosition.position;
                selected.GetComponent<Slovo>().MoveToPosition = true;
                finished.Add(selected);

                counter.GetComponent<Counter>().IncriseCounter();
            }
            else
            {
                Debug.Log("RETURN ALL OBJECTS");

                //onWrong
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
                // On a wrong drop every finished item is sent back and made draggable again. The
                // dropped item itself is not in finished and returns through the lerp started in
                // Relesed.
                OnReturnAllObjects.Invoke();
                foreach (GameObject g in finished)
                {
                    if (g.GetComponent<Slovo>().senka != null)
                    {
                        g.GetComponent<Slovo>().ActivateShadowDelay();
                    }

                    g.GetComponent<Collider>().enabled = true;
                    g.GetComponent<Slovo>().moveEnabled = true;
                    g.GetComponent<Slovo>().lerpPosition = g.GetComponent<Slovo>().startPosition;
                    g.GetComponent<Slovo>().lerpToPosition = true;
                    Debug.Log("TEST<<<<<");
                    g.GetComponent<Slovo>().MoveToPosition = false;
                    // Mask interaction goes back to None on the item and on the same child slots
                    // that MoveToPosition changed on arrival.
                    g.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                    if (g.transform.childCount != 0)
                    {
                        if (g.transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                        {
                            g.transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                        }
                        if (g.transform.childCount > 1)
                        {
                            if (g.transform.GetChild(1).transform.childCount != 0)
                            {
                                if (g.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                                {
                                    g.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                                }
                            }
                            
                            if (g.transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
                            {
                                g.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                            }
                        }
                    }
                    

                }

                OnWrong.Invoke();
                // Clearing finished after the loop and resetting the counter make the next correct
                // drop count from zero.
                finished.Clear();
                counter.GetComponent<Counter>().ResetCounter();
            }
            
            // Runs on both outcomes to clear selected and shrink the item back.
            DeactivateSelected();
        }
    }

    public void ActivateShadowDelay()
    {
        // StopAllCoroutines ends any pending shadow delay on this item, so repeated calls restart
        // the 0.4 s wait instead of stacking.
        StopAllCoroutines();
        StartCoroutine(ActivateShodowAfter());
    }

    IEnumerator ActivateShodowAfter()
    {
        yield return new WaitForSeconds(0.4f);
        // The alpha is set to 0 before the shadow is shown, so the fade in Update goes from
        // invisible to opaque.
        senka.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
        fadeIn = true;
        senka.SetActive(true);
    }
    
}
