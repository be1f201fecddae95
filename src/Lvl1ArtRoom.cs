/*
 * Drives one piece of a colour-mixing room. The colour and progress flags are static, so every
 * instance shares one set of state. Adding a primary colour to the empty vial, by tap or by
 * trigger, sets its flag, and ColorCheck turns a matching pair into a spawned secondary vial and
 * hides the empty one. A spawned vial dropped on a same-named object locks there under a
 * "ColorLocked" name. The backet object destroys a piece and clears pending colours.
 */
using UnityEngine;

public class Lvl1ArtRoom : MonoBehaviour
{
    public GameObject prefabVial;
    public GameObject parent;
    public GameObject emptyVial;
    public GameObject backet;
    public GameObject colorBlue;
    public GameObject colorYellow;
    public GameObject colorRed;

    /// <summary>
    /// Each instance's Update writes this to emptyVial every frame, so a false value hides the vial
    /// until a lock or the backet sets it back.
    /// </summary>
    static bool activator = true;
    /// <summary>
    /// green, orange and purple record secondaries already made and block a second copy; blue,
    /// yellow and red are colours waiting in the vial.
    /// </summary>
    static bool green;
    static bool orange;
    static bool purple;
    static bool blue;
    static bool yellow;
    static bool red;
    /// <summary>
    /// Taps counted toward the current mix, capped at 2.
    /// </summary>
    static int counter;
    int tracker;
    float position;




    Vector3 positionStarting;

    string pieceStatus = string.Empty;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Every instance runs this check, and clearing green inside stops FinishLevel from being
        // called again by later frames or other instances.
        if(GameObject.Find("ColorLockedGreen") != null && GameObject.Find("ColorLockedOrange") != null && GameObject.Find("ColorLockedPurple")!= null)
        {
            if (green == true)
            {
                transform.parent.GetComponent<Level>().FinishLevel();
                counter = 0;
                activator = true;
                green = false;
                orange = false;
                purple = false;
                blue = false;
                red = false;
                yellow = false;
            }
        }
        emptyVial.gameObject.SetActive(activator);
    }

    public void ClickedColor()
    {
        RaycastHit hit;
        // Unlike RelesedObject, this ray has no offset or distance limit.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            // With counter already at 2, a third colour tap matches no branch and falls to the
            // else, which resets the count instead of adding a colour. ColorCheck runs before the
            // tint, so the vial is tinted even when a mix hides it.
            if (hit.transform.name == colorBlue.name && counter < 2 && emptyVial.activeInHierarchy)
            {
                counter++;
                blue = true;
                ColorCheck();
                emptyVial.GetComponent<Renderer>().material.SetColor("_Color", Color.blue);
                Debug.Log(blue + " plava");

            }
            else if (hit.transform.name == colorRed.name && counter < 2 && emptyVial.activeInHierarchy)
            {
                counter++;
                red = true;
                ColorCheck();
                emptyVial.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
                Debug.Log(red + " crvena");
            }
            else if (hit.transform.name == colorYellow.name && counter < 2 && emptyVial.activeInHierarchy)
            {
                counter++;
                yellow = true;
                ColorCheck();
                emptyVial.GetComponent<Renderer>().material.SetColor("_Color", Color.yellow);
                Debug.Log(yellow + " zuta");
            }
            else
            {
                counter = 0;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == emptyVial.name && gameObject.name == colorBlue.name)
        {
            blue = true;
            ColorCheck();
        }
        else if (other.name == emptyVial.name && gameObject.name == colorRed.name)
        {
            red = true;
            ColorCheck();
        }
        else if (other.name == emptyVial.name && gameObject.name == colorYellow.name)
        {
            yellow = true;
            ColorCheck();
        }

        // The lines after Destroy still run, because Destroy takes effect at the end of the frame.
        // A made secondary is forgotten only if its locked copy is absent, so a binned unlocked
        // vial can be mixed again.
        if (other.name.Equals(backet.name))
        {
            Destroy(gameObject);
            counter = 0;
            blue = false;
            red = false;
            yellow = false;
            activator = true;
            if (GameObject.Find("ColorLockedGreen") == null) green = false;
            if (GameObject.Find("ColorLockedOrange") == null) orange = false;
            if (GameObject.Find("ColorLockedPurple") == null) purple = false;
        }
        // A spawned "Green" vial touching another object named "Green" snaps to it, stops
        // following the pointer, and becomes "ColorLockedGreen", the name Update searches for.
        if (other.gameObject.name.Equals(gameObject.name))
        {
            gameObject.transform.position = other.gameObject.transform.position;
            pieceStatus = "locked";
            transform.name = "ColorLocked"+gameObject.name;
            counter = 0;
            blue = false;
            yellow = false;
            red = false;
            activator = true;
        }
    }

    public void ColorCheck()
    {
        // Pairs are tried green, purple, orange, and the first match wins. If that pair's
        // secondary already exists, no branch fires and both flags stay set.
        if (blue == true && yellow == true && !green&&emptyVial.activeInHierarchy==true)
        {
            GameObject instance = Instantiate(prefabVial, Vector3.zero, Quaternion.identity, parent.transform);
            instance.name = "Green";
            instance.transform.localPosition = new Vector3(-4.24f, -0.83f, -0.01f);
            instance.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
            activator = false;
            blue = false;
            yellow = false;
            green = true;
        }
        else if (blue == true && red == true && !purple&&emptyVial.activeInHierarchy == true)
        {
            GameObject instance = Instantiate(prefabVial, Vector3.zero, Quaternion.identity, parent.transform);
            instance.name = "Purple";
            instance.transform.localPosition = new Vector3(-4.24f, -0.83f, -0.01f);
            instance.GetComponent<Renderer>().material.SetColor("_Color", Color.magenta);
            activator = false;
            blue = false;
            red = false;
            purple = true;
        }
        else if (red == true && yellow == true && !orange&&emptyVial.activeInHierarchy==true)
        {
            GameObject instance = Instantiate(prefabVial, Vector3.zero, Quaternion.identity, parent.transform);
            instance.name = "Orange";
            instance.transform.localPosition = new Vector3(-4.24f, -0.83f, -0.01f);
            instance.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 0.5f, 0f));
            activator = false;
            red = false;
            yellow = false;
            orange = true;
        }
    }



    public void ColorDrag()
    {
        if (pieceStatus != "locked")
        {
            Vector3 tach = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 trenutnaPozicija = Camera.main.ScreenToWorldPoint(tach);
            transform.position = trenutnaPozicija;
        }
    }

    public void ColorPresed()
    {
        positionStarting = transform.position;
    }

    public void ColorRealised()
    {
        // Snaps back first, then treats the release as a tap only if the offset ray hits this
        // object.
        transform.position = positionStarting;
        if (RelesedObject() == gameObject)
        {
            ClickedColor();
        }
    }

   

    public GameObject RelesedObject()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition + Vector3.forward * 90.71f);


        if (Physics.Raycast(ray, out hit, 30))
        {
            return hit.transform.gameObject;
        }

        return null;
    }

}
