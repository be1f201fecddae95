/*
 * Makes a sprite item that can be dragged and dropped into one of several boxes. The caller drives
 * it through Pressed, Move and Relesed, trigger colliders record which box it overlaps, and
 * KutijaClick compares that box with the item's kutija id. A correct drop turns off the collider,
 * slides the item into its box, adds it to the shared finished list and raises the counter. A
 * wrong drop sends every finished item back to its start and resets the counter. Update runs the
 * scale pulse and the two movement modes from flags that these calls set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slovo1 : MonoBehaviour {

    public Transform boxPosition;
    public int kutija;
    public Vector3 finishPosition;
    public GameObject counter;

    /// <summary>
    /// Captured in Start; it is both the home point for glides back and the centre of the Clicked
    /// hit square.
    /// </summary>
    private Vector3 startPosition;
    private Vector3 scaleUpSize;
    /// <summary>
    /// Taken from the scale set in the scene, so scaling down restores that scale rather than
    /// (1,1,1).
    /// </summary>
    private Vector3 normalScaleSize;

    private bool scaleUp;
    private bool scaleDown;
    /// <summary>
    /// When set, scaleUp and scaleDown hand over to each other as each finishes, giving a
    /// continuous pulse; otherwise one scale step runs and stops.
    /// </summary>
    private bool scaleUpDown;

    /// <summary>
    /// Elapsed time of the current scale step, used as the Lerp factor; once it reaches 1, Lerp
    /// returns the target exactly and the step ends.
    /// </summary>
    private float speed;

    private float clickRange;

    /// <summary>
    /// Shared by all instances, so at most one item is selected at a time.
    /// </summary>
    public static GameObject selected;

    /// <summary>
    /// Items already placed in their correct box, shared by all instances; each instance's Start
    /// replaces it with a new empty list.
    /// </summary>
    public static List<GameObject> finished;

    private bool lerpToPosition;
    /// <summary>
    /// Target for both movement modes; written by Relesed, KutijaClick and the arrival steps in
    /// Update.
    /// </summary>
    private Vector3 lerpPosition;
    /// <summary>
    /// False while a box is handling the item, which blocks Move and the glide home in Relesed.
    /// </summary>
    private bool moveEnabled;

    /// <summary>
    /// Box id of the trigger currently overlapped, or -1 when none.
    /// </summary>
    private int toKutija;

    /// <summary>
    /// Fixed-speed slide into a box, unlike the eased glide of lerpToPosition.
    /// </summary>
    private bool MoveToPosition;

    void Start () {
        toKutija = -1;
        moveEnabled = true;
        clickRange = 0.5f;
        startPosition = transform.position;
        finished = new List<GameObject>();
        selected = null;
        speed = 0;
        scaleUpSize = new Vector3(1.2f, 1.2f, 1);
        normalScaleSize = transform.localScale;
    }
	
	void Update () {
		if(scaleUp){
            speed += Time.deltaTime;
            // The factor grows every frame, so the steps get larger and the target is hit once
            // speed reaches 1, about one second in.
            transform.localScale = Vector3.Lerp(transform.localScale, scaleUpSize, speed);
            if(transform.localScale == scaleUpSize){
                speed = 0;
                scaleUp = false;
                if(scaleUpDown == true){
                    scaleDown = true;
                }
            }
        }else if(scaleDown){
            speed += Time.deltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, normalScaleSize, speed);
            if(transform.localScale == normalScaleSize){
                speed = 0;
                scaleDown = false;
                if(scaleUpDown == true){
                    scaleUp = true;
                }
            }
        }
        if(lerpToPosition){
            // Covers 13% of the remaining distance each frame, so it slows near the target;
            // Vector3 == compares approximately, which lets the loop end.
            transform.position = Vector3.Lerp(transform.position, lerpPosition, 0.13f);
            if(transform.position == lerpPosition){
                // On arrival, an item that also has a Slovo component is masked and retargeted to
                // finishPosition in its parent's space; if that point differs, the glide goes on
                // until the second check below sees it reached.
                if(GetComponent<SpriteRenderer>()!=null && GetComponent<Slovo>()!=null){
                    GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                    GetComponent<Slovo1>().lerpPosition = transform.parent.TransformPoint(GetComponent<Slovo1>().finishPosition);
                }
                if(transform.position == lerpPosition){
                    lerpToPosition = false;
                }
            }
        }

        if(MoveToPosition){
            // Moves 0.003 units per frame whatever the frame time; for example, 0.3 units takes
            // 100 frames.
            transform.position = Vector3.MoveTowards(transform.position, lerpPosition, 0.003f);
            if(transform.position == lerpPosition){
                // On arrival, masks the item, its first child, its second child and that child's
                // first child, then retargets to finishPosition in the same way as the glide.
                if(gameObject!=null){
                    GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                    if(transform.childCount!=0){
                        if(transform.GetChild(0).GetComponent<SpriteRenderer>()!=null){
                            transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                        }
                        if(transform.childCount>1){
                            if(transform.GetChild(1).transform.childCount!=0)
                                if(transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>()!=null)
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                            if(transform.GetChild(1).GetComponent<SpriteRenderer>()!=null)
                                    transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                        }
                    }
                    GetComponent<Slovo1>().lerpPosition = transform.parent.TransformPoint(GetComponent<Slovo1>().finishPosition);
                }
                if(transform.position == lerpPosition){
                    MoveToPosition = false;
                }
            }
        }
    }

    public void Pressed(){
        // Ends any other item's pulse first, then plays one scale-up with no pulse and freezes
        // both movement modes while the item is held.
        DeactivateSelected();
        scaleUpDown = false;
        scaleUp = true;
        scaleDown = false;
        lerpToPosition = false;
        MoveToPosition = false;
    }
    public void Relesed(){
        scaleDown = true;
        scaleUp = false;
        // Started before ToKutija runs: ToKutija turns moveEnabled off, and a wrongly dropped item
        // relies on this glide to return home, while a correct drop has its lerpPosition
        // overwritten with the box position.
        if (moveEnabled) {
            lerpPosition = startPosition;
            lerpToPosition = true;
        }
        if(toKutija != -1){
            ToKutija(toKutija);
        }
    }
    public void Clicked(){
        // Selects only when the item lies strictly within clickRange of its start on both axes;
        // with start (2,3), position (2.4,3.1) selects and (2.5,3) does not.
        if(transform.position.x > startPosition.x - clickRange){
            if(transform.position.x < startPosition.x + clickRange){
                if(transform.position.y > startPosition.y - clickRange){
                    if(transform.position.y < startPosition.y + clickRange){
                        scaleUpDown = true;
                        scaleUp = true;
                        selected = gameObject;
                    }
                }
            }
        }
    }
    public void Move(){
        if(moveEnabled){
            // The z value is the distance from the camera to the item's plane, so the converted
            // point keeps the item's depth; item z 0 and camera z -10 give 10.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 mouse = Camera.main.ScreenToWorldPoint(mousePosition);
            transform.position = mouse; 
        }
    }
    public void DeactivateSelected(){
        // Restores the selected item, which may be another instance, to movable, non-pulsing and
        // scaling back down.
        if(selected != null){
            selected.GetComponent<Slovo1>().moveEnabled = true;
            selected.GetComponent<Slovo1>().scaleUpDown = false;
            selected.GetComponent<Slovo1>().scaleUp = false;
            selected.GetComponent<Slovo1>().scaleDown = true;
            selected = null;
        }
    }

    void OnTriggerEnter (Collider other) {
        // Names of the box colliders map to box ids; two names share id 1, and any other collider
        // leaves the id unchanged.
        if(other.gameObject.name.Equals("kutijaEgipat")){
            toKutija = 3;
        }else if(other.gameObject.name.Equals("kutijaGrcka")){
            toKutija = 1;
        }else if(other.gameObject.name.Equals("kutijaRim")){
            toKutija = 2;
        }else if(other.gameObject.name.Equals("Kutija")){
            toKutija = 1;
        }
    }
    void OnTriggerExit(Collider other) {
        // Leaving any of the four boxes clears the id, even if another box is still overlapped.
        if(other.gameObject.name.Equals("kutijaEgipat") || other.gameObject.name.Equals("kutijaGrcka") || other.gameObject.name.Equals("kutijaRim") || other.gameObject.name.Equals("Kutija")){
            toKutija = -1;
        }
    }
    public void ToKutija(int id){
        // Makes this item the selection, so KutijaClick judges it rather than whatever was
        // selected before.
        selected = gameObject;
        moveEnabled = false;
        KutijaClick(id);
    }
    public void KutijaClick(int id){
        if(selected != null){
            // Correct box: the item stops taking hits, slides to boxPosition at fixed speed and
            // joins finished.
            if(selected.GetComponent<Slovo1>().kutija == id){
                selected.GetComponent<Collider>().enabled = false;
                selected.GetComponent<Slovo1>().lerpPosition = selected.GetComponent<Slovo1>().boxPosition.transform.position;
                selected.GetComponent<Slovo1>().MoveToPosition = true;
                finished.Add(selected);
                counter.GetComponent<Counter>().IncriseCounter();
            } else{
                // Wrong box: every item placed so far goes back to its start with its collider,
                // movement and masks restored; the dropped item is not in the list and returns
                // through the glide begun in Relesed.
                foreach(GameObject word in finished){
                    word.GetComponent<Collider>().enabled = true;
                    word.GetComponent<Slovo1>().moveEnabled = true;
                    word.GetComponent<Slovo1>().lerpPosition = word.GetComponent<Slovo1>().startPosition;
                    word.GetComponent<Slovo1>().lerpToPosition = true;
                    word.GetComponent<Slovo1>().MoveToPosition = false;
                    word.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                    if(word.transform.childCount!=0){
                        if(word.transform.GetChild(0).GetComponent<SpriteRenderer>()!=null){
                            word.transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                        }
                        if(word.transform.childCount>1){
                            if(word.transform.GetChild(1).transform.childCount!=0)
                                if(word.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>()!=null)
                                    word.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                            if(word.transform.GetChild(1).GetComponent<SpriteRenderer>()!=null)
                                    word.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                        }
                    }
                }
                finished.Clear();
                counter.GetComponent<Counter>().ResetCounter();
            }
            // Runs in both cases and also turns moveEnabled back on for the dropped item.
            DeactivateSelected();
        }
    }
}
