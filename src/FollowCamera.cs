/*
 * Scales the parent each frame from camera depth: z = -8 gives scale 1.5.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public FollowCamera()
    {

    }
    void Update()
    {
        float scale = Camera.main.transform.localPosition.z * -0.0625f + 1f;
        transform.parent.transform.localScale = new Vector3(scale, scale, 1);
    }
}
