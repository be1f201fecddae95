/*
 * Camera controller for touch input: pinch zoom along z between 0 and 4, dragging to pan, and tap
 * raycasts that fire ObjectClickEvents. Update checks the zoom gate first and returns early while
 * zooming, so tap handling runs only when not zooming. Static fields carry the settings from
 * SetCameraFieldOfView and the flags other scripts read. oldPosition works both as the pan anchor
 * and as the signal that stops GoToPosition. Panning happens only through MoveCamera, which is
 * called from elsewhere. SetClampBetween must run before any clamping, because the clamp ranges
 * start at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour {

	public static TouchController instance;

	public static float StartFieldOfView;

	/// <summary>
	/// Upper limit on camera z that ZoomTutorial treats as full zoom. Zoom itself clamps z to 4
	/// regardless of this value.
	/// </summary>
	public static float maxZoomZ;

	private GameObject pressed;

	public static bool isZooming;
	public  Camera touchCamera;
	private Camera camera;
	public static bool zoomEnabled;


	public static float perspectiveZoomSpeed;      


	public Vector3 direction;
	private float distance;

	public bool locked;

    /// <summary>
    /// True while GoToPosition is moving the camera. Zoom is skipped during that time so the two
    /// cannot fight.
    /// </summary>
    private bool korutinaPocela;

	private float clampBetweenX;
	private float clampBetweenY;

	/// <summary>
	/// A zero vector means there is no pan anchor. Any non-zero value, even one with only z set,
	/// stops the GoToPosition loop.
	/// </summary>
	private Vector3 oldPosition;



    void Awake ()
	{
		oldPosition = Vector3.zero;
		oldPosition.z = 8 - transform.position.z;
		instance = this;
		camera = GetComponent<Camera>();
		zoomEnabled = true;
	}

	/// <summary>
	/// A mini-game counts as open when either background controller singleton exists and holds a
	/// non-null `opened`.
	/// </summary>
	private bool IsMiniGameOpened(){
		if (BackgroundController.instance != null && BackgroundController.instance.opened != null) {
			return true;
		}
		if ((BackgroundControllerMuzickoLvl1.instance != null) && (BackgroundControllerMuzickoLvl1.instance.opened != null)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Must only be called with `pressed` set. Update guarantees this by checking `pressed == null`
	/// first.
	/// </summary>
	private bool IsPressedOnBackground(){
		if (pressed.GetComponent<BackgroundController> () != null || pressed.GetComponent<BackgroundControllerMuzickoLvl1> () != null || pressed.GetComponent<ObjectClickEvents>() != null) {
			return true;
		}
		return false;
	}

    private void Update ()
	{

		// ZOOM
		if (Input.GetMouseButton (1) && zoomEnabled && !IsMiniGameOpened () && HintWithAssets.hintPlaying == -1) {
			// Zoom starts only with nothing pressed or with a press on a background or clickable
			// object, and with no door open and no level dialog shown. The first such frame
			// records the pinch centre and distance; later frames apply the zoom.
			if (pressed == null || IsPressedOnBackground()) {
				if (!Level.doorOpened && !LevelController.instance.LevelUIDialogs.activeSelf) {
					if (!isZooming) {
						isZooming = true;
						TakeZoomDirection ();
					} else if (!korutinaPocela) {
						Zoom ();
					}
					return;
				}
			}
		}

		// Reached on every frame that did not zoom, so letting go of the zoom input ends the
		// pinch, and the next one records a fresh centre.
		isZooming = false;

        if (Input.GetMouseButtonUp(1) && !LevelController.instance.LevelUIDialogs.activeSelf){
			oldPosition = Vector3.zero;
			oldPosition.z = 8 - transform.position.z;
		}
	    
			// Setting the anchor z here makes oldPosition non-zero, which also stops a running
			// GoToPosition when a new touch begins.
			if (Input.GetMouseButtonDown (0) && !LevelController.instance.LevelUIDialogs.activeSelf) {
				oldPosition = Vector3.zero;
				oldPosition.z = 8 - transform.position.z;
				pressed = Ray ();
				if (pressed != null) {
					if (pressed.GetComponent<ObjectClickEvents> () != null) {
						pressed.GetComponent<ObjectClickEvents> ().onPressedEvent.Invoke ();
					}
				}
			} else if (Input.GetMouseButtonUp (0) && pressed != null  && !LevelController.instance.LevelUIDialogs.activeSelf) {
				oldPosition = Vector3.zero;
				if (pressed.GetComponent<ObjectClickEvents> () != null) {
					pressed.GetComponent<ObjectClickEvents> ().onRelesedEvent.Invoke ();
					// onClick fires only when the release ray hits the same object that was
					// pressed, so sliding off cancels the click. Release still fires either way.
					if (pressed == Ray ()) {
						pressed.GetComponent<ObjectClickEvents> ().onClick.Invoke ();
					}
					pressed = null;
				}
			}
        
		

    }


	public GameObject Ray(){

		RaycastHit hit;
		// The ray is cast from the mouse position plus a fixed forward offset, and hits are
		// limited to 30 units. The result is the GameObject of the hit transform.
		Ray raycast = camera.ScreenPointToRay(Input.mousePosition + (Vector3.forward* 90.71f));
		if (Physics.Raycast (raycast, out hit, 30 )) {
			return hit.transform.gameObject;
		}

		return null;
	}



    /// <summary>
    /// Expects at least two active touches. The zoom target is the world midpoint of the two
    /// fingers at depth 8 − z, and `distance` is their spacing in pixels.
    /// </summary>
    void TakeZoomDirection(){
		Vector3 pos1 = new Vector3 (Input.GetTouch(0).position.x , Input.GetTouch(0).position.y, 8 - transform.position.z );
		Vector3 ray1 = touchCamera.ScreenToWorldPoint(pos1);
		Vector3 pos2 = new Vector3 ( Input.GetTouch(1).position.x , Input.GetTouch(1).position.y, 8 - transform.position.z );
		Vector3 ray2 = touchCamera.ScreenToWorldPoint(pos2);
			
		direction = Vector3.Lerp (ray1, ray2, 0.5f);
		distance = Vector3.Distance (pos1, pos2);

	}

	/// <summary>
	/// Spreading the fingers moves the camera toward `direction`; pinching them moves it toward the
	/// origin. Each step is the change in finger spacing multiplied by perspectiveZoomSpeed, so
	/// spreading by 100 px at speed 0.0071 moves about 0.71 units. Because distance is updated each
	/// frame, only the change since the last frame counts.
	/// </summary>
	void Zoom(){
		
			Vector3 pos1 = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 8 - transform.position.z);
			Vector3 pos2 = new Vector3 (Input.GetTouch (1).position.x, Input.GetTouch (1).position.y, 8 - transform.position.z);
			float newDistance = Vector3.Distance (pos1, pos2);
			Vector3 pos = transform.position;

			if (newDistance > distance) {
				if (transform.position.z < 4) {
					
					pos = Vector3.MoveTowards (transform.position, direction, (newDistance - distance) * perspectiveZoomSpeed);
					pos = ClampBaseOnViewport (pos);

				}
			}

			if (newDistance < distance) {
				if (transform.position.z > 0) {
					pos = Vector3.MoveTowards (transform.position, Vector3.zero, (distance - newDistance) * perspectiveZoomSpeed);
					pos = ClampBaseOnViewport (pos);
				}
			}

			distance = newDistance;

			pos.z = Mathf.Clamp (pos.z, 0, 4);
			transform.position = pos;
	
	}

	public void Lock(bool b ){
		locked = b;
	}

	public void ZoomOutAndDisableZoom(float deley){

		if (!locked) {
			Invoke ("ZoomOutAndDisableZoom", deley);
		}

	}

	public void ZoomOutToZeroPosition(){

		if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name != "2(Clone)") {
			Debug.Log ("ZoomingOut");
			transform.position = Vector3.zero;
		}
	}

	/// <summary>
	/// oldPosition is cleared first so that the GoToPosition loop can run. It moves toward the
	/// clamped origin by 0.2 units per frame, and zoom stays off until something enables it again.
	/// </summary>
	public  void ZoomOutAndDisableZoom (){
		
			oldPosition = Vector3.zero;

		if (instance != null) {
			StartCoroutine (GoToPosition (Vector3.zero, 0.2f));
		}
		zoomEnabled = false;	
	}

	public void SetZoomEnabled(bool b){
		zoomEnabled = b;
	}

	public void EnableZoomAfter(float sec){
		Invoke ("SetZoomTrue", sec);
	}

	public void DisableZoomAfter(float sec){
		Invoke ("SetZoomFalse", sec);
	}

	void SetZoomTrue (){
		Debug.Log ("testZoom<<<True>>>");
		zoomEnabled = true;
	}

	void SetZoomFalse(){
		Debug.Log ("testZoom<<<False>>>");
		zoomEnabled = false;
	}

    public IEnumerator GoToPosition(Vector3 pos, float step){
		korutinaPocela = true;

		pos = ClampBaseOnViewport (pos);

		while (transform.position != pos && oldPosition == Vector3.zero) {
			transform.position = Vector3.MoveTowards (transform.position, pos, step);
			yield return null;
		}

		oldPosition = Vector3.zero;
		korutinaPocela = false;
		yield return null;
	}

	/// <summary>
	/// Stores the offset from the camera to the lower-left viewport corner at depth 8 while the
	/// camera is at its starting position. These offsets are the widest pan range that later
	/// clamping allows.
	/// </summary>
	public void SetClampBetween (){
		Vector3 ground = camera.ViewportToWorldPoint (new Vector3 (0f, 0f, 8f ));
		if (instance != null) {
			clampBetweenX = transform.position.x - ground.x;
			clampBetweenY = transform.position.y - ground.y;
		}
	}

	/// <summary>
	/// The current corner offset at depth 8 − z shrinks as the camera moves forward, so the allowed
	/// range widens. With a stored 5 and a current 3, x is held to [−2, 2]. At the starting zoom
	/// the range collapses to 0.
	/// </summary>
	public Vector3 ClampBaseOnViewport(Vector3 position){
		Vector3 ground = camera.ViewportToWorldPoint (new Vector3 (0f, 0f, 8f - transform.position.z));
		float mojClampX = transform.position.x - ground.x;
		float mojClampY = transform.position.y - ground.y;
		position.x = Mathf.Clamp (position.x, -clampBetweenX + mojClampX , clampBetweenX - mojClampX);
		position.y = Mathf.Clamp (position.y, -clampBetweenY + mojClampY , clampBetweenY - mojClampY);

		return position;
	}

	/// <summary>
	/// The first single touch only records the anchor point. Later calls move the camera opposite
	/// to the finger's world-space motion, keep z, clamp the result, and move the anchor to the new
	/// point.
	/// </summary>
	public void MoveCamera(){
		if (AssetBar.selected == null && !isZooming && zoomEnabled) {
			if (oldPosition.x != 0 || oldPosition.y != 0 ) {
				Vector3 pos1 = new Vector3 (Input.GetTouch(0).position.x , Input.GetTouch(0).position.y, 8 - transform.position.z );
				Vector3 globalClick1 = touchCamera.ScreenToWorldPoint(pos1);

				Vector3 dell = globalClick1 - oldPosition;
				dell.z = 0;
				Vector3 novaPos = transform.position - dell;

				novaPos = ClampBaseOnViewport (novaPos);
				transform.position = novaPos;
				oldPosition = globalClick1;
			} else {
				if (Input.touchCount == 1) {
					Vector3 pos1 = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 8 - transform.position.z);
					oldPosition = touchCamera.ScreenToWorldPoint (pos1);
				}
			}
		}
	}
		


}
