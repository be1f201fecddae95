/*
 * Shows the logo for the language saved in PlayerPrefs under "language". Start caches the Image
 * and calls CheckLanguage, which picks a sprite from logos by language. It falls back to logos[0]
 * when that slot is empty or the language is unknown or unset. Most choices enable the Image and
 * hide the first child. For "portugales" with its logo present, the Image is disabled and the
 * first child shown instead. CheckLanguage is public, so it can run again after the saved language
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class LogoHelper : MonoBehaviour {
    /// <summary>
    /// Index 0 is the default logo. Indexes 1 to 9 serve francis, espanol, portugales, italiano,
    /// deutsch, ruski, turkey, japanese and korean, so all ten entries must exist for every
    /// language to work.
    /// </summary>
    public Sprite[] logos;
    /// <summary>
    /// Set in Start, so CheckLanguage must not run before Start.
    /// </summary>
    private Image logo;
    void Start() {
        logo = GetComponent<Image>();

        CheckLanguage();
    }

    public void CheckLanguage() {
        // A missing key gives an empty string, which takes the default branch.
        string language = PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : string.Empty;
        switch (language) {
            case "francis":
                // An empty slot logs a message and falls back to the default logo.
                if(logos[1] != null) {
                    logo.sprite = logos[1];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "espanol":
                if (logos[2] != null) {
                    logo.sprite = logos[2];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "portugales":
                if (logos[3] != null) {
                    logo.sprite = logos[3];
                    // The sprite is assigned but hidden, and the first child is shown in its
                    // place.
                    logo.enabled = false;
                    transform.GetChild(0).gameObject.SetActive(true);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "italiano":
                if (logos[4] != null) {
                    logo.sprite = logos[4];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "deutsch":
                if (logos[5] != null) {
                    logo.sprite = logos[5];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "ruski":
                if (logos[6] != null) {
                    logo.sprite = logos[6];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "turkey":
                if (logos[7] != null) {
                    logo.sprite = logos[7];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "japanese":
                if (logos[8] != null) {
                    logo.sprite = logos[8];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            case "korean":
                if (logos[9] != null) {
                    logo.sprite = logos[9];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            default:
                // Both branches assign logos[0] and show the Image, so a null default leaves an
                // enabled Image with no sprite.
                if (logos[0] != null) {
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                } else {
                    Debug.Log("No logo");
                    logo.sprite = logos[0];
                    logo.enabled = true;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
        }
        Debug.Log(logo);

    }
}
