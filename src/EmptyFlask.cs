/*
 * ChangeSprite receives a mixed colour from ColorsMixer, shows the matching child, stores its name
 * in OnTriggerEnterEvent.otherName and enables dragging. A release without a drag arms a one-shot
 * click, which Update raycasts. If the click hits targets[counter], Correct checks the name, fills
 * the target, resets the flask and mixer, and then reveals the next target or finishes the level.
 */
using UnityEngine;

public class EmptyFlask : MonoBehaviour
{
    public GameObject colorsMixer;
    public GameObject[] targets;
    private Vector3 startPos;
    private bool draging;
    private float pomeraj;
    private Transform currentColor;
    private bool interactionEnabled;
    private bool listenForClick;
    /// <summary>
    /// Index of the target now expected; it only grows, in Correct.
    /// </summary>
    private int counter;

    void Start()
    {
        startPos = transform.position;
        pomeraj = 0.3f;
    }

    void Update()
    {
        if(listenForClick && Input.GetMouseButtonDown(0))
        {
            GameObject hit = RaycastFunct2DCamera(Input.mousePosition);
            if(hit == targets[counter])
            {
                Correct();
            }

            // Only the first press after arming is checked, and the flag drops whether or not the
            // hit matched.
            listenForClick = false;
        }
    }

    GameObject RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 90.71f);

        // The ray reaches 30 units; a miss returns null, which never equals a target.
        if (Physics.Raycast(ray, out hit, 30))
        {
            return hit.transform.gameObject;
        }
        return null;
    }

    public void Relese()
    {
        // A drag never arms the click, and neither does a release before a mix is loaded.
        if (interactionEnabled && !draging)
        {
            listenForClick = true;
        }
        
        ResetPosition();
    }

    public void Correct()
    {
        // A wrong mix leaves counter and the flask unchanged, so the player can keep trying the
        // same target.
        if (targets[counter].name.Equals(gameObject.GetComponent<OnTriggerEnterEvent>().otherName))
        {
            targets[counter].transform.GetChild(0).gameObject.SetActive(true);
            counter++;
            ResetFlask();
            // The next target is revealed. Once the last target is filled, the level ends.
            if (counter < targets.Length)
            {
                targets[counter].SetActive(true);
            }
            else
            {
                transform.parent.GetComponent<Level>().FinishLevel();
            }
        }
    }

    public void ResetFlask()
    {
        // Returning the mixer's counter to 0 lets ColorsMixer accept a new first colour.
        colorsMixer.GetComponent<ColorsMixer>().counter = 0;
        currentColor = null;
        interactionEnabled = false;
        GetComponent<OnTriggerEnterEvent>().otherName = string.Empty;
        for (int i = 0; i < transform.childCount; i++)
        {
            Debug.Log("reset children " + transform.GetChild(i).name);
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void Drag()
    {
        if (interactionEnabled)
        {
            Vector3 tach = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 trenutnaPozicija = Camera.main.ScreenToWorldPoint(tach);
            if (draging || CheckMoves(trenutnaPozicija))
            {
                draging = true;
                transform.position = trenutnaPozicija;
            }
        }
        
    }

    public void ResetPosition()
    {
        transform.position = startPos;
        draging = false;
    }

    private bool CheckMoves(Vector3 movePosition)
    {
        float razliciteX = Mathf.Abs(startPos.x - movePosition.x);
        float razliciteY = Mathf.Abs(startPos.y - movePosition.y);
        if (razliciteX > pomeraj || razliciteY > pomeraj)
        {
            return true;
        }
        return false;
    }

    public void ChangeSprite(string name1, string name2)
    {
        // All children are hidden first, and a colour is chosen only while none is current;
        // ResetFlask is what clears it. With ids "A" and "B" it looks for child "AB", then "BA",
        // so tap order does not matter.
        for(int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        if (currentColor == null)
        {
            currentColor = transform.Find(name1 + name2);
            if (currentColor == null)
            {
                currentColor = transform.Find(name2 + name1);
            }
            currentColor.gameObject.SetActive(true);

            GetComponent<OnTriggerEnterEvent>().otherName = currentColor.name;
            interactionEnabled = true;
        }
    }

}
