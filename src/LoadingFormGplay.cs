/*
 * Sets the loading camera's field of view linearly from screen height over width on each enable;
 * for example, 1080/1920 gives about 49.7.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingFormGplay : MonoBehaviour
{
    void OnEnable()
    {
        float cameraAspect = (float)Screen.height / (float)Screen.width;
        float cameraFOV = 75.960175f * cameraAspect + 7.0198717f;

        GameObject.Find("LoadingCameraGplay").GetComponent<Camera>().fieldOfView = cameraFOV;
        Debug.Log("gplay main camera set field of view");
    }
}
