/*
 * Runs the cooldown between free wheel spins, stored as Unix seconds in PlayerPrefsX under
 * timeStart and timeEnd. Start reads the saved end time and shows either the spin button or the
 * countdown. Update advances timeStart by one per elapsed second, redraws both countdown texts,
 * and re-enables the spin when timeStart reaches timeEnd. StartCounting begins a new cooldown of
 * hoursBetweenSpins, and pausing the app schedules a notification through CommunicationController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timeLeftText;
    public Text timeLeftYouWin;
    public GameObject spin;
    public GameObject moreRewards;
    public GameObject notification;
    public double hoursBetweenSpins;

    /// <summary>
    /// Unix seconds. When no end time is saved, timeEnd stays 0, so timeLeft is negative and the
    /// spin button shows.
    /// </summary>
    private long timeEnd;
    private long timeStart;
    private TimeSpan timeLeft;
    private bool showTimeLeft;
    private float secounds;
    private DateTime epochStart;
    public static string freeSpinText;
    public static string spinerFailTxt;
    public static string spinerFailTxt2;
    public static string freeSpinText3;
    private int time;

    public static int FREE_SPIN_NOTIFICATION_ID = 1000;
    public static int FREE_SPIN_NOT_COLLECTED_NOTIFICATION_ID = 999;
    public static string FREE_SPIN_NOTIFICATION_TEXT = "Free Spin Available";

    // Use this for initialization
    void Start()
    {
        epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        timeStart = (long)(DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefsX.SetLong("timeStart", timeStart);
        if (!PlayerPrefsX.GetLong("timeEnd").Equals(0L)) {
           
            timeEnd = PlayerPrefsX.GetLong("timeEnd");
        }

        timeLeft = TimeSpan.FromSeconds(timeEnd - timeStart);
        
            // Example: with hoursBetweenSpins 4, 2 hours left shows the countdown. Zero or less
            // shows the spin button, as does a gap exactly equal to the full cooldown.
            if (timeLeft.TotalHours <= 0 || timeLeft.TotalHours == hoursBetweenSpins) {
                spin.SetActive(true);
                moreRewards.SetActive(false);
                showTimeLeft = false;
            } else {
                spin.SetActive(false);
                moreRewards.SetActive(true);

                showTimeLeft = true;
                // The notifSpin flag, set by StartCounting, decides whether the NotifHelper is
                // told to show.
                if (PlayerPrefs.GetInt("notifSpin") == 1) {
                    notification.GetComponent<NotifHelper>().SetShowBool(false);
                } else {
                    notification.GetComponent<NotifHelper>().SetShowBool(true);
                }
            }
    }

    // Update is called once per frame
    void Update()
    {
        // The texts use the previous frame's timeLeft, since it is recomputed only below. Minutes
        // and seconds are zero-padded; hours are not.
        timeLeftText.text = freeSpinText + timeLeft.Hours + ":" + string.Format("{0:00}", timeLeft.Minutes) + ":" + string.Format("{0:00}", timeLeft.Seconds) + freeSpinText3;
        timeLeftYouWin.text = spinerFailTxt + timeLeft.Hours + ":" + string.Format("{0:00}", timeLeft.Minutes) + ":" + string.Format("{0:00}", timeLeft.Seconds) + spinerFailTxt2;

        timeLeft = TimeSpan.FromSeconds(timeEnd - timeStart);

        if (showTimeLeft) {

            secounds += Time.deltaTime;
            // Adds whole seconds only and carries the remainder: after 1.02 s of frames, one
            // second is added and 0.02 is kept.
            if (secounds > 1f) {
                // time sums the seconds ticked since the last resume; they are already in timeStart.
                time++;
                secounds -= 1f;
                timeStart += 1;
                PlayerPrefsX.SetLong("timeStart", timeStart);
                
                if (timeStart >= timeEnd) {
                    spin.SetActive(true);
                    moreRewards.SetActive(false);
                    showTimeLeft = false;
                }
                
            }
        }

    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (showTimeLeft) {
                // The delay is the remaining cooldown, raised to at least 60 seconds: 25 seconds
                // left schedules the notification in 60.
                int prslja = (int)timeLeft.TotalSeconds;
                prslja = prslja < 60 ? 60 : prslja;
                Debug.Log("___________ zakazuje notif za " + prslja + "sec pokupio nagradu");
                CommunicationController.communicationController.SqueduleNotif(FREE_SPIN_NOTIFICATION_ID, FREE_SPIN_NOTIFICATION_TEXT, prslja);
            } else {
                Debug.Log("___________ zakazuje notif nije pokupio nagradu");
                CommunicationController.communicationController.SqueduleNotif(FREE_SPIN_NOT_COLLECTED_NOTIFICATION_ID, FREE_SPIN_NOTIFICATION_TEXT, 0);
            }
        }
        else
        {
            // On resume, timeStart is not reread from the clock; the countdown continues from its
            // last value.
            time = 0;
            PlayerPrefsX.SetLong("timeStart", timeStart);

            if (timeStart >= timeEnd) {
                spin.SetActive(true);
                moreRewards.SetActive(false);
                showTimeLeft = false;
            }
        }
    }

    public void StartCounting()
    {
        timeStart = (long)(DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefsX.SetLong("timeStart", timeStart);


        timeEnd = NewEndTime();
        spin.SetActive(false);
        moreRewards.SetActive(true);
        notification.GetComponent<NotifHelper>().SetShowBool(false);

        showTimeLeft = true;
        Debug.Log("UDJE OVDE"); 
        PlayerPrefs.SetInt("notifSpin", 1);
    }

    public long NewEndTime()
    {
        // Example: timeStart 1000 and hoursBetweenSpins 4 give 1000 + 14400 = 15400, which is also
        // saved.
        long newend = timeStart + (long)TimeSpan.FromHours(hoursBetweenSpins).TotalSeconds;
        PlayerPrefsX.SetLong("timeEnd", newend);
        return newend;
    }

    public void ResetTimePrefs()
    {
        // Zeroes both keys, so the next Start treats the spin as available.
        PlayerPrefsX.SetLong("timeStart", 0);
        PlayerPrefsX.SetLong("timeEnd", 0);
    }
}
