/*
 * Works out which of three countries the player belongs to for sharing. An IP lookup of the
 * country code is stored once in PlayerPrefs, and ReturnCountryForShare combines it with the
 * system language. Start runs the lookup only when no code is stored. CheckExternalApps is
 * initialised afterwards either way, even if the request fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using SimpleJSON;

public class GeoLocationHelper : MonoBehaviour
{
    public enum DetectedCountry { COUNTRY_CODE_NOT_FOUND, RUSSIA, KOREA ,JAPAN};
    public static GeoLocationHelper geoLocationHelper;
    public static string TAG_COUNTRY_CODE = "countryCode";
    public static string LINK_ON_IP_SERVICE = "http://ip-api.com/json";
    public bool testGeoLocationEnabled = false;
    public DetectedCountry detectedCountryForTest;

    public GeoLocationHelper()
    {
        geoLocationHelper = this;
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        if(!PlayerPrefs.HasKey("zemlja"))
        {
            // The coroutine is started by its name as a string, so this text must match the method
            // name.
            StartCoroutine("tryToFindCountryUsingIP");
        }else
        {
            CheckExternalApps._instanca.Init();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator tryToFindCountryUsingIP()
    {
        // On a network error nothing is stored, so the lookup runs again on the next launch. A
        // parsed reply stores its countryCode value, which stops later lookups.
        using (UnityWebRequest www = UnityWebRequest.Get(LINK_ON_IP_SERVICE))
        {
           yield return www.Send();

           if (www.isNetworkError)
           {
                  
           }else
           {
                //Изпълнява се ако е установена връзка без грешки
                JSONNode N = JSON.Parse(www.downloadHandler.text);
                string countryCode = N[TAG_COUNTRY_CODE].Value;
                PlayerPrefs.SetString("zemlja", countryCode);
                PlayerPrefs.Save();
           }

            CheckExternalApps._instanca.Init();
        }

    }

    /// <summary>
    /// The system language takes priority over the stored code: a device set to Japanese returns
    /// JAPAN even if the stored code is RU. With no stored code, the default is the enum name
    /// itself, which matches none of RU, KR or JP, so the result is COUNTRY_CODE_NOT_FOUND.
    /// </summary>
    public DetectedCountry ReturnCountryForShare()
    {
        SystemLanguage trenutni = Application.systemLanguage;
        if (trenutni == SystemLanguage.Russian)
        {
            return DetectedCountry.RUSSIA;

        }
        else if(trenutni == SystemLanguage.Korean)
        {
            return DetectedCountry.KOREA;

        }
        else if (trenutni == SystemLanguage.Japanese)
        {
            return DetectedCountry.JAPAN;

        }

        string detectedCountryResult = PlayerPrefs.GetString("zemlja", DetectedCountry.COUNTRY_CODE_NOT_FOUND.ToString());
        if (detectedCountryResult.Equals("RU"))
        {
            return DetectedCountry.RUSSIA;
        }
        else if(detectedCountryResult.Equals("KR"))
        {
            return DetectedCountry.KOREA;
        }
        else if (detectedCountryResult.Equals("JP"))
        {
            return DetectedCountry.JAPAN;
        }
        else
        {
            return DetectedCountry.COUNTRY_CODE_NOT_FOUND;
        }
    }

    /// <summary>
    /// Sets Level.askUsUsed, then sends players detected as Russian to FollowOnVkGame and everyone
    /// else to VisitGamePage.
    /// </summary>
    public void AskUs()
    {
        Level.askUsUsed = true;
        if (ReturnCountryForShare() == DetectedCountry.RUSSIA)
        {
            CommunicationController.communicationController.FollowOnVkGame();
        }
        else
        {
            CommunicationController.communicationController.VisitGamePage();
        }
    }

}
