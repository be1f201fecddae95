using UnityEngine;

public class zalepiLevoSmash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This pins x to the left screen edge, with screen x equal to 0.
        transform.position = new Vector3(GlavnaKamera.ScreenToWorldPoint(new Vector3(0, 0)).x, transform.position.y, transform.position.z);
    }
    public Camera GlavnaKamera;
}
