/*
 * Shows a loading screen that stays alive while another scene loads in the background, then
 * reveals a localized continue prompt. Awake keeps the loader, loading screen, native object and
 * loading camera across the scene change and fits the camera's field of view to the screen. Start
 * tells the Android activity that Unity is running, starts LoadNewScene, and picks the prompt text
 * from the saved "language" preference. LoadNewScene mutes the mixer during the load and unmutes
 * it once the prompt is shown. PustiReklamu removes the loader's visuals and asks the
 * communication controller for a "START" interstitial.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour {
    public GameObject native;

    public Camera loadingCam;

    public GameObject loadingScreen;
    public Text continueTextField;

    public float loadingTime;
    private bool loadScene;

    public int scene;

    private string[] continueLocalization;

    public AudioMixer mixer;

    private static Dictionary<string, int> wn;

    [DllImport("__Internal")]
    private static extern void _UnityHasStarted();

    private void Awake() {
        // Without these calls the loading screen, camera and native object would be destroyed as
        // soon as LoadNewScene replaces the current scene.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(loadingScreen);
        DontDestroyOnLoad(native);
        DontDestroyOnLoad(loadingCam.gameObject);
        SetLodingCamFOV();
    }

    private void SetLodingCamFOV() {
        float aspekt = (float) Screen.height / (float) Screen.width;
        // Taller screens get a wider angle; at 1920x1080 the ratio is about 1.778, giving roughly
        // 75.96 * 1.778 + 7.02 ≈ 142.
        float FOV = 75.960175f * aspekt + 7.0198717f;
        loadingCam.fieldOfView = FOV;
    }

    private void Start() {
        UnityHasStarted();
        // The coroutine runs up to its first yield right away, so the mixer is muted and the load
        // has begun before the prompt text is set below.
        StartCoroutine(LoadNewScene());

        continueLocalization = new string[]
            {"Continue", "Continuer", "Continuar", "Continuar", "Continua", "Fortsetzen", "Продолжи", "Devam edi̇n", "続行", "계속"};

        // A missing key or any unlisted value falls through to the English entry at index 0; the
        // "espanol" and "portugales" entries differ but hold the same word.
        switch (PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : string.Empty) {
            case "francis":
                continueTextField.text = continueLocalization[1];
                break;
            case "espanol":
                continueTextField.text = continueLocalization[2];
                break;
            case "portugales":
                continueTextField.text = continueLocalization[3];
                break;
            case "italiano":
                continueTextField.text = continueLocalization[4];
                break;
            case "deutsch":
                continueTextField.text = continueLocalization[5];
                break;
            case "ruski":
                continueTextField.text = continueLocalization[6];
                break;
            case "turkey":
                continueTextField.text = continueLocalization[7];
                break;
            case "japanese":
                continueTextField.text = continueLocalization[8];
                break;
            case "korean":
                continueTextField.text = continueLocalization[9];
                break;
            default:
                continueTextField.text = continueLocalization[0];
                break;
        }
    }

    private IEnumerator LoadNewScene() {
        // -80 on the exposed "master" parameter silences output until the end of the coroutine
        // sets it back to 0.
        mixer.SetFloat("master", -80);
        Debug.Log("POCINJE UCITAVANJE ZA CONTINUE");
        AsyncOperation async = Application.LoadLevelAsync(scene);

        // Polls once per frame until the async load reports completion.
        while (!async.isDone) {
            yield return null;
        }

        native.transform.GetChild(0).gameObject.SetActive(true);
        // Children are addressed by position, so the loading screen must keep the hidden element
        // at index 1 and the continue element at index 0.
        yield return new WaitForSeconds(loadingTime);
        loadingScreen.transform.GetChild(1).gameObject.SetActive(false);
        loadingScreen.transform.GetChild(0).gameObject.SetActive(true);
        Debug.Log("SPREMNO ZA CONTINUE");
        // Expects the static SoundsController instance to exist by now, or this line throws and
        // the mixer stays muted.
        SoundsController.soundsController.UnmuteAll();
        mixer.SetFloat("master", 0);
    }

    public void PustiReklamu() {
        // With no communication controller nothing happens, and the loading screen stays up.
        if (CommunicationController.communicationController != null) {
            // Only the first two children, the loading screen and the camera are destroyed; this
            // object and the native object remain.
            Destroy(transform.GetChild(0).gameObject);
            Destroy(transform.GetChild(1).gameObject);
            Destroy(loadingScreen);
            Destroy(loadingCam.gameObject);
            CommunicationController.communicationController.ShowInterstitial("START");
        }
    }
    public void UnityHasStarted() {
        // Reaches the current Android activity through the player class and calls its Java
        // UnityHasStarted method; the using blocks release both Java references.
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject curActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity")) {
                curActivity.Call("UnityHasStarted");
            }
        }
    }
}
