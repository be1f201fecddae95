/*
 * Holds four behaviours for safe and puzzle mini-games. MovePeaces pieces rotate 90 degrees on a
 * click that does not move the pointer, follow the pointer while dragged, and lock onto a 2D
 * trigger with their own name, raising a static counter. CallAnimationPuzzleGame polls that
 * counter, and at 4 it closes the puzzle and finishes its parent's Level. KeyIsClicked defers a
 * Level finish to the next Update. RotateOnMouseClick opens a keypad with a style pointer, and
 * once its static counter reaches 1 it opens the safe and shows the key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class CallAnimationPuzzleGame : MonoBehaviour
{
    public GameObject puzzle, door;

    void Update()
    {
        // Raising the counter to 5 afterwards keeps this block from running again.
        if(MovePeaces.counter == 4)
        {
            puzzle.GetComponent<Animator>().Play("toBack");
            DeactivateWithDelay();
            transform.parent.GetComponent<Level>().FinishLevel();
            MovePeaces.counter++;
        }
        
    }
    public void DeactivateWithDelay()
    {
        StartCoroutine(DeactivateAfter());
    }
    IEnumerator DeactivateAfter()
    {
        yield return new WaitForSeconds(1f);
        puzzle.transform.parent.gameObject.SetActive(false);
    }
}
public class MovePeaces : MonoBehaviour
{
    private Vector3 distance;
    private Ray position;
    private string rotationZ;
    public static int counter = 0;
    private string pieceStatus = string.Empty;
    private int t = 0;
    float distance1 = 5.1f;


    // Start is called before the first frame update
    void Start()
    {
    }
    private void OnMouseDown()
    {
        position = Camera.main.ScreenPointToRay(Input.mousePosition);
       
    }
    void OnMouseUp()
    {      
        // A click rotates only if the pointer ray at release exactly equals the ray taken at
        // press, which means the pointer did not move.
        if ((Camera.main.ScreenPointToRay(Input.mousePosition)).Equals(position)&& pieceStatus != "locked")
        {
            // The angle comes from t, not the current rotation: the first tap sets 90, the next
            // 180, and t keeps growing past 360.
            transform.eulerAngles = new Vector3(0f, 0f, t + 90);
            t += 90;
            rotationZ = transform.localEulerAngles.z.ToString();
        }
        
    }
    void OnMouseDrag()
    {
        if (pieceStatus != "locked")
        {
            // Pieces follow the pointer at a fixed distance of 5.1 from the camera.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance1);
            Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            transform.position = objPosition;
        }
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // A piece matches a slot with the same name and snaps onto it.
        if (other.gameObject.name == gameObject.name)
        {
            transform.position = other.gameObject.transform.position;
            counter++;
            pieceStatus = "locked";
        }
        // The count is tested on every trigger entry, whether or not it matched.
        if (counter == 4)
        {
            transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
            transform.parent.parent.GetComponent<Animator>().SetTrigger("KeyPadClose");
        }
 
    }
}

/// <summary>
/// When the static flag is set, FinishLevel is called once on the next Update and the flag is cleared.
/// </summary>
public class KeyIsClicked : MonoBehaviour
{
    public static bool keyIsClicked = false;
    public GameObject finish;

    void Update()
    {
        if (keyIsClicked)
        {
            keyIsClicked = false;
            finish.GetComponent<Level>().FinishLevel();
        }
    }
   /// <summary>
   /// Only sets the flag; any KeyIsClicked instance clears it on its next Update.
   /// </summary>
   public void OpenDoorOnClick()
    {
        keyIsClicked = true;
    }
}

public class RotateOnMouseClick : MonoBehaviour
{
    public Transform pointer;
    public GameObject safe;
    public GameObject background;
    public Sprite safeOpen;
    public GameObject key1;
    public GameObject key2;
    private SpriteRenderer sr;
    /// <summary>
    /// Static, so Check calls on every keypad button add to one count that Update reads.
    /// </summary>
    private static int counter = 0;

    private string[] styles = new string[8] { "Gothic", "Baroque", "Classicism", "Impressionism", "Renaissance", "Cubism", "Realism", "Pop - art"};
    /// <summary>
    /// Check records, at the matching style's index, the name of the button whose style matched.
    /// </summary>
    private string[] styles2= new string[8];

    void Start()
    {
        sr = safe.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Opens the safe once: the counter moves to 2 here, so this block does not run again.
        if (counter == 1)
        {
            counter = 2;
            background.SetActive(false);        
            transform.parent.GetComponent<Animator>().SetTrigger("KeyPadClose");
            sr.sprite = safeOpen;
            pointer.gameObject.SetActive(false);
            key1.gameObject.SetActive(true);
            transform.parent.GetComponent<BoxCollider>().enabled = false;
        }
        // This block runs in the same frame as the opening, since the counter is now 2. It also
        // runs on every frame in which key1's BoxCollider is disabled, each time raising the
        // counter and calling EnableChilds.
        if (counter == 2 || key1.GetComponent<BoxCollider>().enabled == false)
        {
            Debug.Log(transform.name + " aktiviran key 1");
            counter++;
            transform.parent.GetComponent<ChildColliderController>().EnableChilds();
        }


    }
    public void Klik()
    {
        transform.parent.GetComponent<Animator>().SetTrigger("KeyPadOpen");
        background.SetActive(true);
        pointer.gameObject.SetActive(true);
    }
    public void Close()
    {
        background.SetActive(false);
        pointer.gameObject.SetActive(false);
        transform.parent.GetComponent<Animator>().SetTrigger("KeyPadClose");
    }
    public void Check(string name)
    {
        // The pointer is turned toward this button: a direction of (0, 1) gives 90 degrees about
        // the z axis.
        Vector2 direction = transform.position - pointer.transform.position;

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion rotate = Quaternion.AngleAxis(angle, Vector3.forward);
        pointer.transform.rotation = rotate;
        // The loop stops at the first style that does not match. Only a name of "Gothic" raises
        // the counter, and it does so once per call; any other name breaks the loop at index 0.
        for (int i = 0; i < styles.Length; i++)
        {
            if (name.Equals(styles[i]))
            {
                styles2[i] = transform.name;
                counter++;
            }
            else
            {
                break;
            }
        }
    }
}
