/*
 * Fades a hint cloud in and out by changing alpha each frame. Start plays the hint sound and sets
 * the alpha of every Image and Text under objectForFade to zero. CallFadeIn or CallFadeInNoEnd
 * then activate the object, and Update raises the background to 0.7 and the other elements to 1 by
 * fadeSpeed per frame. A tap after the CallFadeIn delay, or FadeOutHintEnd, invokes onEnd and
 * starts the fade-out; ZoomFadeOut starts it without onEnd. The fade-out lowers every element
 * until a foreground one reaches zero, then deactivates the object and clears fading.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OnEnableCloud : MonoBehaviour
{
    public UnityEvent onEnd;

    public float fadeSpeed;
    public GameObject objectForFade;

    private Image[] sprites;
    public Image background;

    private Text[] txt;

    public bool fading;
    private bool back;
    private bool fadeIn;
    private bool fadeOut;
    bool notDone;
    private bool canEnd;

    private int step = 55;

    private void Awake()
    {
        // Start gathers this array again, so a Text placed by AddText before Start is replaced.
        txt = objectForFade.transform.GetComponentsInChildren<Text>();

    }

    void Start()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);

        // The background is included here if it sits under objectForFade; both fade loops skip it
        // by reference and fade it on its own.
        sprites = objectForFade.transform.GetComponentsInChildren<Image>();
        txt = objectForFade.transform.GetComponentsInChildren<Text>();

        // Обнуление спрайтов
        foreach (Image s in sprites)
        {
            Color color = s.color;
            color.a = 0f;
            s.color = color;
        }
        // Обнуление текста
        foreach (Text t in txt)
        {
            Color color = t.color;
            color.a = 0f;
            t.color = color;
        }
    }

    private void EnabledCanEnd()
    {
        Debug.Log("<color=green>End Enabled</color>");
        canEnd = true;
    }


    void Update()
    {
        // GetMouseButton stays true while the button is held, but clearing canEnd makes this
        // branch run once per EnabledCanEnd.
        if (Input.GetMouseButton(0) && canEnd)
        {
            onEnd.Invoke();
            fadeOut = true;
            canEnd = false;
            fadeIn = false;
            back = false;
        }

        FadeIn();
        FadeBack();
    }

    public void CloudDestroy()
    {
        Debug.Log("ACTIVE");
        HintWithAssets.instance.SetHintBtnInteractive(false);
        Destroy(this.gameObject);
    }

    // Для шаблонов со скипом 
    public void FadeOutHintEnd()
    {
        fadeOut = true;
        onEnd.Invoke();
        canEnd = false;
        fadeIn = false;
        back = false;
    }

    /// <summary>
    /// Taps are ignored for Delay seconds: with Delay 2, EnabledCanEnd sets canEnd two seconds
    /// after this call.
    /// </summary>
    public void CallFadeIn(float Delay)
    {
        Invoke("EnabledCanEnd", Delay);
        fading = true;
        gameObject.SetActive(true);
        back = true;
        fadeIn = true;
    }

    /// <summary>
    /// canEnd is never set here, so only FadeOutHintEnd or ZoomFadeOut can close the cloud.
    /// </summary>
    public void CallFadeInNoEnd(){
        fading = true;
        gameObject.SetActive(true);
        back = true;
        fadeIn = true;
    }

    // Для стадий без удаления облака
    public void ZoomFadeOut()
    {
        fadeOut = true;
        canEnd = false;
        fadeIn = false;
        back = false;
    }

    void FadeIn()
    {

        if (back)
        {
            Color color = background.color;
            color.a += fadeSpeed;
            background.color = color;

            if (color.a >= 0.7f)
            {
                back = false;
            }
        }

        if (fadeIn)
        {
            foreach (Image s in sprites)
            {

                if (s != background)
                {
                    Color color = s.color;
                    color.a += fadeSpeed;
                    s.color = color;

                    // All elements start at zero alpha and rise by the same step, so with
                    // fadeSpeed 0.05 they reach 1 together after about 20 frames.
                    if (color.a >= 1f)
                    {
                        fadeIn = false;
                    }
                }
            }

            foreach (Text t in txt)
            {
                Color color = t.color;
                color.a += fadeSpeed;
                t.color = color;

                if (color.a >= 1f)
                {
                    fadeIn = false;
                }
            }
        }
    }

    public void AddText(Text toAdd)
    {
        txt[0] = toAdd;
    }

    void FadeBack()
    {
        if (fadeOut)
        {
            foreach (Image s in sprites)
            {
                if (s != background)
                {
                    Color color = s.color;
                    color.a -= fadeSpeed;
                    s.color = color;

                    // Deactivating stops Update, so the background below fades only for as many
                    // frames as the foreground elements take.
                    if (color.a <= 0f)
                    {
                        fadeOut = false;
                        fading = false;
                        gameObject.SetActive(false);
                    }
                }
            }

            foreach (Text t in txt)
            {
                Color color = t.color;
                color.a -= fadeSpeed;
                t.color = color;

                if (color.a <= 0f)
                {
                    fadeOut = false;
                    fading = false;
                    gameObject.SetActive(false);
                }
            }

            // The background has no lower-limit check; the fade-out ends when a foreground element
            // reaches zero.
            Color colorBg = background.color;
            colorBg.a -= fadeSpeed;
            background.color = colorBg;
        }
    }
}
