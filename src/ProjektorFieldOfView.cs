/*
 * Sets Projektor's height at startup from the aspect ratio in SetCameraFieldOfView.myAspectRatio,
 * keeping its x and z. Each listed ratio has its own world-space y. Any other value logs "Default"
 * and uses 4.22, the same as _3_4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class ProjektorFieldOfView : MonoBehaviour
{
    public GameObject Projektor;
    // Start is called before the first frame update
    void Start()
    {
        CalculateAssetBar();
        // Logged after positioning, so the ratio actually used can be checked in the console.
        Debug.Log(SetCameraFieldOfView.myAspectRatio);
    }

    

    /// <summary>
    /// Each case copies the position, changes y and writes it back, because Transform.position
    /// returns a copy. Setting y on the copy alone would not move the object.
    /// </summary>
    void CalculateAssetBar()
    {
        switch (SetCameraFieldOfView.myAspectRatio)
        {
            case SetCameraFieldOfView.AspecRatio._10_15:
                Vector3 p10_15 = Projektor.transform.position;
                p10_15.y = 3.8f;
                Projektor.transform.position = p10_15;
                break;

            case SetCameraFieldOfView.AspecRatio._10_16:
                Vector3 p10_16 = Projektor.transform.position;
                p10_16.y = 3.5f;
                Projektor.transform.position = p10_16;
                break;

            case SetCameraFieldOfView.AspecRatio._9_15:
                Vector3 p9_15 = Projektor.transform.position;
                p9_15.y = 3.5f;
                Projektor.transform.position = p9_15;
                break;

            case SetCameraFieldOfView.AspecRatio._9_16:
                Vector3 p9_16 = Projektor.transform.position;
                p9_16.y = 3.4f;
                Projektor.transform.position = p9_16;
                break;

            // Heights run from 2.96 (_1_2) to 4.22 (_3_4 and default); changing one case affects
            // only that ratio.
            case SetCameraFieldOfView.AspecRatio._1_2:
                Vector3 p1_2 = Projektor.transform.position;
                p1_2.y = 2.96f;
                Projektor.transform.position = p1_2;
                break;

            case SetCameraFieldOfView.AspecRatio._1_19:
                Vector3 p1_19 = Projektor.transform.position;
                p1_19.y = 3f;
                Projektor.transform.position = p1_19;
                break;

            case SetCameraFieldOfView.AspecRatio._3_4:
                Vector3 p3_4 = Projektor.transform.position;
                p3_4.y = 4.22f;
                Projektor.transform.position = p3_4;
                break;
                
            default:
                Debug.Log("Default");
                Vector3 defaultName = Projektor.transform.position;
                defaultName.y = 4.22f;
                Projektor.transform.position = defaultName;
                break;
        }
    }
}
