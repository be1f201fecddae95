/*
 * Drives pointer steps of a tutorial on the object tagged levelUI, reaching its parts by fixed
 * child indices. SetPointerOnHelpBtn shows an overlay and a pointer. It also sets a static flag
 * that makes Update keep Escape handling in BackButton off every frame. Start clears that flag.
 */
using UnityEngine;

public class TutorialLvl4Helper : MonoBehaviour {

    public static bool disabled;

    public TutorialLvl4Helper()
    {
    }

    public void  Start()
    {
        disabled = false;
    }

	public void SetPointerOnHelpBtn()
    {
        disabled = true;
        Debug.Log( GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(3).transform.GetChild(2).transform.GetChild(6).name);
        // Two children are hidden now and shown again by Delay 0.6 s later, while child 11 fades
        // in.
        Invoke("Delay", 0.6f);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(12).transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).GetComponent<FadeInImage>().FadeIn();
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(14).GetComponent<HintBtnHelper>().PointTo();
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(14).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(13).gameObject.SetActive(true);
    }

    public void SetPointOnUseHintBtn()
    {
        // Turns on persistent listener 7 of that button for runtime calls only.
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).transform.GetChild(0).transform.GetChild(5).GetComponent<UnityEngine.UI.Button>().onClick.SetPersistentListenerState(7, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

    void Delay()
    {
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(12).transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).transform.GetChild(0).gameObject.SetActive(true);
    }

    void Update()
    {
        // The flag is static, so any instance keeps Escape handling off while it is set.
        if (disabled == true)
        {
            BackButton.listenEscape = false;
        }
    }
}
