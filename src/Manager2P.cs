/*
 * Runs a two-player noughts-and-crosses board and keeps its win, loss and draw tallies in
 * PlayerPrefs. Update turns a mouse press and release on the same named collider into an action. A
 * free cell goes to Unesi, which writes 0 for X or 1 for O into Stanje, passes the turn, redraws
 * the markers and checks for three in a row or a full board. A finished game sets KrajIgre, which
 * blocks further moves, and shows Poruka until OKDugme resets the board through NastaviIgru. Other
 * buttons switch to the single-player object or show the loader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager2P : MonoBehaviour
{
    public AudioSource zvukPotez;
    public GameObject PobedioText, NereshenoText;
    public GameObject PorukaX, PorukaY;
    public GameObject GornjiMulti, TurnZnakX, TurnZnakY;
    public GameObject SingleGornji, Singleplayer;
    public GameObject Poruka;
    /// <summary>
    /// Score displays in a fixed order: index 0 is X wins, 1 is O wins, 2 is draws.
    /// </summary>
    public TextMesh[] Rezultati;
    int brojPobedaX, brojPobedaO, brojNereseno;
    bool PrviIgrac;
    /// <summary>
    /// Igrac1 true means X moves next, false means O moves next; Unesi flips it after every move.
    /// </summary>
    bool Igrac1, igrac2;
    /// <summary>
    /// One line object per winning triple, indexed 0 to 7 in the order ProveriKrajIgre checks them:
    /// rows, then columns, then diagonals.
    /// </summary>
    public GameObject[] Linije;
    int brojPoteza;
    /// <summary>
    /// Board cells 0 to 8, read row by row; -1 is empty, 0 is X and 1 is O.
    /// </summary>
    public int[] Stanje;
    Material save;
    bool KrajIgre;
    int[][] mat;
    public GameObject[] PoljaXPolja;
    /// <summary>
    /// Marker objects for X (PoljaXPolja) and O (PoljaYPolja), one per cell, matched by index to
    /// Stanje.
    /// </summary>
    public GameObject[] PoljaYPolja;
    public GameObject loader;
    public AudioSource DugmeZvuk;

    string[] JePobedio = { "wins!", "wins!", "Gagne!", "Gewinnt!", "Vince!", "Gana!", "Ganha!", "выигранный!", "Kazanır!", "Wygrywa!", "Vyhrává!", "wint!", "vinner!",
            "je pobedio", "je pobedio", "nyeri!", "Vyhrá!", "wins!", "Victorii!", "печели", "는 이긴다!", "の勝ち！", "κερδίζει", "Vinder!", "Voittaa!", "Vinner!", "Menang!" };
    string[] Neresheno = { "Draw", "Draw", "Match nul", "Remis", "Pareggio", "Sorteo", "Empate", "обращает", "Berabere", "Remis", "Remíza", "Gelijkspel", "Oavgjort", "Nerešeno", "Neriješeno", "Eldöntetlen", "Remíza", "Draw", "Remiză", "равен резултат", "무승부", "引き分け", "Ισοπαλία", "Uafgjort", "Tasapeli", "Uavgjort", "Seri" };

    /// <summary>
    /// Name of the object hit on mouse press; a release acts only if it hits the same name.
    /// </summary>
    string rez = string.Empty;
    string pom = string.Empty;

    private void UcitajStatistiku()
    {
        // Only the X key is tested. When it is absent, all three keys are written as 0 and the
        // counters keep their current values.
        if (PlayerPrefs.HasKey("brojPobedaXMulti"))
        {
            brojPobedaX = PlayerPrefs.GetInt("brojPobedaXMulti");
            brojPobedaO = PlayerPrefs.GetInt("brojPobedaOMulti");
            brojNereseno = PlayerPrefs.GetInt("brojNeresenoMulti");
        }
        else
        {
            PlayerPrefs.SetInt("brojPobedaXMulti", 0);
            PlayerPrefs.SetInt("brojPobedaOMulti", 0);
            PlayerPrefs.SetInt("brojNeresenoMulti", 0);
        }

        Rezultati[0].text = brojPobedaX.ToString();
        Rezultati[1].text = brojPobedaO.ToString();
        Rezultati[2].text = brojNereseno.ToString();
    }

    private void SacuvajStatistiku()
    {
        PlayerPrefs.SetInt("brojPobedaXMulti", brojPobedaX);
        PlayerPrefs.SetInt("brojPobedaOMulti", brojPobedaO);
        PlayerPrefs.SetInt("brojNeresenoMulti", brojNereseno);
    }

    // Use this for initialization
    void Start()
    {
        UcitajStatistiku();
        Stanje = new int[9];
        for (int i = 0; i < 9; i++)
        {
            Stanje[i] = -1;
        }
        mat = new int[3][];
        for (int i = 0; i < 3; i++)
            mat[i] = new int[3];
        // Roughly even chance: below 50, X moves first; otherwise Igrac1 keeps its default false
        // and O moves first.
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < 50)
        {
            PrviIgrac = true;
            Igrac1 = true;
        }
        Resetuj(1);

    }

    /// <summary>
    /// rez selects the outcome: 1 for O wins, 2 for a draw, 3 for X wins. The tally is saved right
    /// away, and nothing follows the final wait, so the board is reset only when OKDugme is
    /// clicked.
    /// </summary>
    IEnumerator SacekajIResetuj(float t, int rez)
    {
        //rez = 1 pobedio O 
        //rez = 2 nereseno
        //rez = 3 pobedio X

        if (rez == 1)
        {
            PobedioText.SetActive(true);
            NereshenoText.SetActive(false);
            PorukaX.SetActive(false);
            PorukaY.SetActive(true);
            brojPobedaO++;

        }
        else if (rez == 2)
        {
            PobedioText.SetActive(false);
            NereshenoText.SetActive(true);
            PorukaX.SetActive(false);
            PorukaY.SetActive(false);
            brojNereseno++;

        }
        else if (rez == 3)
        {
            PobedioText.SetActive(true);
            NereshenoText.SetActive(false);
            PorukaX.SetActive(true);
            PorukaY.SetActive(false);
            brojPobedaX++;

        }
        Rezultati[0].text = brojPobedaX.ToString();
        Rezultati[1].text = brojPobedaO.ToString();
        Rezultati[2].text = brojNereseno.ToString();
        SacuvajStatistiku();
        Poruka.SetActive(true);
        // Stops Unesi from accepting moves while the result message is shown.
        KrajIgre = true;
        yield return new WaitForSeconds(t);
    }

    private void NastaviIgru()
    {
        Poruka.SetActive(false);
        Resetuj(0);
        // Logs the finished game by sending a message to an object named Komunikacija, but only if
        // such an object exists in the scene.
        if (GameObject.Find("Komunikacija") != null)
        {
            GameObject.Find("Komunikacija").SendMessage("LogujFlurryDogadjaj", "tictactoe_endgame");
        }
    }

    /// <summary>
    /// All three cells must equal vrednost, and only 0 or 1 are passed, so lines of empty (-1)
    /// cells never count. The first matching triple has its line shown before returning.
    /// </summary>
    public bool ProveriKrajIgre(int vrednost)
    {
        //horizontale
        if ((Stanje[0] == Stanje[1]) && (Stanje[1] == Stanje[2]) && (Stanje[2] == vrednost))
        {
            Linije[0].SetActive(true);
            return true;
        }
        if ((Stanje[3] == Stanje[4]) && (Stanje[4] == Stanje[5]) && (Stanje[5] == vrednost))
        {
            Linije[1].SetActive(true);
            return true;
        }
        if ((Stanje[6] == Stanje[7]) && (Stanje[7] == Stanje[8]) && (Stanje[8] == vrednost))
        {
            Linije[2].SetActive(true);
            return true;
        }
        //vertikale
        if ((Stanje[0] == Stanje[3]) && (Stanje[3] == Stanje[6]) && (Stanje[6] == vrednost))
        {
            Linije[3].SetActive(true);
            return true;
        }
        if ((Stanje[1] == Stanje[4]) && (Stanje[4] == Stanje[7]) && (Stanje[7] == vrednost))
        {
            Linije[4].SetActive(true);
            return true;
        }
        if ((Stanje[2] == Stanje[5]) && (Stanje[5] == Stanje[8]) && (Stanje[8] == vrednost))
        {
            Linije[5].SetActive(true);
            return true;
        }
        //dijagonale
        if ((Stanje[0] == Stanje[4]) && (Stanje[4] == Stanje[8]) && (Stanje[8] == vrednost))
        {
            Linije[6].SetActive(true);
            return true;
        }
        if ((Stanje[2] == Stanje[4]) && (Stanje[4] == Stanje[6]) && (Stanje[6] == vrednost))
        {
            Linije[7].SetActive(true);
            return true;
        }
        return false;

    }

    private void Unesi(int polje, int igrac)
    {
        // Ignores moves after a win or draw until Resetuj clears the flag.
        if (KrajIgre)
            return;
        if (igrac == 0)
        {
            Stanje[polje] = 0;
            Igrac1 = false;
        }
        else
        {
            Stanje[polje] = 1;
            Igrac1 = true;
        }
        PromeniPolja();
        brojPoteza++;
        //igrac=0 X igra
        //igrac=1 O igra
        if (ProveriKrajIgre(0) == true)
        {
            StartCoroutine(SacekajIResetuj(2f, 3));
        }
        else if (ProveriKrajIgre(1) == true)
        {
            StartCoroutine(SacekajIResetuj(2f, 1));
        }
        else if (brojPoteza == 9)
        {
            StartCoroutine(SacekajIResetuj(2f, 2));
        }
    }

    public void Resetuj(int tez)
    {

        // Skips clearing when Stanje is not yet the 9-cell board.
        if (Stanje.Length > 4)
        {
            for (int i = 0; i < 9; i++)
            {
                Stanje[i] = -1;
                PoljaXPolja[i].SetActive(false);
                PoljaYPolja[i].SetActive(false);
                // Linije has entries only up to index 7, one per winning triple, so index 8 is not
                // touched.
                if (i != 8)
                {
                    Linije[i].SetActive(false);
                }
            }
        }

        brojPoteza = 0;
        KrajIgre = false;
        Rezultati[0].text = brojPobedaX.ToString();
        Rezultati[1].text = brojPobedaO.ToString();
        Rezultati[2].text = brojNereseno.ToString();
        // Igrac1 is not reset between games, so the next game opens with the side that did not
        // make the last move.
        if (Igrac1)
        {
            TurnZnakX.SetActive(true);
            TurnZnakY.SetActive(false);
        }
        else
        {
            TurnZnakX.SetActive(false);
            TurnZnakY.SetActive(true);
        }
    }

    /// <summary>
    /// Only switches markers on; turning them off is left to Resetuj, which runs before any cell
    /// can be reused.
    /// </summary>
    private void PromeniPolja()
    {
        for (int i = 0; i < 9; i++)
        {
            if (Stanje[i] == 0)
            {
                PoljaXPolja[i].SetActive(true);
            }
            else if (Stanje[i] == 1)
            {
                PoljaYPolja[i].SetActive(true);
            }
        }
        if (Igrac1)
        {
            TurnZnakX.SetActive(true);
            TurnZnakY.SetActive(false);
        }
        else
        {
            TurnZnakX.SetActive(false);
            TurnZnakY.SetActive(true);
        }
        zvukPotez.Play();
    }

    // Update is called once per frame
    void Update()
    {
        #region Touch

        //Raycast ispaljivanje zraka iz trenutne pozicije i proveravanje da li je pogodio nesto

        if (Input.GetMouseButtonDown(0))
        {
            // The pressed object's name is stored, and its press animation starts.
            rez = RaycastFunct(Input.mousePosition);

            AnimacijaDugmeta(rez, 0);
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (rez != string.Empty)
            {
                string rez2 = RaycastFunct(Input.mousePosition);
                // Acting only when press and release hit the same object lets a player cancel a
                // tap by dragging off it.
                if (rez == rez2)
                {
                    if (rez2.Equals("Polje0"))
                    {
                        // An occupied cell ignores the click.
                        if (Stanje[0] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(0, 0);
                            }
                            else
                            {
                                Unesi(0, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje1"))
                    {
                        if (Stanje[1] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(1, 0);
                            }
                            else
                            {
                                Unesi(1, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje2"))
                    {
                        if (Stanje[2] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(2, 0);
                            }
                            else
                            {
                                Unesi(2, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje3"))
                    {
                        if (Stanje[3] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(3, 0);
                            }
                            else
                            {
                                Unesi(3, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje4"))
                    {
                        if (Stanje[4] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(4, 0);
                            }
                            else
                            {
                                Unesi(4, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje5"))
                    {
                        if (Stanje[5] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(5, 0);
                            }
                            else
                            {
                                Unesi(5, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje6"))
                    {
                        if (Stanje[6] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(6, 0);
                            }
                            else
                            {
                                Unesi(6, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje7"))
                    {
                        if (Stanje[7] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(7, 0);
                            }
                            else
                            {
                                Unesi(7, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("Polje8"))
                    {
                        if (Stanje[8] == -1)
                        {

                            if (Igrac1)
                            {
                                Unesi(8, 0);
                            }
                            else
                            {
                                Unesi(8, 1);
                            }
                        }
                    }
                    else if (rez2.Equals("1PL"))
                    {
                        DugmeZvuk.Play();
                        Poruka.SetActive(false);
                        GornjiMulti.SetActive(false);
                        Singleplayer.SetActive(true);
                        SingleGornji.SetActive(true);
                        // The messages use DontRequireReceiver, so a missing method on the
                        // single-player object raises no error. Deactivating this object
                        // afterwards stops its Update.
                        Singleplayer.SendMessage("Resetuj", 1, SendMessageOptions.DontRequireReceiver);
                        Singleplayer.SendMessage("UcitajStatistiku", SendMessageOptions.DontRequireReceiver);
                        this.gameObject.SetActive(false);
                    }
                    else if (rez2.Equals("ExitDugme"))
                    {
                        DugmeZvuk.Play();
                        loader.SetActive(true);
                    }
                    else if (rez2.Equals("OKDugme"))
                    {
                        NastaviIgru();
                    }
                }
            }
            // Releases the animation on the object stored at press time, even when the release
            // lands elsewhere.
            AnimacijaDugmeta(rez, 1);
        }

        #endregion
    }

    string RaycastFunct(Vector3 tach)
    {
        RaycastHit hit;
        // The ray is cast from the main camera at most 30 units, and the result is the hit
        // transform's name, which the button and cell checks in Update compare against.
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
        if (Physics.Raycast(ray, out hit, 30))
        {
            return hit.transform.name;
        }
        // An empty result means nothing was hit; Update then skips the release handling.
        return string.Empty;
    }

    private void AnimacijaDugmeta(string arg, int on)
    {
        if (on == 0)
        {
            // pom keeps the pressed name so the release call can reset the same object's animator.
            pom = arg;
            if (GameObject.Find(pom) != null)
                if (GameObject.Find(pom).GetComponent<Animator>() != null)
                    GameObject.Find(pom).GetComponent<Animator>().SetBool("dugmePritisnuto", true);
        }
        else
        {
            // Each lookup goes through GameObject.Find by name; a name with no object or no
            // Animator is silently ignored.
            if (GameObject.Find(pom) != null)
                if (GameObject.Find(pom).GetComponent<Animator>() != null)
                    GameObject.Find(pom).GetComponent<Animator>().SetBool("dugmePritisnuto", false);
        }
    }
}
