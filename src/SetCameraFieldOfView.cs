/*
 * Sets the field of view from the screen shape and passes zoom limits and zoom speed to
 * TouchController before it clamps and resets the camera. Start writes the same field of view to
 * this camera and to touchCamera, enables LevelController, and classifies width/height into
 * AspecRatio. The order matters: maxZoomZ is set to 4 before the classification can lower it to 0,
 * and SetClampBetween reads the camera setup that is in place at that point.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetCameraFieldOfView : MonoBehaviour {

	public Camera touchCamera;
	public static AspecRatio myAspectRatio;
	private float kolicnik ;
	public enum AspecRatio{
	 _9_16  ,
	 _9_15,
	 _10_16,
	 _10_15,
	 _3_4,
	 _1_2,
	 _1_19
		
	}

	void Start () {


        // This is height divided by width, the inverse of the ratio used in GetScreenAspectRatio.
        // For 1920×1080 it is 0.5625, and the formula below gives about 75.96·0.5625 + 7.02 ≈
        // 49.75 degrees.
        float screenAspect = (float)Screen.height / Screen.width;

		float fieldOV = 75.960175f * screenAspect + 7.0198717f;

		gameObject.GetComponent<Camera>().fieldOfView = fieldOV;
        touchCamera.fieldOfView = fieldOV;
		GetComponent<LevelController> ().enabled = true;
		TouchController.StartFieldOfView = fieldOV;
		TouchController.maxZoomZ = 4f;
		 GetScreenAspectRatio ();
		TouchController.instance.SetClampBetween ();
		TouchController.instance.ZoomOutAndDisableZoom ();
	}

	void Update () {
	}

	/// <summary>
	/// Thresholds are checked from the widest ratio down, so the first match wins. For 1920×1080
	/// the ratio is 1.777, which exceeds 1.71 and gives _9_16. The zoom speed then becomes
	/// 1.777·0.004 ≈ 0.0071.
	/// </summary>
	private void GetScreenAspectRatio(){

		int w = Screen.width;
		int h = Screen.height;
		kolicnik = (float)w / h;
		Vector3 prez = new Vector3 ();
		Vector3 tablet = new Vector3 ();


		prez.z = 0.040552f;
		tablet.z = 0.1188959f;

		if (kolicnik >= 2.1f) {
			myAspectRatio = AspecRatio._1_2;
		}  else if (kolicnik >= 1.84f) {
			myAspectRatio = AspecRatio._1_19;
		} else if (kolicnik > 1.71f) {
			myAspectRatio = AspecRatio._9_16;
		} else if (kolicnik > 1.61f) {
			myAspectRatio = AspecRatio._9_15;
		} else if (kolicnik > 1.51f) {
			myAspectRatio = AspecRatio._10_16;
		} else if (kolicnik > 1.41f) {
			myAspectRatio = AspecRatio._10_15;
		} else  {
			myAspectRatio = AspecRatio._3_4;
			// Only screens below 1.41 that are wider than 2732 pixels get maxZoomZ 0. ZoomTutorial
			// checks for that value.
			if (w > 2732) {
				TouchController.maxZoomZ = 0;
			}
		}

		TouchController.perspectiveZoomSpeed = kolicnik * 0.004f;
	}
}
