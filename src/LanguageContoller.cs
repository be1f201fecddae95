/*
 * Chooses a language name, loads a localization XML asset and hands each string to the UI or to
 * other game classes. Awake reads the saved choice from PlayerPrefs, or on first run derives it
 * from the device language and saves it. Start then applies it through ChangeLanguage.
 * ChangeLanguage parses the XML, takes the children of the element for that language and splits
 * them in two. The first texts.Length children fill the Text array by position, and the rest go by
 * element name into static fields or singleton instances of other classes. SetLanguage saves a new
 * choice, applies it and tells the logo helper.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class LanguageContoller : MonoBehaviour
{
    /// <summary>
    /// Parsed again on every ChangeLanguage call, so it must stay assigned for the whole lifetime
    /// of the component.
    /// </summary>
    public TextAsset xmlFile;
    /// <summary>
    /// Slot i gets the text of child node i under the language element, so the order of elements in
    /// the XML must match the order of this array.
    /// </summary>
    public Text[] texts;
    public Button[] lvlButns;

    static Dictionary<string, int> vv;

    /// <summary>
    /// Holds the element name of the current language, such as "english", as used in the XPath
    /// built by ChangeLanguage.
    /// </summary>
    string language;
    public LogoHelper logo;

    void Awake()
    {
        // An unset key reads back as an empty string, so the first launch falls through to device
        // detection, and the result is stored so later launches skip it.
        language = PlayerPrefs.GetString("language");

        if (language.Equals(string.Empty))
        {
            language = GetLanguageFormDevice();
            PlayerPrefs.SetString("language", language);
        }
    }

    void Start()
    {

        ChangeLanguage(language);
    }

    /// <summary>
    /// Applies the current language again without saving it to PlayerPrefs or notifying the logo.
    /// </summary>
    void Test()
    {
        ChangeLanguage(language);
    }

    /// <summary>
    /// Saves before applying, so the next Awake restores this choice. The logo check runs only
    /// after all texts have been updated.
    /// </summary>
    public void SetLanguage(string lang)
    {
        PlayerPrefs.SetString("language", lang);
        ChangeLanguage(lang);
        logo.CheckLanguage();
    }

    /// <summary>
    /// Rebuilds the XmlDocument from xmlFile on every call and overwrites every target it reaches.
    /// A target whose node is absent in the chosen language keeps its previous value.
    /// </summary>
    void ChangeLanguage(string lang)
    {
        language = lang;
        var doc = new XmlDocument();
        // Clearing the resolver stops the loader from fetching external DTDs or entities while the
        // in-memory string is parsed.
        doc.XmlResolver = null;
        var contents = xmlFile.text;
        doc.Load(new StringReader(contents));
        // Selects the language element under any languages element in the document, for example
        // "//languages/deutsch". If no element matches, SelectSingleNode returns null and the
        // ChildNodes access throws.
        string path = "//languages/" + lang;
        XmlNodeList nodes = doc.SelectSingleNode(path).ChildNodes;
        // Example with texts.Length = 5: nodes 0 to 4 are assigned by position to texts[0] to
        // texts[4], and node 5 onward is routed by element name.
        for (int i = 0; i < nodes.Count; i++)
        {

            // Equivalent to i >= texts.Length. Only nodes past the positional block have their
            // names checked, so a named element placed too early is treated as a positional Text.
            if (i > (texts.Length - 1))
            {
                // Each case copies the node's inner text into one fixed destination. An element
                // name that is not listed reaches default and is ignored.
                switch (nodes[i].Name)
                {
                    case "freeSpin":
                        Timer.freeSpinText = nodes[i].InnerText;
                        break;
                    case "music1":
                        SettingsController.music1 = nodes[i].InnerText;
                        break;
                    case "music2":
                        SettingsController.music2 = nodes[i].InnerText;

                        break;
                    case "level":
                        PlayerPrefsController.txt = nodes[i].InnerText;
                        break;
                    case "dialogInformatika":
                        Tutorial.dialog1 = nodes[i].InnerText;
                        break;
                    case "geografija1":
                        Tutorial.dialog2 = nodes[i].InnerText;
                        break;
                    case "geografija2":
                        Tutorial.dialog3 = nodes[i].InnerText;
                        break;
                    case "basta1":
                        Tutorial.dialog4 = nodes[i].InnerText;
                        break;
                    case "basta2":
                        Tutorial.dialog5 = nodes[i].InnerText;
                        break;
                    case "library1":
                        Tutorial.dialog6 = nodes[i].InnerText;
                        break;
                    case "library2":
                        Tutorial.dialog7 = nodes[i].InnerText;
                        break;
                    case "points":
                        Level.pointsText = nodes[i].InnerText;
                        break;
                    case "useHints":
                        HelpScreen.useHint = nodes[i].InnerText;
                        break;
                    case "useSkips":
                        HelpScreen.useSkip = nodes[i].InnerText;
                        break;
                    case "getMoreHints":
                        HelpScreen.getMoreHints = nodes[i].InnerText;
                        break;
                    case "getMoreSkips":
                        HelpScreen.getMoreSkips = nodes[i].InnerText;
                        break;
                    case "fizicko1":
                        Tutorial.dialog8 = nodes[i].InnerText;
                        break;
                    case "fizicko2":
                        Tutorial.dialog9 = nodes[i].InnerText;
                        break;
                    case "lastLevel":
                        Tutorial.dialog10 = nodes[i].InnerText;
                        break;
                    case "lastLevel2":
                        Tutorial.dialog11 = nodes[i].InnerText;
                        break;
                    case "sound1":
                        SettingsController.sound1 = nodes[i].InnerText;
                        break;
                    case "sound2":
                        SettingsController.sound2 = nodes[i].InnerText;
                        break;
                    case "LikeonFacebook":
                        // Indices 0 to 11 of this array are written by the twelve cases from here
                        // to "Share". They need CheckExternalAppsHalper.instance to be set and its
                        // array to hold at least twelve entries when this runs.
                        CheckExternalAppsHalper.instance.texts[0] = nodes[i].InnerText;
                        break;
                    case "ShareonFacebook":
                        CheckExternalAppsHalper.instance.texts[1] = nodes[i].InnerText;
                        break;
                    case "FollowonTwitter":
                        CheckExternalAppsHalper.instance.texts[2] = nodes[i].InnerText;
                        break;
                    case "ShareonTwitter":
                        CheckExternalAppsHalper.instance.texts[3] = nodes[i].InnerText;
                        break;
                    case "LikeonInstagram":
                        CheckExternalAppsHalper.instance.texts[4] = nodes[i].InnerText;
                        break;
                    case "ShareonInstagram":
                        CheckExternalAppsHalper.instance.texts[5] = nodes[i].InnerText;
                        break;
                    case "InviteFriends":
                        CheckExternalAppsHalper.instance.texts[6] = nodes[i].InnerText;
                        break;
                    case "VisitViber":
                        CheckExternalAppsHalper.instance.texts[7] = nodes[i].InnerText;
                        break;
                    case "VisitVK":
                        CheckExternalAppsHalper.instance.texts[8] = nodes[i].InnerText;
                        break;
                    case "VisitTelegram":
                        CheckExternalAppsHalper.instance.texts[9] = nodes[i].InnerText;
                        break;
                    case "VisitLine":
                        CheckExternalAppsHalper.instance.texts[10] = nodes[i].InnerText;
                        break;
                    case "Share":
                        CheckExternalAppsHalper.instance.texts[11] = nodes[i].InnerText;
                        break;
                    case "spinTxt":
                        // These three cases write straight into Text components on the
                        // PlayerPrefsController instance, unlike most cases, which only store a
                        // string for later use.
                        PlayerPrefsController.instance.spinTxt.text = nodes[i].InnerText;
                        break;
                    case "stopTxt":
                        PlayerPrefsController.instance.stopTxt.text = nodes[i].InnerText;
                        break;
                    case "spinAgainTxt":
                        PlayerPrefsController.instance.spinAgainTxt.text = nodes[i].InnerText;
                        break;
					case "spinFail":
						Timer.spinerFailTxt = nodes [i].InnerText;
						break;
					case "tapToContinue":
						Tutorial.tapToContinue = nodes [i].InnerText;
						break;
					case "tapToContinueNative":
						NativeInterstitialAdController.tapToContinue = nodes [i].InnerText;
						break;

					case "better":
						LevelController.percentText1 = nodes [i].InnerText;
						break;
					case "players":
						LevelController.percentText2 = nodes [i].InnerText;
						break;
					case "spinFail2":
						Timer.spinerFailTxt2 = nodes [i].InnerText;
						break;
					case "selectedSave":
						GPlaySkripta.selectSaveGame = nodes [i].InnerText;
						break;
	                case "saveProgress":
	                    GPlaySkripta.saveProgress = nodes[i].InnerText;
	                    break;
					
	                 case"levelBetter":
					LevelController.percentText3=nodes[i].InnerText;
						break;
					case"lv15":
					TextHints.text1 = nodes [i].InnerText;
						break;
					case"lv24":
						TextHints.text2 = nodes [i].InnerText;
						break;
					case"lv31":
						TextHints.text3 = nodes [i].InnerText;
						break;
					case"lv31_2":
						TextHints.text4 = nodes [i].InnerText;
						break;
					case"lv34":
						TextHints.text5 = nodes [i].InnerText;
						break;
					case"lv37":
						TextHints.text6 = nodes [i].InnerText;
						break;
					case"lv46":
						TextHints.text7 = nodes [i].InnerText;
						break;
					case"lv56":
						TextHints.text8 = nodes [i].InnerText;
						break;
					case"biblioteka_01":
						Tutorial.dialog12 = nodes [i].InnerText;
						break;
					case"biblioteka_02":
						Tutorial.dialog13 = nodes [i].InnerText;
						break;
                            // Same pattern as the other Timer cases: the string is stored in a
                            // static field for the Timer to read.
                            case "freeSpinText3":
                                Timer.freeSpinText3=nodes[i].InnerText;
                                break;
                    default:
                        break;
                }
            }
            else
            {
                // A null slot skips its node, but the node still uses up that position, so the
                // following nodes keep their alignment.
                if (texts[i] != null)
                {
                    texts[i].text = nodes[i].InnerText;
                }  
            }
        }

    }


    /// <summary>
    /// Maps Application.systemLanguage to an element name in the XML. Each returned string must
    /// match a child of languages exactly. Any system language not listed here, including Unknown,
    /// falls through to "english".
    /// </summary>
    string GetLanguageFormDevice()
    {
        if (Application.systemLanguage == SystemLanguage.French)
        {
            return "francis";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            return "deutsch";
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            return "italiano";
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            return "portugales";
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return "ruski";
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            return "espanol";
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            return "turkey";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            return "japanese";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            return "korean";
        }
        else {
            return "english";
        }
    }
}
