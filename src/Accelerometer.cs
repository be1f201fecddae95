using UnityEngine;
using UnityEngine.Serialization;

public class Accelerometer : MonoBehaviour {

	public float speed;
	public bool rigidbody3d;
	public float rotationSpeed;

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// Steers only while the level UI is shown.
		if (LevelController.instance.LevelUI.activeInHierarchy) {

			GetComponent<Rigidbody2D>().AddForce(new Vector2(Input.acceleration.x * speed, 0));
			// Tilt follows local x: x 2 with rotationSpeed 10 gives 20 degrees.
			transform.eulerAngles = new Vector3(0, 0, transform.localPosition.x * rotationSpeed);
		}
	}
}
