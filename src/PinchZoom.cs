using UnityEngine;

/// <summary>
/// Two-finger zoom, turned on through the static enable; it hands control back to TouchController
/// when fewer than two touches remain.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    public GameObject Rooms;
    /** THIS IS USED AS BASE FIELD OF VIEW**/
    public static float StartFieldOfView;
    public static float MaxFieldOfView;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;
    public static bool enable;

    void Update()
    {
        // If there are two touches on the device...
        if(Input.touchCount == 2 && enable==true)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Depth 8 is used to project both touches into world space.
            Vector3 touchZeroVector = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 8f);
            Vector3 touchZeroWorldPoint = Camera.main.ScreenToWorldPoint(touchZeroVector);
            Vector3 touchOneVector = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 8f);
            Vector3 touchOneWorldPoint = Camera.main.ScreenToWorldPoint(touchOneVector);

            Vector3 pinchCenter = Vector3.Lerp(touchZeroWorldPoint, touchOneWorldPoint, 0.5f);
            // Zeroing z keeps Rooms in its plane while it follows the pinch midpoint.
            pinchCenter.z = 0;
            Debug.Log("<><><><><><><><><>DIRECTION " + pinchCenter);

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            Camera.main.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

            Rooms.transform.position = pinchCenter;

            Debug.Log("<><><><><><><><><>PINCHZOOM start=" + StartFieldOfView + " max=" + MaxFieldOfView);
            // MaxFieldOfView is the lower bound here, so it must be below StartFieldOfView for the
            // clamp to hold.
            Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, MaxFieldOfView, StartFieldOfView);
        }
        else if(Input.touchCount < 2 && enable==true)
        {
            // Runs once when the pinch ends, so touch control resumes.
            enable = false;
            TouchController.instance.enabled = true;
        }
    }
}
