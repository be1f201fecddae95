/*
 * Lays out the shop's coin-offer row from three inputs: the SpecialOfferTimer singleton's
 * showTimeLeft, network reachability, and whether VideoController has video ads ready. On enable
 * it arranges the row once and chooses which fixed coin offers give way to the special offer.
 * After that, Update mirrors the special-offer visibility every frame and re-applies the layout
 * every waitTime seconds. With ads ready, the row uses tight spacing, scrolling and a shown child
 * 0. Otherwise it uses wide spacing, no scrolling, a hidden child 0, and mostly a call to
 * NoInternetShop. The code needs a ScrollRect on the grandparent and at least 16 children under
 * the fourth ancestor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CoinHelper : MonoBehaviour
{
    /// <summary>
    /// Seconds since the last layout check; it is reset to 0 after each check.
    /// </summary>
    float timer = 0;
    /// <summary>
    /// Holds at least five offers, since the sibling-order methods index 0 to 4.
    /// </summary>
    public GameObject[] shopOffers;
    public float waitTime = 0.5f;

    void OnEnable()
    {
        OnEnableCheckRaspored();

    }

    void Update()
    {
        // This runs every frame, apart from the timer. With no time left shown, both special-offer
        // objects are hidden and traka and traka2 are shown; otherwise it is the reverse.
        if (SpecialOfferTimer.instance.showTimeLeft == false)
        {
            SpecialOfferTimer.instance.specialOfferObj.gameObject.SetActive(false);
            SpecialOfferTimer.instance.traka.SetActive(true);
            SpecialOfferTimer.instance.specialOfferObj2.gameObject.SetActive(false);
            SpecialOfferTimer.instance.traka2.SetActive(true);
        }
        else
        {
            SpecialOfferTimer.instance.specialOfferObj.gameObject.SetActive(true);
            SpecialOfferTimer.instance.traka.SetActive(false);
            SpecialOfferTimer.instance.specialOfferObj2.gameObject.SetActive(true);
            SpecialOfferTimer.instance.traka2.SetActive(false);
        }

        timer += Time.deltaTime;
        // Strictly greater, so with waitTime 0.5 a check runs on the first frame after more than
        // half a second has built up, about twice a second.
        if (timer > waitTime)
        {
            // Checked before ads, so being offline wins even if ads report ready.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Both branches set the same wide layout; only the branch without a special offer
                // also calls NoInternetShop.
                if (SpecialOfferTimer.instance.showTimeLeft == true)
                {
                    GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                    
                    transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                    transform.GetChild(0).gameObject.SetActive(false);
                    
                    transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                }
                else
                {
                    GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                    transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                    
                    transform.GetChild(0).gameObject.SetActive(false);
                    transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                    
                    GetComponent<OnEnableOnDisable>().NoInternetShop();

                }
            }
            else if (VideoController.videoController.AreVideoAdsReady())
            {
                // Ads are ready: spacing tightens to 45.6, scrolling is turned on, and child 0 and
                // the fourth ancestor's child 15 are shown.
                transform.GetChild(0).gameObject.SetActive(true);

                GetComponent<HorizontalLayoutGroup>().spacing = 45.6f;
                transform.parent.parent.GetComponent<ScrollRect>().enabled = true;
                
                transform.GetChild(0).gameObject.SetActive(true);
                
                transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(true);
                
            }  
            else
            {
                transform.GetChild(0).gameObject.SetActive(false); //FREE COINS BUTTON IMAGE
                

                // Online but with no ads ready; both branches set the wide layout and call
                // NoInternetShop.
                if (SpecialOfferTimer.instance.showTimeLeft == false)
                {
                    GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                    transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                    transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                    
                    GetComponent<OnEnableOnDisable>().NoInternetShop();

                }
                else
                {
                    GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                    transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                    transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                    
                    GetComponent<OnEnableOnDisable>().NoInternetShop();

                }
            }
            // Resets only after a check, so the next one waits a full waitTime again.
            timer = 0;
        }

    }

    /// <summary>
    /// Gives the five offers sibling indices 0 to 4 in array order, which sets their left-to-right
    /// order in a layout group when they share a parent.
    /// </summary>
    void SetHigherToLower()
    {
        Debug.Log("HIGHER TO LOWER");

        shopOffers[0].transform.SetSiblingIndex(0);
        shopOffers[1].transform.SetSiblingIndex(1);
        shopOffers[2].transform.SetSiblingIndex(2);
        shopOffers[3].transform.SetSiblingIndex(3);
        shopOffers[4].transform.SetSiblingIndex(4);
    }

    /// <summary>
    /// Each SetSiblingIndex call shifts the other siblings, so call order matters. If the five are
    /// the parent's only children and start in array order, the result is 0, 1, 4, 3, 2: moving 4
    /// to index 2 gives 0, 1, 4, 2, 3, then moving 3 to index 3 gives 0, 1, 4, 3, 2.
    /// </summary>
    void SetLowerToHigher()
    {
        Debug.Log("LOWER TO HIGHER");

        shopOffers[0].transform.SetSiblingIndex(0);
        shopOffers[4].transform.SetSiblingIndex(2);
        shopOffers[3].transform.SetSiblingIndex(3);
        shopOffers[2].transform.SetSiblingIndex(4);
        shopOffers[1].transform.SetSiblingIndex(1);
    }

    /// <summary>
    /// Uses the same decision tree as Update's timed check, run once on enable so the row is right
    /// before the first tick. In the branch with no ads and no special offer, it also moves the
    /// row's world x to 0.
    /// </summary>
    void OnEnableCheckRaspored()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (SpecialOfferTimer.instance.showTimeLeft == true)
            {
                GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                
                GetComponent<OnEnableOnDisable>().NoInternetShop();
            }
        }
        else if (VideoController.videoController.AreVideoAdsReady())
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            GetComponent<HorizontalLayoutGroup>().spacing = 45.6f;
            transform.parent.parent.GetComponent<ScrollRect>().enabled = true;
            transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(true);
            
        }  
        else
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            if (SpecialOfferTimer.instance.showTimeLeft == false)
            {
                // Sets world position x to 0 and keeps y and z.
                transform.position = new Vector3(0, transform.position.y, transform.position.z);
                GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                GetComponent<OnEnableOnDisable>().NoInternetShop();
            }
            else
            {
                GetComponent<HorizontalLayoutGroup>().spacing = 105f;
                transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
                transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
                
                GetComponent<OnEnableOnDisable>().NoInternetShop();

            }
        }

        // coin offer rearange check
        if (SpecialOfferTimer.instance.showTimeLeft == false)
        {
            // With no special offer, both special-offer objects are hidden and both 20000 and 8500
            // pairs are shown.
            SpecialOfferTimer.instance.specialOfferObj.gameObject.SetActive(false);
            SpecialOfferTimer.instance.specialOfferObj2.gameObject.SetActive(false);
            SpecialOfferTimer.instance.offer20000.SetActive(true);
            SpecialOfferTimer.instance.offer20000_2.SetActive(true);
            SpecialOfferTimer.instance.offer8500.SetActive(true);
            SpecialOfferTimer.instance.offer8500_2.SetActive(true);
        }
        else
        {
            // The special offer replaces whichever fixed pair matches
            // CommunicationController.specialOfferCoins. Exactly "8500" hides the 8500 pair, and
            // any other value hides the 20000 pair. A hidden pair comes back only through the
            // no-special-offer branch above.
            if (CommunicationController.specialOfferCoins.Equals("8500") == true)
            {
                SpecialOfferTimer.instance.specialOfferObj.gameObject.SetActive(true);
                SpecialOfferTimer.instance.specialOfferObj2.gameObject.SetActive(true);
                SpecialOfferTimer.instance.offer8500.SetActive(false);
                SpecialOfferTimer.instance.offer8500_2.SetActive(false);
            }
            else
            {
                SpecialOfferTimer.instance.specialOfferObj.gameObject.SetActive(true);
                SpecialOfferTimer.instance.specialOfferObj2.gameObject.SetActive(true);
                SpecialOfferTimer.instance.offer20000.SetActive(false);
                SpecialOfferTimer.instance.offer20000_2.SetActive(false);
            }

        }
    }
}
