using UnityEngine;

public class FrameControl : MonoBehaviour {

    //UNITY SCRIPT FOR CONSTROLLING FRAME FATE SO THAT GAME IS SMOOTH

    public int target = 300;
    void Start () {
        // vSync must be off or targetFrameRate is ignored.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = target;
	}
}
