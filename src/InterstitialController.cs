/*
 * Shows interstitials through CommunicationController from one instance kept across scene loads,
 * and passes the location as its lowercase enum name. Each request starts a 2-second watchdog,
 * which InterstitialOpened stops. InterstitialNoFill and InterstitialClosed both clear the pending
 * location, so the same location can be requested again. If no open arrives in time, the watchdog
 * runs the no-fill path and then sets skipIntersttitialFinishedProcedure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Events;

public class InterstitialController : MonoBehaviour
{
	private static int minTimeBetweenAdsMS = 60*1000;//1 min
    public enum InterstitialLocationType
    {
        NOT_INITIALIZED,
        ENTRY_CONTINUE,
    }
    public UnityEvent onNextLevelInterstitial;
    public static InterstitialController interstitialController;
    private DateTime timeWhenLastInterstitialWasClosed;
    public InterstitialController.InterstitialLocationType lastInterstitialLocationInvokeType;
    private float safeSwitchIntersttitalCorutineTime = 2f;
    private bool skipIntersttitialFinishedProcedure;

    /// <summary>
    /// Set in the constructor, so the static reference points at the most recently constructed
    /// instance.
    /// </summary>
    public InterstitialController()
	{
        interstitialController = this;
	}

    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        minTimeBetweenAdsMS = 60 * 1000;
        // Starts the close time 60 seconds in the past, so the 60000 ms gap has already elapsed at
        // startup.
        timeWhenLastInterstitialWasClosed = DateTime.Now.AddMilliseconds(-minTimeBetweenAdsMS);
    }

    public void ShowInterstitial(InterstitialController.InterstitialLocationType interstitialLocationType)
    {
        // A request for the location that is still pending is dropped. After a reset the pending
        // value is NOT_INITIALIZED, so a request for that value is dropped too.
        if (lastInterstitialLocationInvokeType == interstitialLocationType)
        {
            return;
        }
        lastInterstitialLocationInvokeType = interstitialLocationType;

        StartSafeSwitch();
        CommunicationController.communicationController.ShowInterstitial(ReturnInterstitialLocationTypeToString(interstitialLocationType));

    }

    private void StartSafeSwitch()
    {
        skipIntersttitialFinishedProcedure = false;
        Debug.Log("IntersttitalSafeSwitch StartSafeSwitch Initialized");
        // Stopping by name first keeps a single watchdog, and a restart within 2 s begins a fresh
        // wait.
        StopCoroutine("SafeInterstitialSwitchCorutine");
        StartCoroutine("SafeInterstitialSwitchCorutine");
    }

    private void StopSafeSwitch()
    {
        StopCoroutine("SafeInterstitialSwitchCorutine");
        Debug.Log("IntersttitalSafeSwitch StopSafeSwitch called");
    }

    IEnumerator SafeInterstitialSwitchCorutine()
    {
        yield return new WaitForSeconds(safeSwitchIntersttitalCorutineTime);
        InterstitialNoFill();
        skipIntersttitialFinishedProcedure = true;
        Debug.Log("IntersttitalSafeSwitch safeSwitchIntersttitalCorutineTime timedout--> SafeSwitchCorutine Activated");

    }

    public void InterstitialClosed()
    {
        // Records the close time and frees the location for the next request.
        timeWhenLastInterstitialWasClosed = DateTime.Now;
        ResetLastInvokeType();

        Debug.LogError("Interstitial closed");
        if (skipIntersttitialFinishedProcedure == true)
        {
            return;
        }
    }

    public void InterstitialOpened()
    {
        StopSafeSwitch();
    }

    public void InterstitialNoFill()
    {
        StopSafeSwitch();
        ResetLastInvokeType();
        if (skipIntersttitialFinishedProcedure == true)
        {
            return;
        }
    }

    private void ResetLastInvokeType()
    {
        lastInterstitialLocationInvokeType = InterstitialController.InterstitialLocationType.NOT_INITIALIZED;
    }

    private string ReturnInterstitialLocationTypeToString(InterstitialLocationType location)
    {
        return System.Enum.GetName(location.GetType(), location).ToLower();
    }
	
}
