/*
 * Moves a Rigidbody from device tilt: each frame, acceleration times speed is added as force, and
 * each velocity component is clamped to plus or minus maxForce. Finish freezes the body, plays a
 * sound and closes the MiniGameContrloller three parents up. After 0.4 s more, it calls
 * FinishLevel on the Level five parents up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveMove : MonoBehaviour {

    public float speed;
    public float maxForce;
    private Vector3 targetPos;
    private Rigidbody rb;
    private float forceX, forceY;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        targetPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // Compares the previous frame's force: with speed 10, maxForce 5 and tilt 0.6, the force
        // is 6, then 0, then 6, alternating.
        forceX = forceX > maxForce ? 0 : Input.acceleration.x * speed;
        forceY = forceY > maxForce ? 0 : Input.acceleration.y * speed;

        // For example, with maxForce 3 a velocity x of -4.2 becomes -3.
        if (Mathf.Abs(rb.velocity.x) >= maxForce)
        {
            Vector3 velocity = rb.velocity;
            if (rb.velocity.x > 0)
            {
                velocity.x = maxForce;
                rb.velocity = velocity;
            }
            if (rb.velocity.x < 0)
            {
                velocity.x = -maxForce;
                rb.velocity = velocity;
            }
        }

        if (Mathf.Abs(rb.velocity.y) >= maxForce)
        {
            Vector3 velocity = rb.velocity;
            if (rb.velocity.y > 0)
            {
                velocity.y = maxForce;
                rb.velocity = velocity;
            }
            if (rb.velocity.y < 0)
            {
                velocity.y = -maxForce;
                rb.velocity = velocity;
            }
        }


        // The Vector2 becomes a Vector3 with z 0; being applied in Update, the push depends on
        // frame rate.
        GetComponent<Rigidbody>().AddForce(new Vector2(forceX, forceY));
    }

    private void OnMove()
    {
    }

    public void Finish()
    {
        StartCoroutine(FinishDelay());
    }

    IEnumerator FinishDelay()
    {
        // Kinematic, so physics no longer moves the body during the wait.
        GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(1.3F);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        // Depends on the exact parent depth; a different hierarchy reaches the wrong object.
        transform.parent.parent.parent.GetComponent<MiniGameContrloller>().Close();
		yield return new WaitForSeconds(0.4f);
		transform.parent.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
    }
}
