/*
 * Keeps a singleton that survives scene loads and maps level positions to level ids, along with
 * static values parsed from config strings. Awake fills raspored with the order 0 to 99, or loads
 * the saved array if a swap list was applied earlier. Start applies a built-in swap list when the
 * start pref is 0, and the result is saved with PlayerPrefsX. The lookups convert between position
 * and id, or return the next id with wrap-around. The other setters parse strings into static
 * counters for starting coins and interstitial intervals.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class RasporedNivoa : MonoBehaviour
{

    public static RasporedNivoa instance;
    /// <summary>
    /// Index is the play position and the value is the level id. Swaps keep it a permutation only
    /// when no two pairs share a position.
    /// </summary>
    public int[] raspored;
    public static int startniBilansCoin = 200;
    public static int InterstitialNaNivo = 3;
    public static int InterstitialNaVreme = 60;
    public static int InterstitialNaNivoFirstLvls;
    public static int InterstitialNaVremeFirstLvls = 120;
    public static int InterstitialPosleLvl;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        instance = this;
        raspored = new int[100];



        // novi_korisnik is written only after every pair in a swap list parses, so its presence
        // means a swapped array was saved.
        if (PlayerPrefs.HasKey("novi_korisnik"))
        {
            Debug.Log("raspored_nivoa nov korisnik setuje se raspored iz prefa");
            UcitajPrefNiz();
        }
        else
        {
            for (int i = 0; i < 100; i++)
            {
                raspored[i] = i;
            }

        }

    }


    private void Start()
    {
        // start reads as 0 when the key is missing, so a fresh install applies the built-in list.
        if (PlayerPrefs.GetInt("start") == 0)
        {
            Debug.Log("REMOTE_CONFIG unity editor");
            UcitajZamenjeneNivoe("38-26,44-61,30-87,14-71");

        }

    }


    public void UcitajZamenjeneNivoe(string redosled)
    {
        Debug.Log("REMOTE_CONFIG unity dobio redosled=" + redosled);
        Debug.Log("REMOTE_CONFIG unity pref start=" + PlayerPrefs.GetInt("start"));

        if (PlayerPrefs.GetInt("start") == 0)
        {
            SetujZamenjeneNivoe(redosled);
        }

    }

    /// <summary>
    /// Positions are 1-based: "38-26" becomes indices 37 and 25, which gives raspored[37]=25 and
    /// raspored[25]=37. It writes the indices directly instead of exchanging the current values, so
    /// it assumes both entries still hold their own index.
    /// </summary>
    public void SetujZamenjeneNivoe(string zamenjeni)
    {
        try
        {
            string[] niz = zamenjeni.Split(',');
            for (int i = 0; i < niz.Length; i++)
            {
                string[] parovi = niz[i].Split('-');
                int pozicija1 = int.Parse(parovi[0]) - 1;
                int pozicija2 = int.Parse(parovi[1]) - 1;

                raspored[pozicija1] = pozicija2;
                raspored[pozicija2] = pozicija1;
                Debug.Log("REMOTE_CONFIG unity menja par " + pozicija1 + " i " + pozicija2);

            }
            PlayerPrefs.SetInt("novi_korisnik", 1);
        }
        catch (Exception)
        {
            Debug.Log("REMOTE_CONFIG unity SetujZamenjeneNivoe greska");
        }

        UsnimiPrefNiz();
    }

    void UsnimiPrefNiz()
    {
        PlayerPrefsX.SetIntArray("novi_raspored_nivoa", raspored);
        Debug.Log("REMOTE_CONFIG unity UsnimiPrefNiz");
    }
    void UcitajPrefNiz()
    {
        raspored = PlayerPrefsX.GetIntArray("novi_raspored_nivoa");
        Debug.Log("REMOTE_CONFIG unity UcitajPrefNiz");
    }

    public int UzmiIDPoIndexu(int index)
    {
        Debug.Log("RASPORED NIVOA UZMI ID PO INDEXU : INDEX="+index +" , DOBIJEN ID "+raspored[index]);
        return raspored[index];

    }
    /// <summary>
    /// Linear search for the first position that holds the id. An id that is not found returns 0,
    /// the same result as an id at position 0.
    /// </summary>
    public int UzmiIndexPoID(int id)
    {
        int indeks = 0;
        for (int i = 0; i < raspored.Length; i++)
        {
            if (raspored[i] == id)
            {
                indeks = i;
                break;
            }
        }
        Debug.Log("RASPORED NIVOA UZMI INDEX PO ID : ID=" + id+" , DOBIJEN INDEX "+indeks);
        return indeks;

    }
    /// <summary>
    /// Example: if the id sits at position 99, index becomes 100, wraps to 0, and raspored[0] is
    /// returned.
    /// </summary>
    public int UzmiSledeci(int trenutni)
    {
        int index = UzmiIndexPoID(trenutni);
        index++;
        index = index > 99 ? 0 : index;
        Debug.Log("RASPORED NIVOA UZMI SLEDECI : trenutni=" +trenutni+" , DOBIJEN "+raspored[index]);
        return raspored[index];
    }
    public void SetujStartniBilans(string startniBilans)
    {
        startniBilansCoin = int.Parse(startniBilans);
        Debug.Log("REMOTE_CONFIG ucitan startni bilans " + startniBilansCoin);


    }
    

    /// <summary>
    /// Expects at least two comma-separated parts, each of which may have an underscore suffix;
    /// "3_a,60_b" gives 3 and 60. Fewer parts or text that is not a number throws.
    /// </summary>
    public void SetujInterstitialInterval(string arg)
    {
        Debug.Log("REMOTE_CONFIG SetujInterstitialInterval arg=" + arg);
        string[] podaci = arg.Split(',');
        Debug.Log("REMOTE_CONFIG podaci[1]=" + podaci[0]);
        Debug.Log("REMOTE_CONFIG podaci[1]=" + podaci[1]);
        InterstitialNaNivo = int.Parse(podaci[0].Split('_')[0]);
        InterstitialNaVreme = int.Parse(podaci[1].Split('_')[0]);
        Debug.Log("REMOTE_CONFIG InterstitialNaNivo=" + InterstitialNaNivo);
        Debug.Log("REMOTE_CONFIG InterstitialNaVreme=" + InterstitialNaVreme);

    }
    /// <summary>
    /// Same format as SetujInterstitialInterval, but it fills the first-levels values.
    /// </summary>
    public void SetujInterstitialIntervalFirstLvls(string arg)
    {
        Debug.Log("REMOTE_CONFIG SetujInterstitialIntervalFirstLvls arg=" + arg);
        string[] podaci = arg.Split(',');
        Debug.Log("REMOTE_CONFIG podaci[1]=" + podaci[0]);
        Debug.Log("REMOTE_CONFIG podaci[1]=" + podaci[1]);
        InterstitialNaNivoFirstLvls = int.Parse(podaci[0].Split('_')[0]);
        InterstitialNaVremeFirstLvls = int.Parse(podaci[1].Split('_')[0]);
        Debug.Log("REMOTE_CONFIG InterstitialNaNivo=" + InterstitialNaNivoFirstLvls);
        Debug.Log("REMOTE_CONFIG InterstitialNaVreme=" + InterstitialNaVremeFirstLvls);

    }

    public void SetujInterstitialPosleLvl(string raspored)
    {
        InterstitialPosleLvl = int.Parse(raspored);
        Debug.Log("REMOTE_CONFIG ucitan InterstitialPosleLvl=" + InterstitialPosleLvl);


    }

    /// <summary>
    /// Loads build index 1 asynchronously three seconds later, through the name-based Invoke of
    /// Delay.
    /// </summary>
    public void ReturnToMainScene()
    {
        Invoke("Delay", 3f);
    }

    void Delay()
    {

        SceneManager.LoadSceneAsync(1);
    }
}
