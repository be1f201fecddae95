using UnityEngine;

public class ClockAnim : MonoBehaviour
{
    /// <summary>
    /// 360/12 = 30 degrees per hour and 360/60 = 6 per minute or second, negative so the hands
    /// turn clockwise about z.
    /// </summary>
    private const float hoursToDegrees = -30f;
    private const float minutesToDegrees = -6f;
    private const float secondsToDegrees = -6f;

    public Transform hours;
    public Transform minutes;
    public Transform seconds;
    public bool analog = false;

    void Update()
    {

        // The analog mode uses fractional totals, so the hands sweep smoothly. At 3:30 the hour
        // hand sits at 3.5 × -30 = -105 degrees.
        if (analog)
        {
            var timespan = System.DateTime.Now.TimeOfDay;

            // These are analog clocks 
            hours.localRotation = Quaternion.Euler(0f, 0f, (float)timespan.TotalHours * hoursToDegrees);
            minutes.localRotation = Quaternion.Euler(0f, 0f, (float)timespan.TotalMinutes * minutesToDegrees);
            seconds.localRotation = Quaternion.Euler(0f, 0f, (float)timespan.TotalSeconds * secondsToDegrees);
        }
        else
        {
            var datetime = System.DateTime.Now;

            // These are digital timepieces          
            hours.localRotation = Quaternion.Euler(0f, 0f, datetime.Hour * hoursToDegrees);
            minutes.localRotation = Quaternion.Euler(0f, 0f, datetime.Minute * minutesToDegrees);
            seconds.localRotation = Quaternion.Euler(0f, 0f, datetime.Second * secondsToDegrees);
        }
    }
}
