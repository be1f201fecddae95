/*
 * Attaches the canvas to the main camera at planeDistance, tints its first child translucent black
 * when no Tutorial component is present, and publishes itself as instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCanvas : MonoBehaviour {
    public static LevelCanvas instance;

    public float planeDistance = 8;
    bool anim = false;
    public Vector3 x;
    void Start () {
        instance = this;
        GetComponent<Canvas>().worldCamera = Camera.main;
        GetComponent<Canvas>().planeDistance = planeDistance;
        if (GetComponent<Tutorial>() == null)
        {
            transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.4f);
        }

        // When LevelUI is hidden, the first child is scaled to zero so it cannot be seen.
        if (!LevelController.instance.LevelUI.activeInHierarchy)
        {
            instance.transform.GetChild(0).transform.localScale = Vector3.zero;
        }
    }

    public void TurnOn()
    {
        Debug.Log("ON");
    }

    public void TurnOff()
    {
        Debug.Log("OFF");
    }

    public void TurnAnimOn()
    {
    }
    
    public void TurnAnimOff()
    {
    }
}
