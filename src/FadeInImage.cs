using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades Images from zero back up to the alpha each had at Awake, by 0.02 per frame. onlyTo limits
/// this to Images on this object and stops at percent.
/// </summary>
public class FadeInImage :MonoBehaviour {

    bool fadeIn;

    Image[] images;
    float[] startAlphaImage;
    public bool onlyTo;
    public float percent;

    void Awake () {

        // Awake reads onlyTo only once, so it must be set in the Inspector beforehand.
        if (onlyTo)
        {
            //get all Image from this transform
            this.images = this.transform.GetComponents<Image>();
        
            //create array for alpha of Image
            this.startAlphaImage = new float[images.Length];

        }
        else
        {
            //get all Image from this transform_CHILDREN
            this.images = this.transform.GetComponentsInChildren<Image>();
        
            //create array for alpha of Image
            this.startAlphaImage = new float[images.Length];
            
        }


        // The alpha is saved before it is zeroed and becomes the upper limit of the fade.
        for (int i = 0; i < images.Length; i++)
        {
            //write alpha every Image
            this.startAlphaImage[i] = this.images[i].color.a;
            
            //set zero alpha
            Color c = this.images[i].color;
            c.a = 0.0f;
            this.images[i].color = c;
            
        }
    }

    // Update is called once per frame
    void Update () {
        
        if (fadeIn)
        {
            for (int i = 0; i < images.Length; i++)
            {
                //fadeIn
                Color c = this.images[i].color;
                // This depends on frame rate: at 60 fps, going from 0 to 1 takes 50 frames, about
                // 0.83 s.
                c.a += 0.02f;
                if (c.a <= this.startAlphaImage[i])
                {
                    this.images[i].color = c;
                }

                if (c.a >= 1.0f)
                {
                    fadeIn = false;
                }

                // percent is compared with alpha, so it lies in 0–1, not 0–100.
                if (onlyTo && c.a >=percent)
                {
                    //stop update
                    fadeIn = false;
                }
            }
        }
        
        
    }
    
    public void FadeIn()
    {
        // Only onlyTo mode resets to zero. In the other mode, FadeIn continues from the current
        // alpha.
        if (onlyTo)
        {
            for (int i = 0; i < images.Length; i++)
            {
                //set zero alpha
                Color c = this.images[i].color;
                c.a = 0.0f;
                this.images[i].color = c;
            }
        }

        fadeIn = true;

    }
}
