/*
 * Reacts to clicks on the box by checking which bar item is currently selected and forwarding to
 * the matching event. While fading is switched on, it copies one renderer's color onto another. It
 * can also remove its own collider and play an achievement sound one second later.
 */
using UnityEngine;

public class FuseBox : MonoBehaviour
{
    public GameObject glinericaMove;
    public GameObject TriggerObj;
    public AssetItemMouseController atmc;
    public GameObject[] objectsToCheck;
    public Animator anim;
    public BoxCollider FuseBoxCollider;
    public BackgroundController bc;
    bool openFuseBox;
    public SpriteRenderer praznoMesto;
    public SpriteRenderer zoomX10;
    bool fade;
    GameObject zoom;

    // Update is called once per frame
    void Update()
    {
        if (fade)
        {
            // Copied every frame while fade is set, so praznoMesto follows whatever color zoomX10
            // is given.
            praznoMesto.color = zoomX10.color;
            if (praznoMesto.color.a <= 0)
            {
                if (praznoMesto.color.a >= 255)
                {
                    fade = false;
                }
            }
        }
    }

    public void TurnFadeOn()
    {
        fade = true;
    }

    public void CheckPokvaren()
    {

        // The null check comes first, so the name comparison never runs when nothing is selected.
        if (AssetBar.selected!= null && AssetBar.selected.name == "GlinericaAsset")
        {
            TriggerObj.GetComponent<TriggerEventTwo>().onOtherEnter.Invoke();
        }
}

    public void CheckOsigurac()
    {
        

        if (AssetBar.selected != null && AssetBar.selected.name == "OsiguracAsset")
        {
            atmc.onDestinationRelesed.Invoke();
        }
    }

    public void DelayBoxCollider()
    {
        
        Destroy(GetComponent<BoxCollider>());
        Invoke("PlayAchievementSound",1f);
        
    }

    private void PlayAchievementSound()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }
}
