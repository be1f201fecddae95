/*
 * Sets three clock hands from the system clock every frame and plays a tick sound whenever the
 * second hand moves. Update stores the second hand's quaternion z value, still as the previous
 * frame left it. checkSecond compares that value with the one it saw last, so a new tick is caught
 * once per second, before the hands are rewritten. The tick sound is stopped at start, while time
 * scale is zero, and while the loading screen's fourth child is active.
 */
using UnityEngine;

public class ClockMath : MonoBehaviour
{
    public GameObject secondArm;
    public GameObject minuteArm;
    public GameObject hourArm;
    public float asd;
    public float old;
    /// <summary>
    /// Degrees taken off the hour hand: 6 for each full 12-minute band of the current minute, from
    /// 0 up to 24.
    /// </summary>
    private int hourMark;
    void Start()
    {
        if (System.DateTime.Now.Minute >= 0 && System.DateTime.Now.Minute < 12)
        { hourMark = 0; }
        else
        if (System.DateTime.Now.Minute >= 12 && System.DateTime.Now.Minute < 24)
        { hourMark = 6; }
        else
        if (System.DateTime.Now.Minute >= 24 && System.DateTime.Now.Minute < 36)
        { hourMark = 12; }
        else
        if (System.DateTime.Now.Minute >= 36 && System.DateTime.Now.Minute < 48)
        { hourMark = 18; }
        else
        if (System.DateTime.Now.Minute >= 48 && System.DateTime.Now.Minute <= 60)
        { hourMark = 24; }
        else
        if (System.DateTime.Now.Minute == 60)
        { hourMark = 30; }

        SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ART_CLOCK);
        secondArm.transform.localRotation = Quaternion.Euler(0f, 0f, -(System.DateTime.Now.Second / 60f) * 360f);
        minuteArm.transform.localRotation = Quaternion.Euler(0f, 0f, -(System.DateTime.Now.Minute / 60f) * 360f);
        // Each hand's angle is its fraction of a turn, negated. Hour 3 at minute 30 gives
        // -(3/12)*360 + 122 - 12 = 20 degrees. Hours 12 to 23 go past a full turn and land where
        // hours 0 to 11 would.
        hourArm.transform.localRotation = Quaternion.Euler(0f, 0f, -(System.DateTime.Now.Hour / 12f) * 360f + 122f - hourMark);
    }

    void Update()
    {
        
        if (System.DateTime.Now.Minute >= 0 && System.DateTime.Now.Minute < 12)
        { hourMark = 0; }
        else
        if (System.DateTime.Now.Minute >= 12 && System.DateTime.Now.Minute < 24)
        { hourMark = 6; }
        else
        if (System.DateTime.Now.Minute >= 24 && System.DateTime.Now.Minute < 36)
        { hourMark = 12; }
        else
        if (System.DateTime.Now.Minute >= 36 && System.DateTime.Now.Minute < 48)
        { hourMark = 18; }
        else
        if (System.DateTime.Now.Minute >= 48 && System.DateTime.Now.Minute <= 60)
        { hourMark = 24; }
        else
        if (System.DateTime.Now.Minute == 60)
        { hourMark = 30; }


        // This is read before the second hand is rewritten below, so it reflects the second shown
        // in the last frame.
        asd = secondArm.transform.localRotation.z;
        checkSecond();
        
        secondArm.transform.localRotation = Quaternion.Euler(0f, 0f, -(System.DateTime.Now.Second / 60f) * 360f);
        minuteArm.transform.localRotation = Quaternion.Euler(0f, 0f, -(System.DateTime.Now.Minute / 60f) * 360f);
        hourArm.transform.localRotation = Quaternion.Euler(0f, 0f, -(System.DateTime.Now.Hour / 12f) * 360f + 122f - hourMark);
    }

    /// <summary>
    /// Starts the tick only when the stored value changed and the sound isn't already playing. The
    /// pause and loading-screen stops come after it, so they win in the same frame.
    /// </summary>
    private void checkSecond()
    {
        if (old != asd)
        {
            old = asd;
            if (!SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.ART_CLOCK].Clip.isPlaying)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ART_CLOCK);
            }
        }

        if (Time.timeScale == 0f)
        {
            SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ART_CLOCK);
        }

        if (LoadingScreenHelper.instance.gameObject.transform.GetChild(3).gameObject.activeSelf && SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.ART_CLOCK].Clip.isPlaying)
        {
            SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ART_CLOCK);
        }
    }
}
