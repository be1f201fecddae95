using UnityEngine;

public class AccelerometerDesk : MonoBehaviour
{
    public float speed;
    public GameObject leftWheel;
    public GameObject rightWheel;
    bool active;
    bool once = false;
    float startX;
    bool oneTime;
    // Start is called before the first frame update
    void Start()
    {
        active = false;
        // Reference x for wheel rotation: 4 units right of the starting local x.
        startX = 4f + this.transform.localPosition.x;
        Debug.Log(startX);
    }

    // Update is called once per frame
    void Update()
    {
        if (active == true)
        {
            // Sideways tilt of the device pushes the cart along x only, scaled by speed.
            GetComponent<Rigidbody>().AddForce(new Vector2(Input.acceleration.x * speed, 0f));
            // Each unit of distance from startX turns both wheels by 90 degrees; for example, 1.5
            // units to the right gives -135 degrees.
            leftWheel.transform.eulerAngles = new Vector3(0f, 0f, (this.transform.localPosition.x - startX) * -90f);
            rightWheel.transform.eulerAngles = new Vector3(0f, 0f, (this.transform.localPosition.x - startX) * -90f);
        }


        // The rolling sound can start again at most every 3 seconds, because EndRollSoundCooldown only clears once
        // after that delay.
        if (GetComponent<Rigidbody>().velocity.x >= 0.2f && once == false)
        {

            // The cart sound is skipped once the level door is open, but the cooldown still
            // starts.
            if (Level.doorOpened == false)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.KOLICA);
            }
            Invoke("EndRollSoundCooldown", 3f);
            once = true;

        }
    }
    void EndRollSoundCooldown()
    {
        once = false;
    }
    public void SetAcitve(bool b)
    {
        active = b;
    }

    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.gameObject.name);
        // Hitting either the Left or Right wall cuts the rolling sound and plays the impact.
        if (collision.gameObject.name.Equals("Left") || collision.gameObject.name.Equals("Right"))
        {

            SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.KOLICA);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.KOLICA_UDARAC);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (oneTime == false && col.gameObject.name.Equals("Right"))
        {
            // The impact sound is checked so a collision impact that is already playing is not started
            // twice.
            if (SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.KOLICA_UDARAC].Clip.isPlaying == false)   
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.KOLICA_UDARAC);
            oneTime = true;
        }
    }

}
