using UnityEngine;
using UnityEngine.Events;

public class zalepiDesnoSmash : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // This pins the object's x to the right edge of the screen and keeps its y and z.
        transform.position = new Vector3(GlavnaKameran.ScreenToWorldPoint(new Vector3(Screen.width, 0)).x, transform.position.y, transform.position.z);
    }

    public Camera GlavnaKameran;
}
