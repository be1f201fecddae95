/*
 * Rotates three clock arms to match the device's local time, once in Start so the first frame is
 * correct and then every frame while the game is not paused.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
    
    public GameObject secondsArm;
    public GameObject minutesArm;
    public GameObject hoursArm;

	// Use this for initialization
	void Start () {
        // Negative z angles turn the arms clockwise; for example, 30 seconds gives -(30/60)*360 =
        // -180 degrees.
        secondsArm.transform.localRotation = Quaternion.Euler(0, 0, -((System.DateTime.Now.Second / 60f) * 360));
        minutesArm.transform.localRotation = Quaternion.Euler(0, 0, -((System.DateTime.Now.Minute / 60f) * 360));
        // The hour arm uses only the whole hour plus a fixed 122 degrees, so it jumps once an
        // hour; at 15:00 the angle is -(15/12)*360 + 122 = -328.
        hoursArm.transform.localRotation = Quaternion.Euler(0, 0, -((System.DateTime.Now.Hour / 12f) * 360) + 122);
    }
	
	// Update is called once per frame
	void Update () {

        // With timeScale at 0 the arms stay where they are, and they jump to the current time once
        // the game resumes.
        if (Time.timeScale!=0)
        {
            secondsArm.transform.localRotation = Quaternion.Euler(0, 0, -((System.DateTime.Now.Second / 60f) * 360));
            minutesArm.transform.localRotation = Quaternion.Euler(0, 0, -((System.DateTime.Now.Minute / 60f) * 360));
            hoursArm.transform.localRotation = Quaternion.Euler(0, 0, -((System.DateTime.Now.Hour / 12f) * 360) + 122);
        }

    }
}
