using UnityEngine;

public class LightFollow : MonoBehaviour
{

    private float depth;

    private void Start()
    {
        depth = transform.position.z - Camera.main.transform.position.z + 1.0f;
    }

    private void Update()
    {

        // Places the object under the cursor, one unit beyond the depth relative to the camera
        // that it started at.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, depth));


    }

}
