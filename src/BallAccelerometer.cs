using UnityEngine;


public class BallAccelerometer : MonoBehaviour //logika za kretanje loptice lvl 11 (nagib telefona)
{
    public float speed = 2;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Tilt on x and y becomes a force every frame, scaled by speed.
        GetComponent<Rigidbody>().AddForce(new Vector2(Input.acceleration.x * speed, Input.acceleration.y * speed));

        // A local y below -0.05 counts as falling off. The board is found by name on each such
        // frame.
        if (transform.localPosition.y < -0.05)
        {
            GameObject.Find("mini igrica").GetComponent<TerenController>().JustRestart();
        }
    }
}
