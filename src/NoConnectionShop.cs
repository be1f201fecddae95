/*
 * Hides the screens that were showing when a no-connection dialog opens, and shows them again when
 * this component is disabled. A caller first records the origin with CheckFromWhere.
 * OnEnableDialog then hides that origin's screens after a very short Invoke delay, and OnDisable
 * turns the same screens back on. For the finish dialog it also sets the first six persistent
 * onDisable listeners of screen 3's OnStart component to Off before hiding it, and back to
 * runtime-only before showing it. Both switches read the stored string, so CheckFromWhere must run
 * before either path.
 */
using UnityEngine;
using UnityEngine.Events;

public class NoConnectionShop : MonoBehaviour {

    //screens[0] Start screen
    //screens[1] Shop screen
    //screens[2] ShopUI screen
    //screens[3] No Internet Finish Dialog
    //screens[4] No Internet Rate dialog
    //screens[5] No internet Settings rate
    //screens[6] No internet Settings UI
    //screens[7] Settings button start screen
    //screens[8] Settings button shop
    //screens[9] Coin
    public GameObject[] screens;
    /// <summary>
    /// Origin key set by CheckFromWhere; an unset or unknown value reaches the default branch in
    /// both switches, which only logs an error.
    /// </summary>
    string fromWhere;

    public void CheckFromWhere(string name)
    {
        fromWhere = name;
        
        Debug.Log("NO_CONNECTION CheckFromWhere"+name);
    }

    /// <summary>
    /// Unity calls this when the component or its GameObject is disabled, so it reverses what delay
    /// hid. Each case must mirror its case in delay; for example "shopUI" hides screens 2, 8 and 9
    /// there and activates the same three here.
    /// </summary>
    public void OnDisable()
    {
        Debug.Log("NO_CONNECTION SWITCH " + fromWhere);
        switch (fromWhere)
        {
            case "startScreen":
                screens[0].SetActive(true);
                screens[7].SetActive(true);
                break;
            case "shop":
                screens[1].SetActive(true);
                screens[7].SetActive(true);
                break;
            case "shopUI":
                screens[2].SetActive(true);
                screens[8].SetActive(true);
                screens[9].SetActive(true);
                break;
            case "finish":
                // Listeners 0 to 5 were set to Off in delay just before screen 3 was deactivated;
                // this sets them back to runtime-only before the screen is shown again.
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(1, UnityEventCallState.RuntimeOnly);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(2, UnityEventCallState.RuntimeOnly);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(3, UnityEventCallState.RuntimeOnly);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(4, UnityEventCallState.RuntimeOnly);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(5, UnityEventCallState.RuntimeOnly);
                screens[3].SetActive(true);
                break;
            case "rateDialog":
                screens[0].SetActive(true);
                screens[4].SetActive(true);
                screens[7].SetActive(true);
                break;
            case "settingsRate":
                screens[5].SetActive(true);
                screens[7].SetActive(true);
                break;
            case "settingsUIRate":
                Debug.Log("ON-DISABLE");
                screens[6].SetActive(true);
                screens[8].SetActive(true);
                screens[9].SetActive(true);
                break;
            default:
                Debug.Log("<color=red>Error</color>");
                break;
        }
    }

    /// <summary>
    /// Hides through Invoke rather than directly, so the hide happens after this call returns, on a
    /// later frame.
    /// </summary>
    public void OnEnableDialog()
    {
        Invoke("delay", 0.0008f);

    }

    /// <summary>
    /// Reached only through the string in OnEnableDialog's Invoke, so renaming this method breaks
    /// that call.
    /// </summary>
    void delay()
    {
        Debug.Log("NO_CONNECTION SWITCH " + fromWhere);
        switch (fromWhere)
        {
            case "startScreen":
                screens[0].SetActive(false);
                screens[7].SetActive(false);
                break;
            case "shop":
                screens[1].SetActive(false);
                screens[7].SetActive(false);
                break;
            case "shopUI":
                screens[2].SetActive(false);
                screens[8].SetActive(false);
                screens[9].SetActive(false);
                break;
            case "finish":
                // All six listener states are set before screen 3 is deactivated.
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(0, UnityEventCallState.Off);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(1, UnityEventCallState.Off);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(2, UnityEventCallState.Off);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(3, UnityEventCallState.Off);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(4, UnityEventCallState.Off);
                screens[3].GetComponent<OnStart>().onDisable.SetPersistentListenerState(5, UnityEventCallState.Off);
                screens[3].SetActive(false);
                break;
            case "rateDialog":
                screens[0].SetActive(false);
                screens[4].SetActive(false);
                screens[7].SetActive(false);
                break;
            case "settingsRate":
                screens[5].SetActive(false);
                screens[7].SetActive(false);
                break;
            case "settingsUIRate":
                Debug.Log("ON-ENABLE");
                screens[6].SetActive(false);
                screens[8].SetActive(false);
                screens[9].SetActive(false);
                break;
            default:
                Debug.Log("<color=red>Error</color>");
                break;
        }
    }
}
