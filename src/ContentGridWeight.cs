/*
 * Picks an aspect ratio bucket from the screen's width-to-height ratio, stores it in a static
 * field other code can read, and sets this RectTransform's width to a fixed value for that bucket.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentGridWeight : MonoBehaviour {
    public enum AspecRatio
    {
        _9_16,
        _9_15,
        _10_16,
        _10_15,
        _3_4,
        _1_2
    }
    /// <summary>
    /// Static, so the value from the most recent Awake is shared by every instance and reader.
    /// </summary>
    public static AspecRatio myAspectRatio;
	// Use this for initialization
	void Awake () {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        // The cast avoids integer division; for example, 1920x1080 gives 1.777, which is above
        // 1.71 and below 1.84, so it selects _9_16 with width 6297.
        float ratio = (float)screenWidth / screenHeight;
            Debug.Log("kolicnik " + ratio);


        float width = 0;

        // The bounds are checked from the highest down, so each ratio matches the first bucket it
        // exceeds; 1.84 or more is inclusive, while the other bounds are strict, and anything at
        // or below 1.41 (2048x1536 gives 1.333) falls to _3_4.
        if (ratio >= 1.84f)
        {
            //_1_2
            myAspectRatio = AspecRatio._1_2;
            width = 7749;
        } 
             else if (ratio > 1.71f)
        {
            //_9_16
            myAspectRatio = AspecRatio._9_16;
            width = 6297;
        }
        else if (ratio > 1.61f)
        {
            //_9_15
            myAspectRatio = AspecRatio._9_15;
            width = 6196;
        }
        else if (ratio > 1.51f)
        {
            //_10_16
            myAspectRatio = AspecRatio._10_16;
            width = 5386;
        }
        else if (ratio > 1.41f)
        {
            //_10_15
            myAspectRatio = AspecRatio._10_15;
            width = 5286;
        }
        else
        {
            //_3_4
            myAspectRatio = AspecRatio._3_4;
            width = 4894;
        }

        // Only the width changes; the height from the existing sizeDelta is kept.
        GetComponent<RectTransform>().sizeDelta = new Vector2(width, GetComponent<RectTransform>().sizeDelta.y);
        
    }

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
