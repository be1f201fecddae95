/*
 * Pushes a Rigidbody in the XY plane from the Horizontal and Vertical input axes, with rotation
 * and Z movement frozen.
 */
using UnityEngine;

public class MoveControl : MonoBehaviour {
    
    private Rigidbody rb;
    public float speed = 1.0F;
	

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
    }
    private void FixedUpdate()
    {        
        float x = Input.GetAxis("Horizontal") * speed;
        float y = Input.GetAxis("Vertical") * speed;
        Vector3 direction = new Vector3(x, y, 0);
        // Gravity is set for the whole scene, pointing along -Z, on every physics step.
        Physics.gravity = new Vector3(0, 0, -1);
        // speed is applied twice, so the force grows with its square: speed 2 with a full axis
        // gives 4.
        rb.AddForce(direction * speed);
    }
}
