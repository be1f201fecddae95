using UnityEngine;

public class LightFollow : MonoBehaviour
{

    private void Update()
    {

        // Places the object one unit beyond its current depth relative to the camera, under the
        // cursor.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z + 1.0f));


    }

}
