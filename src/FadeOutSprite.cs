/*
 * Fades sprite alpha by 0.02 per frame, so a fade from 1 to 0 takes about 50 frames. FadeOut()
 * sets a flag that Update uses to fade all SpriteRenderers in this object's children, gathered
 * once in Awake. FadeOut(GameObject) and FadeIn(float) instead start coroutines that act on one
 * object's own sprites, each stepping once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FadeOutSprite :MonoBehaviour
{
    public UnityEvent onFadeOut;
    bool fadeOut;

    SpriteRenderer[] sprites;

    void Awake () {
        
        //get all SpriteRendrer from this transform_CHILDREN
        this.sprites = this.transform.GetComponentsInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update () {
        
        //forward fade out if bool true
        if (fadeOut)
        {
            
            Debug.Log("fade out sprite");
            for (int i = 0; i < sprites.Length; i++)
            {
                
                //decrement alpha of sprive
                Color color = sprites[i].color;
                color.a -= 0.02f;
                sprites[i].color = color;
                
                //stop fade out
                if (color.a <= 0)
                {
                    // The flag clears once any one sprite reaches zero, but the loop still steps
                    // the remaining sprites this frame, so a sprite that started brighter can stay
                    // partly visible.
                    fadeOut = false;
                }
            }
        }
    }
    
    
    public void FadeOut()
    {
        fadeOut = true;
    }

    public void FadeIn(float deley)
    {
        // The coroutine waits deley seconds before its first alpha step, so this call returns at
        // once.
        StartCoroutine(FadingIn(deley));
        Debug.Log("COROUTINE");
    }

    public void FadeOut(GameObject obj)
    {
        StartCoroutine(FadingOut(obj));
    }
    
    IEnumerator FadingOut(GameObject obj)
    {
        SpriteRenderer[] spritesThis;
        // Only the renderers on obj itself are faded, not those on its children as in the Update
        // path.
        spritesThis = obj.GetComponents<SpriteRenderer>();
        bool fadeingOut = false;
        while (!fadeingOut)
        {
            Debug.Log("fadeing out");
            for (int i = 0; i < spritesThis.Length; i++)
            {
                //decrement alpha of sprive
                Color color = spritesThis[i].color;
                color.a -= 0.02f;
                spritesThis[i].color = color;
                
                //stop fade out
                if (color.a <= 0)
                {
                    fadeingOut = true;
                }
            }
            // Yielding null resumes the loop on the next frame, giving one 0.02 step per frame.
            yield return null;
        }
    }
    IEnumerator FadingIn(float deley)
    {
        SpriteRenderer[] spritesThis;
        spritesThis = GetComponents<SpriteRenderer>();
        yield return new WaitForSeconds(deley);
        bool fadeIn = false;
        while (!fadeIn)
        {
            for (int i = 0; i < spritesThis.Length; i++)
            {
                //increment alpha of sprive
                Color color = spritesThis[i].color;
                color.a += 0.02f;
                spritesThis[i].color = color;
                
                //stop fade in when alpha=1
                if (color.a >= 1)
                {
                    fadeIn = true;
                }
            }
            yield return null;
        }
        // The event is raised only after the fade-in loop has ended.
        onFadeOut.Invoke();
    }
}
