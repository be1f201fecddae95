/*
 * Sets the Text on this object to a zoom-in or zoom-out label in the language stored under the
 * PlayerPrefs key "language", each time the object is enabled. zoomOut picks which of two
 * ten-entry arrays is read, and each switch maps the stored string to an index. A missing or
 * unmatched value falls through to index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeText : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector: false reads zoomText, true reads zoomOutText.
    /// </summary>
    public bool zoomOut;
    string[] zoomText;
    string[] zoomOutText;

    void OnEnable()
    {
        if (zoomOut == false)
        {
            // Entry order must match the case indices below: 0 is the default and 1 through 9
            // follow the cases from "francis" to "korean". Adding a language means a new entry
            // here, one in zoomOutText, and a case in both switches.
            zoomText = new string[] { "Zoom In", "Zoomer", "Acercar", "Aumentar", "Aumentar", "Hereinzoomen", "Приблизить", "Yakınlaştır", "ズームイン", "줌인" };


            // A missing key gives the empty string, which no case matches, so the default entry at
            // index 0 is shown.
            switch (PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : string.Empty)
            {
                case "francis":
                    // Needs a Text component on this same object, or setting text throws.
                    GetComponent<Text>().text = zoomText[1];
                    break;
                case "espanol":
                    GetComponent<Text>().text = zoomText[2];
                    break;
                case "portugales":
                    GetComponent<Text>().text = zoomText[3];
                    break;
                case "italiano":
                    GetComponent<Text>().text = zoomText[4];
                    break;
                case "deutsch":
                    GetComponent<Text>().text = zoomText[5];
                    break;
                case "ruski":
                    GetComponent<Text>().text = zoomText[6];
                    break;
                case "turkey":
                    GetComponent<Text>().text = zoomText[7];
                    break;
                case "japanese":
                    GetComponent<Text>().text = zoomText[8];
                    break;
                case "korean":
                    GetComponent<Text>().text = zoomText[9];
                    break;
                default:
                    GetComponent<Text>().text = zoomText[0];
                    break;
            }
        }
        else 
        {
            // Uses the same index order as zoomText, so each case picks the matching zoom-out
            // label.
            zoomOutText = new string[] {"Zoom Out", "Dézoomer", "Alejar", "Diminuir", "Ridurre", "Herauszoomen", "Отдалить", "Uzaklaştır", "ズームアウト", "줌아웃" };

            switch (PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : string.Empty)
            {
                case "francis":
                    GetComponent<Text>().text = zoomOutText[1];
                    break;
                case "espanol":
                    GetComponent<Text>().text = zoomOutText[2];
                    break;
                case "portugales":
                    GetComponent<Text>().text = zoomOutText[3];
                    break;
                case "italiano":
                    GetComponent<Text>().text = zoomOutText[4];
                    break;
                case "deutsch":
                    GetComponent<Text>().text = zoomOutText[5];
                    break;
                case "ruski":
                    GetComponent<Text>().text = zoomOutText[6];
                    break;
                case "turkey":
                    GetComponent<Text>().text = zoomOutText[7];
                    break;
                case "japanese":
                    GetComponent<Text>().text = zoomOutText[8];
                    break;
                case "korean":
                    GetComponent<Text>().text = zoomOutText[9];
                    break;
                default:
                    GetComponent<Text>().text = zoomOutText[0];
                    break;
            }
        }
    }
}
