/*
 * Puts localized text and a per-text scale on the TextMesh objects in Tekstovi each time
 * PromeniJezik is called. The language name stored in PlayerPrefs under "jezik" (default
 * "Engleski") selects an XML TextAsset under Resources. brojkeZaTekstove maps each text slot to a
 * child node of the document's first node. For "Tajlandski", the font, the material and a vertical
 * offset are switched, and BioTaiJezik records whether that offset is applied.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using UnityEngine.UI;

public class xmlSnake : MonoBehaviour {

    public Font ObicanFont;
    public Material ObicanFontMaterijal;
    public Font taiFont;
    public Material taiMaterijal;
    public TextMesh[] Tekstovi;

    private TextAsset aset;
    private int brojPom = 0;

    /// <summary>
    /// True while Tekstovi are shifted down 0.4 for taiFont; it makes sure the shift is applied
    /// only once and undone only once.
    /// </summary>
    private bool BioTaiJezik = false;

    /// <summary>
    /// Slot i of Tekstovi reads child node brojkeZaTekstove[i], so Tekstovi[0] gets node 26 and
    /// Tekstovi[8] gets node 0. Tekstovi needs at least 10 entries.
    /// </summary>
    int[] brojkeZaTekstove = { 26, 27, 28, 29, 30, 1, 2, 3, 0, 8 };

    string[] ImenaLok = { "Engleski", "Francuski", "Spanski", "Ruski", "Portugalski", "Nemacki", "Arapski", "Holandski", "Turski", "Danski",
                            "Italijanski", "Vijetnamski", "Malezijski", "Indonezanski","Tajlandski","Poljski","Srpski","Hrvatski","Kineski","Norveski"};

    void Update() {


    }


    void Start() {
    }

    public void PromeniJezik() {

        string loadLanguage = PlayerPrefs.GetString("jezik", "Engleski");
        float dosli = 1;
        Vector3 mozda = Vector3.one;

        // Resources.Load returns null when no asset has this name, so every value stored under
        // jezik needs a matching file in this folder.
        aset = (TextAsset)Resources.Load("Lokalizacija/MiniIgrice/"+loadLanguage);

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(aset.ToString());

        XmlNode Locales = doc.FirstChild;

        // The font switch runs only on the first of several Tajlandski calls in a row, because the
        // 0.4 shift must not pile up.
        if (loadLanguage == "Tajlandski")
        {
            if (!BioTaiJezik)
            {
                PromeniFontZaTai();
            }
            BioTaiJezik = true;
        }
        else
        {
            VartiObicanFont();
        }

        // Each node also supplies the uniform scale for its text mesh, read below from its first
        // attribute.
        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            Tekstovi[i].text = Locales.ChildNodes[brojkeZaTekstove[i]].InnerText;
            // The first attribute of each node is a uniform scale for its text; it is parsed
            // with the invariant culture, so "0.8" does not depend on the device's decimal separator.
            dosli = float.Parse(Locales.ChildNodes[brojkeZaTekstove[i]].Attributes[0].Value, CultureInfo.InvariantCulture);
            mozda.x = dosli;
            mozda.y = dosli;
            mozda.z = dosli;
            Tekstovi[i].transform.localScale = mozda;
        }

        if (loadLanguage == "Arapski")
        {
            SrediArapskiObicni();
        }

        if (loadLanguage == "Ruski") {
            SrediRuski();
        } else {
            SrediOstalo();
        }
    }

    /// <summary>
    /// Moving down 0.4 here and back up 0.4 in VartiObicanFont keeps the positions unchanged
    /// overall. For example, Tajlandski, Tajlandski and then another language gives −0.4, no
    /// change, then +0.4.
    /// </summary>
    private void PromeniFontZaTai() {

        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            Tekstovi[i].font = taiFont;
            Tekstovi[i].GetComponent<Renderer>().material = taiMaterijal;
            Tekstovi[i].transform.position = new Vector3(Tekstovi[i].transform.position.x, Tekstovi[i].transform.position.y - 0.4f, Tekstovi[i].transform.position.z);

        }
    }

    /// <summary>
    /// Called for every language other than Tajlandski, so it must restore the normal font even
    /// when no shift needs undoing.
    /// </summary>
    private void VartiObicanFont()
    {
        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            Tekstovi[i].font = ObicanFont;
            Tekstovi[i].GetComponent<Renderer>().material = ObicanFontMaterijal;
            if (BioTaiJezik)
            {
                Tekstovi[i].transform.position = new Vector3(Tekstovi[i].transform.position.x, Tekstovi[i].transform.position.y + 0.4f, Tekstovi[i].transform.position.z);
            }
        }

        if (BioTaiJezik)
        {
            BioTaiJezik = false;
        }

    }

    private void SrediArapskiObicni()
    {
    }

    private void SrediRuski() {
    }

    private void SrediOstalo() {

    }
}
