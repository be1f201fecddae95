/*
 * Switches a shop panel between a layout with a reward slot and one without. The choice depends on
 * network reachability and on whether video ads are ready. With no network, or with no ready ad,
 * it hides the reward slot and dividers, sets the layout group's spacing to 105, disables
 * scrolling and calls NoInternetShop. When ads are ready it shows them, sets the spacing to 45.6
 * and enables scrolling. SetOnEnable applies this once, and Update applies it again every waitTime
 * seconds. It needs a ScrollRect on child 0, and both HorizontalLayoutGroup and OnEnableOnDisable
 * on child(0).child(0).child(0).
 */
using UnityEngine;
using UnityEngine.UI;

public class HintViewHelper : MonoBehaviour
{

    public GameObject dividers;
    public GameObject rewardSlot;
    /// <summary>
    /// Seconds since the last check; Update adds deltaTime to it and resets it to zero after each
    /// check.
    /// </summary>
    float timer = 0f;
    public float waitTime = 0.5f; // how often to run the function

    public void SetOnEnable()
    {
        // Reachability is tested first, so the ad query runs only when a network is reported.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 105f;
            transform.GetChild(0).GetComponent<ScrollRect>().enabled = false;

            rewardSlot.SetActive(false);
            dividers.SetActive(false);

            transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<OnEnableOnDisable>().NoInternetShop();
            return;
        }

        if (VideoController.videoController.AreVideoAdsReady())
        {
            dividers.SetActive(true);
            rewardSlot.SetActive(true);


            transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 45.6f;
            transform.GetChild(0).GetComponent<ScrollRect>().enabled = true;

            Debug.Log("SetDivider");


        }
        else
        {
            transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 105f;
            transform.GetChild(0).GetComponent<ScrollRect>().enabled = false;

            rewardSlot.SetActive(false);
            dividers.SetActive(false);

            transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<OnEnableOnDisable>().NoInternetShop();

        }
    }

    private void Update()
    {

        timer += Time.deltaTime;

        // For example, with waitTime 0.5 at 60 fps the check runs about every 31st frame. Setting
        // timer to zero instead of subtracting waitTime drops the leftover time, so each period
        // runs slightly longer than waitTime.
        if (timer > waitTime)
        {
            // The same three branches as SetOnEnable. NoInternetShop is called on every tick while
            // offline or without ads, not only when the state changes.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                transform.GetChild(0).GetComponent<ScrollRect>().enabled = false;

                rewardSlot.SetActive(false);
                dividers.SetActive(false);

                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<OnEnableOnDisable>().NoInternetShop();
            }
            else if (VideoController.videoController.AreVideoAdsReady())
            {
                dividers.SetActive(true);
                rewardSlot.SetActive(true);

                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 45.6f;
                transform.GetChild(0).GetComponent<ScrollRect>().enabled = true;
            }
            else
            {
                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                transform.GetChild(0).GetComponent<ScrollRect>().enabled = false;

                rewardSlot.SetActive(false);
                dividers.SetActive(false);

                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<OnEnableOnDisable>().NoInternetShop();
            }

            timer = 0f;
        }
    }
}
