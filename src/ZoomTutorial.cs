/*
 * Guides the zoom tutorial by watching the main camera and firing inspector events at three
 * points. It fires when the camera first reaches maxZoomZ, when it comes within 0.3 units of
 * (camPosX, camPosY), and when it returns to z 0 after full zoom. It locks TouchController between
 * full zoom and zoom-out, and it overwrites TouchController's zoom target every frame so that
 * spreading the fingers heads toward a fixed point. The pointer marker follows the key but stays
 * inside the inner part of the view.
 */
using UnityEngine;

public class ZoomTutorial : MonoBehaviour {

	public FallowObject zoomPointer;
    public float camPosX;
    public float camPosY;
	public Transform pointerPokret;

    private Camera camera;

	public UnityEngine.Events.UnityEvent onMaxZoom;
	public UnityEngine.Events.UnityEvent onMinZoom;
    public UnityEngine.Events.UnityEvent onRightZoomPosition;
	public Transform kljuc;
	public GameObject pointerDestination;
	private bool maxZoomInvoked = false;
	private bool minZoomInvoked = false;
    private bool righZoomPosition = false;

	void Start () {
		camera = Camera.main;
		GetComponent<FallowObject> ().fallowObject = camera.gameObject;
		if (zoomPointer != null) {
			zoomPointer.GetComponent<FallowObject> ().fallowObject = camera.gameObject;
		}

		// With maxZoomZ at 0, the camera already satisfies the full-zoom check, so the first three
		// hint steps are marked done at once.
		if (TouchController.maxZoomZ == 0) {
			HintWithAssets.instance.SetStepDone (0);
			HintWithAssets.instance.SetStepDone (1);
			HintWithAssets.instance.SetStepDone (2);
		}
	}

	void Update () {
		// Fires once. Setting hintPlaying to 0 closes TouchController's zoom gate, which requires
		// −1, until HintPlaying restores it.
		if (camera.transform.position.z >= TouchController.maxZoomZ && !maxZoomInvoked) {
			TouchController.instance.locked = true;
			maxZoomInvoked = true;
			HintWithAssets.hintPlaying = 0;
			onMaxZoom.Invoke ();
		}
        if (!righZoomPosition) {
            // These are the world corners of the 20%–80% viewport box at depth 8 − z. The marker
            // is clamped inside them so it stays on screen away from the edges.
            Vector3 g1 = camera.ViewportToWorldPoint (new Vector3 (0.2f, 0.2f, 8f - camera.transform.position.z));
            Vector3 g2 = camera.ViewportToWorldPoint (new Vector3 (0.8f, 0.8f, 8f - camera.transform.position.z));
            Vector3 tackaKlikaIPokreta = kljuc.position;
            tackaKlikaIPokreta.x = Mathf.Clamp (tackaKlikaIPokreta.x, g1.x, g2.x);
            tackaKlikaIPokreta.y = Mathf.Clamp (tackaKlikaIPokreta.y, g1.y, g2.y);
            pointerDestination.transform.position = tackaKlikaIPokreta;
            // All bounds are strict. With camPosX 2 the camera x must lie in the open range (1.7,
            // 2.3), and y is checked the same way.
            if (camera.transform.position.x > camPosX - 0.3f)
            {
                if (camera.transform.position.x < camPosX + 0.3f)
                {
                    if (camera.transform.position.y > camPosY - 0.3f)
                    {
                        if (camera.transform.position.y < camPosY + 0.3f)
                        {
                            righZoomPosition = true;
                            onRightZoomPosition.Invoke();
                            TouchController.instance.SetZoomEnabled(true);
                            Debug.Log("ZOOM TRUE");
                        }
                    }
                }
            }
        }
        
		// Exact equality works because Zoom clamps z to 0 and GoToPosition moves exactly onto its
		// target. This fires only after full zoom has happened and only once.
		if (camera.transform.position.z == 0 && maxZoomInvoked && !minZoomInvoked) {
			TouchController.instance.locked = false;
			minZoomInvoked = true;
			HintWithAssets.hintPlaying = 0;
			onMinZoom.Invoke ();
			pointerPokret.localScale = Vector3.one;
		}
		TouchController.instance.direction = new Vector3 (6f, 3f, 8f);
	}

	/// <summary>
	/// Reopens zoom 0.3 seconds after the call by setting hintPlaying to −1 and zoomEnabled to
	/// true.
	/// </summary>
	public void SetHintPlaying(){
		Invoke ("HintPlaying", 0.3f);
	}

	void HintPlaying(){
		HintWithAssets.hintPlaying = -1;
		TouchController.zoomEnabled = true;
	}

}
