using UnityEngine;

public class ZalepiDesnoGore : MonoBehaviour {
	public float odstojanjeDesno;
	public float odstojanjeGore;
	private float xPoz;
	private float yPoz;

	/// <summary>
	/// Pinned once at Start to the main camera's top-right corner minus the offsets. The object's
	/// own z is used as its distance from the camera.
	/// </summary>
	void Start () {
		Vector3 desniGornjaSrkin = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 1.0f, transform.position.z));

		desniGornjaSrkin.x -= odstojanjeDesno;
		desniGornjaSrkin.y -= odstojanjeGore;

		transform.position = desniGornjaSrkin;
	}
	
	void Update () {
	}
}
