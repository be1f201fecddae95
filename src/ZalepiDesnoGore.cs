using UnityEngine;

public class ZalepiDesnoGore : MonoBehaviour {
	public float odstojanjeDesno;
	public float odstojanjeGore;
	private float xPoz;
	private float yPoz;

	/// <summary>
	/// Pinned once at Start to the main camera's top-right corner minus the offsets. The object's
	/// z distance from the camera is kept.
	/// </summary>
	void Start () {
		Vector3 desniGornjaSrkin = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 1.0f, transform.position.z - Camera.main.transform.position.z));

		desniGornjaSrkin.x -= odstojanjeDesno;
		desniGornjaSrkin.y -= odstojanjeGore;

		transform.position = desniGornjaSrkin;
	}
	
	void Update () {
	}
}
