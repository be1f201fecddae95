/*
 * Runs a countdown for a special offer, stored as Unix-second start and end values under
 * PlayerPrefsX keys so it lasts across restarts. Start reloads a saved end time, and StartCounting
 * begins a new period of hoursBetweenSpins hours. Update advances the start value by real elapsed
 * seconds and shows the remaining time as hh:mm:ss in two texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpecialOfferTimer : MonoBehaviour
{
    public static SpecialOfferTimer instance;
    public double hoursBetweenSpins;
    public Text SpecialOfferTxt;
    public Text SpecialOfferTxt2;
    public static string specialOfferString;
    public static string specialOfferString2;
    public GameObject specialOfferObj;
    public GameObject specialOfferObj2;

    public GameObject offer8500;
    public GameObject offer8500_2;
    public GameObject offer20000;
    public GameObject offer20000_2;
    public GameObject traka;
    public GameObject traka2;


    private long timeEnd;
    private long timeStart;
    private TimeSpan timeLeft;
    public bool showTimeLeft;
    private float secounds;
    private DateTime epochStart;

    private int time;

    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start ()
    {
        
        epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        timeStart = (long) ((DateTime.UtcNow - epochStart).TotalSeconds);
        PlayerPrefsX.SetLong("specialOfferStart", timeStart);
        // An end of 0 means none was saved (ResetTimePrefs writes 0); timeEnd then keeps its
        // default 0, leaving no time.
        if(!PlayerPrefsX.GetLong("specialOfferEnd").Equals(0))
            {
            timeEnd = PlayerPrefsX.GetLong("specialOfferEnd");
        }
        timeLeft = TimeSpan.FromSeconds(timeEnd - timeStart);
        // A span exactly equal to a full period counts as not running.
        if (timeLeft.TotalHours <= 0 || timeLeft.TotalHours == hoursBetweenSpins)
        {
            showTimeLeft = false;
        }
        else
        {
            showTimeLeft = true;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Shows the value computed in the previous frame; Hours is only the hour part of the span,
        // so whole days are not shown.
        SpecialOfferTxt.text = string.Format("{0:00}", timeLeft.Hours) + ":" + string.Format("{0:00}", timeLeft.Minutes) + ":" + string.Format("{0:00}", timeLeft.Seconds);
        SpecialOfferTxt2.text = string.Format("{0:00}", timeLeft.Hours) + ":" + string.Format("{0:00}", timeLeft.Minutes) + ":" + string.Format("{0:00}", timeLeft.Seconds);

        timeLeft = TimeSpan.FromSeconds(timeEnd - timeStart);
        if (showTimeLeft)
        {
            // Unscaled time keeps counting while timeScale is 0. A gap of 2 s or more is added at
            // once, rounded, with the remainder dropped (2.4 adds 2); otherwise one second is
            // taken off and the rest carried.
            secounds += Time.unscaledDeltaTime;
            if(secounds >= 2f)
            {
                time += Mathf.RoundToInt(secounds);
                timeStart += Mathf.RoundToInt(secounds);
                PlayerPrefsX.SetLong("specialOfferStart", timeStart);
                secounds = 0f;
                if (timeStart >= timeEnd)
                {
                    showTimeLeft = false;
                }
            } else if (secounds >= 1f)
            {
                time += 1;
                --secounds;
                ++timeStart;
                PlayerPrefsX.SetLong("specialOfferStart", timeStart);
                if (timeStart >= timeEnd)
                {
                    showTimeLeft = false;
                }
            }
            
        }
    }
    void OnApplicationPause(bool pause)
    {
        if (pause && showTimeLeft)
        {
            int d = (int) timeLeft.TotalSeconds;
            d = (d < 60 ? 60 : d);
        }
        else
        {
        }
    }
    public void StartCounting()
    {
        // Ignored while a countdown is running, so repeated calls cannot extend it.
        if (!showTimeLeft)
        {
            secounds = 0;
            timeStart = (long)((DateTime.UtcNow - epochStart).TotalSeconds);
            PlayerPrefsX.SetLong("specialOfferStart", timeStart);
            timeEnd = NewEndTime();
            showTimeLeft = true;
        }
    }
    public long NewEndTime()
    { 
        // For example, 24 hours gives an end 86400 seconds after the start.
        long e = timeStart + (long) TimeSpan.FromHours(hoursBetweenSpins).TotalSeconds;
        PlayerPrefsX.SetLong("specialOfferEnd", e);
        return e;
    }
    public void ResetTimePrefs()
    {
        PlayerPrefsX.SetLong("specialOfferStart", 0);
        PlayerPrefsX.SetLong("specialOfferEnd", 0);
    }
}
