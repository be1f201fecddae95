/*
 * Sets up the tutorial canvas: points it at the main camera unless snake is set, applies
 * planeDistance, and darkens its first child image to 40% black when no Tutorial component is
 * present.
 */
using UnityEngine;

public class TutorialUIHelper : MonoBehaviour
{
    private bool anim;
    public Vector3 x;
    public bool snake;
    public float planeDistance = 8f;
	// Use this for initialization
	void Start ()
    {
        if(!snake)
            GetComponent<Canvas>().worldCamera = Camera.main;
        GetComponent<Canvas>().planeDistance = planeDistance;
        if (GetComponent<Tutorial>() == null)
        {
            transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = new Color(0,0,0,0.4f);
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
