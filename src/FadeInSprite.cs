/*
 * Fades all child sprites in or out by 0.07 alpha per frame. Start records each sprite's authored
 * alpha and, unless fadeInTest is set, makes every sprite transparent. FadeIn and FadeOut then set
 * flags that Update acts on each frame until the target is reached.
 */
using UnityEngine;

public class FadeInSprite : MonoBehaviour
{
    public bool fadeInTest;
    private bool fadeIn;
    private bool fadeOut;

    /// <summary>
    /// Both arrays are filled once in Start and are index-aligned, so sprites added as children
    /// later are not faded.
    /// </summary>
    private SpriteRenderer[] images;
    private float[] startAlphaImage;

    // Use this for initialization
    void Start()
    {
        images = transform.GetComponentsInChildren<SpriteRenderer>();
        startAlphaImage = new float[images.Length];
        for (int i = 0; i < images.Length; i++)
        {
            startAlphaImage[i] = images[i].color.a;
        }

        if (!fadeInTest)
        {
            for (int i = 0; i < images.Length; i++)
            {
                Color change = images[i].color;
                change.a = 0f;
                images[i].color = change;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {


        if (fadeIn) {
            bool allShown = true;
            for (int i = 0; i < images.Length; i++) { 
                Color change = images[i].color;
                // Example: a sprite with authored alpha 0.5 that is now at 0.46 becomes min(0.53,
                // 0.5) = 0.5, so the step never overshoots.
                change.a = Mathf.Min(change.a + 0.07f, startAlphaImage[i]);
                images[i].color = change;

                // Alpha is capped at the authored value.
                if (change.a <= startAlphaImage[i])
                {
                    images[i].color = change;
                }

                // Stops once every sprite reaches its authored alpha.
                if (change.a < startAlphaImage[i]) {
                    allShown = false;
                }
            }
            if (allShown) {
                fadeIn = false;
            }
        }

        if (fadeOut) {
            for (int i = 0; i < images.Length; i++) {
                Color change = images[i].color;
                change.a -= 0.07f;
                images[i].color = change;

                // Fading out stops once any one sprite reaches zero alpha, after the current
                // frame's loop has finished.
                if (change.a <= 0f) {
                   fadeOut = false;
                }

            }
        }
    }

    public void FadeIn() {
        fadeIn = true;
    }

    public void FadeOut()
    {
        fadeOut = true;
    }
}
