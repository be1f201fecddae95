/*
 * Each frame sets its position to the target's world position plus disposition, except on axes
 * flagged dontFallow, which keep their current value.
 */
using UnityEngine;

public class FallowObject : MonoBehaviour
{

    public GameObject fallowObject;
    public Vector3 disposition;

    public bool dontFallowX;
    public bool dontFallowY;
    public bool dontFallowZ;

    void Update()
    {
        if (fallowObject != null)
        {
                Vector3 newPos = fallowObject.transform.position;
            if (dontFallowX)
            {
                // Subtracting disposition here cancels the offset added at the end, so the axis
                // stays put; for example, x 4 with disposition.x 1 becomes 3, then 4 again.
                newPos.x = transform.position.x - disposition.x;
            }
            if (dontFallowY)
            {
                newPos.y = transform.position.y - disposition.y;
            }
            if (dontFallowZ)
            {
                newPos.z = transform.position.z - disposition.z;
            }
            transform.position = newPos + disposition;
            }
    }
}
