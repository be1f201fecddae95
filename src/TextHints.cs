/*
 * Copies eight shared static strings into the assigned Text slots at start and again every frame,
 * so values set elsewhere appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHints : MonoBehaviour {

    public static string text1;
    public static string text2;
    public static string text3;
    public static string text4;
    public static string text5;
    public static string text6;
    public static string text7;
    public static string text8;
	
    public Text[] txts;


    void Start()
    {
        SetText();
    }
    void Update()
    {
        SetText();
    }
    void SetText()
    {
        // txts needs at least eight entries or indexing throws; null slots are skipped.
        if (txts[0] != null) { txts[0].text = text1; }
        if (txts[1] != null) { txts[1].text = text2; }
        if (txts[2] != null) { txts[2].text = text3; } 
        if (txts[3] != null) { txts[3].text = text4; }
        if (txts[4] != null) { txts[4].text = text5; }
        if (txts[5] != null) { txts[5].text = text6; }
        if (txts[6] != null) { txts[6].text = text7; }
        if (txts[7] != null) { txts[7].text = text8; }
    }

}
