// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): AdLoader.LoadAd delivers a blank placeholder native ad, with empty texts and blank textures, through the loaded event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Only writes the app id to the log, whereas the real SDK starts itself up with it.
        /// </summary>
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds.Initialize " + appId);
        }
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdLoader
    {
        public event EventHandler<UnifiedNativeAdEventArgs> OnUnifiedNativeAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Kept but never used to fetch anything, whereas the real loader requests ads for this
        /// unit id.
        /// </summary>
        readonly string adUnitId;

        AdLoader(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Raises OnUnifiedNativeAdLoaded with a new placeholder ad before returning. A null
        /// request raises OnAdFailedToLoad instead.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (request == null)
            {
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs("No ad request"));
                }
                return;
            }
            if (OnUnifiedNativeAdLoaded != null)
            {
                // The real SDK answers later, after a network request, rather than within LoadAd.
                OnUnifiedNativeAdLoaded(this, new UnifiedNativeAdEventArgs(new UnifiedNativeAd()));
            }
        }

        public class Builder
        {
            readonly string adUnitId;

            public Builder(string adUnitId)
            {
                this.adUnitId = adUnitId;
            }

            public Builder ForUnifiedNativeAd()
            {
                return this;
            }

            public AdLoader Build()
            {
                return new AdLoader(adUnitId);
            }
        }
    }

    public class UnifiedNativeAdEventArgs : EventArgs
    {
        public UnifiedNativeAd nativeAd { get; set; }

        public UnifiedNativeAdEventArgs(UnifiedNativeAd nativeAd)
        {
            this.nativeAd = nativeAd;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }

        public AdFailedToLoadEventArgs(string message)
        {
            Message = message;
        }
    }

    /// <summary>
    /// A placeholder ad: empty texts, one blank image and a blank icon. Registering an object
    /// remembers it and succeeds for any object that is not null.
    /// </summary>
    public class UnifiedNativeAd
    {
        readonly Texture2D image = new Texture2D(16, 9);
        readonly Texture2D icon = new Texture2D(8, 8);
        readonly Dictionary<string, GameObject> registered = new Dictionary<string, GameObject>();
        readonly List<GameObject> registeredImages = new List<GameObject>();

        public List<Texture2D> GetImageTextures()
        {
            return new List<Texture2D> { image };
        }

        public Texture2D GetIconTexture()
        {
            return icon;
        }

        public string GetHeadlineText()
        {
            // The headline, body and call-to-action texts are always empty here, whereas a served
            // ad carries the advertiser's texts.
            return "";
        }

        public string GetBodyText()
        {
            return "";
        }

        public string GetCallToActionText()
        {
            return "";
        }

        public bool RegisterHeadlineTextGameObject(GameObject gameObject)
        {
            return Register("headline", gameObject);
        }

        public bool RegisterBodyTextGameObject(GameObject gameObject)
        {
            return Register("body", gameObject);
        }

        public bool RegisterCallToActionGameObject(GameObject gameObject)
        {
            return Register("callToAction", gameObject);
        }

        public bool RegisterIconImageGameObject(GameObject gameObject)
        {
            return Register("icon", gameObject);
        }

        public bool RegisterAdChoicesLogoGameObject(GameObject gameObject)
        {
            return Register("adChoicesLogo", gameObject);
        }

        /// <summary>
        /// Returns how many of the objects were registered.
        /// </summary>
        public int RegisterImageGameObjects(List<GameObject> gameObjects)
        {
            int count = 0;
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject != null)
                {
                    registeredImages.Add(gameObject);
                    count++;
                }
            }
            return count;
        }

        bool Register(string part, GameObject gameObject)
        {
            if (gameObject == null)
            {
                return false;
            }
            registered[part] = gameObject;
            return true;
        }
    }
}
