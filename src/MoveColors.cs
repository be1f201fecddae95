/*
 * A draggable primary colour piece that sets its static flag, chosen by its own name, when it
 * enters an object named "Empty" or is released over itself. The flags stay true until another
 * script clears them; the ClickedColor component reads them and clears them in pairs.
 */
using UnityEngine;

public class MoveColors : MonoBehaviour
{


    /// <summary>
    /// Depth passed to ScreenToWorldPoint while dragging, in world units in front of the camera.
    /// </summary>
    public float posZ = 0;

    public static bool blue;
    public static bool red;
    public static bool yellow;


    Vector3 positionStarting;

    // Start is called before the first frame update
    void Start()
    {

    }


    private void OnMouseDown()
    {
        positionStarting = transform.position;
    }


    private void OnMouseDrag()
    {
        Vector3 tach = new Vector3(Input.mousePosition.x, Input.mousePosition.y, posZ);
        Vector3 trenutnaPozicija = Camera.main.ScreenToWorldPoint(tach);
        transform.position = trenutnaPozicija;
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Empty"))
        {
            if (transform.name == "ColorBlue")
            {
                blue = true;
                Debug.Log("Plava");
            }

            if (transform.name == "ColorRed")
            {
                red = true;
                Debug.Log("Crvena");
            }

            if (transform.name == "ColorYellow")
            {
                yellow = true;
                Debug.Log("Zuta");
            }
        }
    }

    private void OnMouseUp()
    {
        // Snaps back first, so the piece never stays where it was dropped; the raycast then
        // decides whether the release counts as a tap.
        transform.position = positionStarting;
        if(RelesedObject() == gameObject)
        {
            Clicked();
        }

    }
    public void Clicked()
    {
        // A piece with any other name sets no flag.
        if (transform.name == "ColorBlue")
        {
            blue = true;
            Debug.Log("Plava");
        }

        if (transform.name == "ColorRed")
        {
            red = true;
            Debug.Log("Crvena");
        }

        if (transform.name == "ColorYellow")
        {
            yellow = true;
            Debug.Log("Zuta");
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
