/*
 * A scene-persistent singleton that snapshots every pref recorded in the PlayerPrefs index into a
 * serializable PlayerPrefsData. It writes that snapshot either to numbered slot files,
 * playerInfo{n}.dat under persistentDataPath, or to a byte array, and it can restore from both.
 * The save paths first write the index to the LISTA entries, then walk those entries and group
 * each value by its type code into parallel key and value lists. The load paths wait 0.2 s, wipe
 * all prefs, reapply each value through the wrapper setters and then write the LISTA entries
 * again. Lifecycle hooks store the index on pause or quit and reload it on resume or Awake.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System;


public class SaveLoadControll : MonoBehaviour
{


    /// <summary>
    /// The instance kept by Awake; a later copy sees this as non-null and destroys its own
    /// GameObject.
    /// </summary>
    public static SaveLoadControll control = null;

    /// <summary>
    /// Each kljuceviX[j] pairs with vrednostiX[j]. The broj* counts are set to the key-list counts
    /// when saving and bound the restore loops, so each count must not exceed the length of its
    /// lists.
    /// </summary>
    [Serializable]
    class PlayerPrefsData
    {

        public string DeviceID;
        public string vremeFajla;
        public int lvl_igraca;
        public int brojKoina;
        public int brojStringova;
        public int brojIntova;
        public int brojFloatova;

        public List<string> kljuceviString = new List<string>();
        public List<string> vrednostiString = new List<string>();

        public List<string> kljuceviInt = new List<string>();
        public List<int> vrednostiInt = new List<int>();

        public List<string> kljuceviFloat = new List<string>();
        public List<float> vrednostiFloat = new List<float>();

    }

    sealed class PlayerPrefsDataBinder : SerializationBinder
    {
        static readonly Type[] dozvoljeniTipovi = { typeof(PlayerPrefsData), typeof(List<string>), typeof(List<int>), typeof(List<float>) };

        /// <summary>
        /// Resolves the name from the stream and returns it only if it is one of the four types in
        /// dozvoljeniTipovi. Any other type throws SerializationException, which aborts
        /// Deserialize.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type tip = Type.GetType(typeName + ", " + assemblyName);
            if (tip != null && Array.IndexOf(dozvoljeniTipovi, tip) >= 0)
                return tip;
            throw new SerializationException("Nedozvoljen tip: " + typeName);
        }
    }


    void Awake()
    {

        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }


        else if (control != this)
        {
            Destroy (gameObject);

        }

        // This runs whether or not this instance was kept as control.
        PlayerPrefs.UcitajListu();

    }



    private void OnApplicationPause(bool paused)
    {
        // On pause, the index is written to the LISTA entries; on resume, it is rebuilt from them.
        if(paused==true)
        {
            PlayerPrefs.SacuvajCeluListu();
        }
        else
        {
            PlayerPrefs.UcitajListu();
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SacuvajCeluListu();
    }



    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Logs the key and returns false, so the save loops never skip a key.
    /// </summary>
    bool DaLiDaSkipujeKljuc(string kljuc)
    {
        Debug.Log("gplay game_bilans " + kljuc);

        return false;
    }

    public void AutoSave()
    {
    }

    string[] meseci = new string[]{"January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"};

    /// <summary>
    /// Builds a header such as "&lt;month name&gt; 22nd, &lt;year&gt; @ &lt;long time&gt;". Month -
    /// 1 indexes meseci, and the suffix comes from day % 10, so day 22 gives 2 and "nd".
    /// </summary>
    string VratiFormatiranoVreme()
    {
        string trenutnoVremeString = string.Empty;
        trenutnoVremeString += meseci[DateTime.Now.Month - 1];
        trenutnoVremeString += " ";

        int day = DateTime.Now.Day;
        trenutnoVremeString += day;

        if (day % 10 == 1)
            trenutnoVremeString += "st, ";
        else if (day % 10 == 2)
            trenutnoVremeString += "nd, ";
        else if (day % 10 == 3)
            trenutnoVremeString += "rd, ";
        else
            trenutnoVremeString += "th, ";

        trenutnoVremeString += DateTime.Now.Year;

        trenutnoVremeString += " @ ";
        trenutnoVremeString += DateTime.Now.ToLongTimeString();
        return trenutnoVremeString;
    }

    /// <summary>
    /// Slot n maps to playerInfo{n}.dat. File.Create replaces any existing file for that slot.
    /// </summary>
    public void SaveGame(Int32 brojka)
    {
        Debug.Log("gplay pozvano SaveGame("+brojka+")");

        // Writes the current index out first, so the LISTA walk below sees every key set since the
        // last load.
        PlayerPrefs.SacuvajCeluListu();


        string putanja = Application.persistentDataPath + "/playerInfo" + brojka + ".dat";

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(putanja);

        PlayerPrefsData data = new PlayerPrefsData();

        int brojac = 0;
        Debug.Log("gplay game_bilans pocinje cuvanje fajla");
        while (PlayerPrefs.HasKey("LISTA" + brojac.ToString()))
        {
            string stringZaSplit = UnityEngine.PlayerPrefs.GetString("LISTA" + brojac.ToString());

            string[] delovi = stringZaSplit.Split(new string[] { "###" }, StringSplitOptions.None);
            PrefsPodatak prefsPodatakTemp = new PrefsPodatak();
            prefsPodatakTemp.tip = Int32.Parse(delovi[1]);
            prefsPodatakTemp.key = delovi[0];


            // The counter advances before the skip check, so continue still moves on to the next
            // LISTA entry.
            brojac++;

            // Type codes other than 1, 2 and 3 fall through every branch and are not saved.
            if (DaLiDaSkipujeKljuc(prefsPodatakTemp.key))
                continue;
            else if (prefsPodatakTemp.tip == 1)
            {
                data.kljuceviFloat.Add(prefsPodatakTemp.key);
                data.vrednostiFloat.Add(PlayerPrefs.GetFloat(prefsPodatakTemp.key));
                Debug.Log("gplay game_bilans usnimava se " + prefsPodatakTemp.key + "=" + PlayerPrefs.GetFloat(prefsPodatakTemp.key) + " , float - tip 1");

            }
            else if (prefsPodatakTemp.tip == 2)
            {
                data.kljuceviInt.Add(prefsPodatakTemp.key);
                data.vrednostiInt.Add(PlayerPrefs.GetInt(prefsPodatakTemp.key));
                Debug.Log("gplay game_bilans usnimava se " + prefsPodatakTemp.key + "=" + PlayerPrefs.GetInt(prefsPodatakTemp.key) + " , int - tip 2");


            }
            else if (prefsPodatakTemp.tip == 3)
            {
                data.kljuceviString.Add(prefsPodatakTemp.key);
                data.vrednostiString.Add(PlayerPrefs.GetString(prefsPodatakTemp.key));
                Debug.Log("gplay game_bilans usnimava se " + prefsPodatakTemp.key + "=" + PlayerPrefs.GetString(prefsPodatakTemp.key) + " , string - tip 3");

            }

        }

        data.brojStringova = data.kljuceviString.Count;

        data.brojIntova = data.kljuceviInt.Count;

        data.brojFloatova = data.kljuceviFloat.Count;

        // The header that the load/save screen shows for the slot.
        data.vremeFajla = VratiFormatiranoVreme();
        // Stored as progress + 1, so a progress of 0 shows as level 1. DeviceID is not assigned on
        // this path.
        data.lvl_igraca = PlayerPrefs.GetInt("progress") + 1;
        data.brojKoina = (int)PlayerPrefsX.GetLong("coins");

        bf.Serialize(file, data);

        file.Close();

        Debug.Log("gplay game_bilans game_bilans  sacuvao fajl");


    }

    /// <summary>
    /// Writes arg only when MyFile.txt does not exist yet; an existing file is left untouched. It
    /// also sets the fileName field.
    /// </summary>
    void SnimiStringUFajl(string arg)
    {
        fileName = Application.persistentDataPath + "/MyFile.txt";
        if (File.Exists(fileName))
        {
            Debug.Log("gplay game_bilans " + fileName + " already exists.");
            return;
        }
        var sr = File.CreateText(fileName);
        sr.WriteLine(arg);
        sr.Close();

        return;
    }

    private string fileName = string.Empty;

    public void LoadGame(Int32 brojka)
    {


        // Starts the coroutine by name and returns at once; prefs change about 0.2 s later.
        StartCoroutine("SacekajIUcitaj", brojka);



    }

    IEnumerator SacekajIUcitaj(Int32 brojka)
    {
        yield return new WaitForSeconds(0.2f);

        // The wipe happens before the file check, so a missing slot file leaves prefs empty.
        // listaItemaPrefs is not cleared, so keys from before the wipe keep their index entries
        // and are written back to LISTA below.
        PlayerPrefs.DeleteAll();


        if (File.Exists(Application.persistentDataPath + "/playerInfo" + brojka + ".dat"))
        {
            string putanja = Application.persistentDataPath + "/playerInfo" + brojka + ".dat";

            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerPrefsDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/playerInfo" + brojka + ".dat", FileMode.Open);

            loadovani_podaci = new PlayerPrefsData();
            // The binder restricts what may be read; a file holding any other type throws here and
            // ends the coroutine.
            loadovani_podaci = (PlayerPrefsData)bf.Deserialize(file);

            file.Close();


            // Restores floats, then ints, then strings; the setters add any key missing from the
            // index.
            for (int j = 0; j < loadovani_podaci.brojFloatova; ++j)
            {
                PlayerPrefs.DeleteKey(loadovani_podaci.kljuceviFloat[j]);
                PlayerPrefs.SetFloat(loadovani_podaci.kljuceviFloat[j], loadovani_podaci.vrednostiFloat[j]);
                Debug.Log("gplay game_bilans ucitan pref " + loadovani_podaci.kljuceviFloat[j] + "=" + loadovani_podaci.vrednostiFloat[j]);
            }

            for (int j = 0; j < loadovani_podaci.brojIntova; ++j)
            {
                PlayerPrefs.DeleteKey(loadovani_podaci.kljuceviInt[j]);
                PlayerPrefs.SetInt(loadovani_podaci.kljuceviInt[j], loadovani_podaci.vrednostiInt[j]);
                Debug.Log("gplay game_bilans ucitan pref " + loadovani_podaci.kljuceviInt[j] + "=" + loadovani_podaci.vrednostiInt[j]);
            }
            for (int j = 0; j < loadovani_podaci.brojStringova; ++j)
            {
                PlayerPrefs.DeleteKey(loadovani_podaci.kljuceviString[j]);
                PlayerPrefs.SetString(loadovani_podaci.kljuceviString[j], loadovani_podaci.vrednostiString[j]);
                Debug.Log("gplay game_bilans ucitan pref " + loadovani_podaci.kljuceviString[j] + "=" + loadovani_podaci.vrednostiString[j]);
            }
            // DeleteAll wiped the LISTA entries; write them back so a later UcitajListu finds the keys.
            PlayerPrefs.SacuvajCeluListu();

        }

        yield return new WaitForSeconds(0.2f);

    }






    /// <summary>
    /// Copies the bytes into a memory stream and rewinds it, because Deserialize reads from the
    /// current position. The result is kept in loadovani_podaci for the coroutine.
    /// </summary>
    public void SetPlayerData(byte[] array)
    {
        Debug.Log("gplay Pozvana SetPlayerData");

        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new PlayerPrefsDataBinder();
        MemoryStream memoryStream = new MemoryStream();
        memoryStream.Write(array, 0, array.Length);
        memoryStream.Seek(0, SeekOrigin.Begin);

        loadovani_podaci = new PlayerPrefsData();
        loadovani_podaci = (PlayerPrefsData)bf.Deserialize(memoryStream);
        LoadGameFromGoogle();
    }



    /// <summary>
    /// Relies on loadovani_podaci already being set, as SetPlayerData does; otherwise the coroutine
    /// dereferences null.
    /// </summary>
    public void LoadGameFromGoogle()
    {
        Debug.Log("gplay Pozvana LoadGameFromGoogle");

        StartCoroutine("SacekajIUcitajSaGooglePlay");
    }

    /// <summary>
    /// Same restore as SacekajIUcitaj, but without per-key DeleteKey calls. It first logs the
    /// counts and every value.
    /// </summary>
    IEnumerator SacekajIUcitajSaGooglePlay()
    {
        Debug.Log("gplay game_bilans Pozvana SacekajIUcitajSaGooglePlay");
        yield return new WaitForSeconds(0.2f);
        PlayerPrefs.DeleteAll();




        Debug.Log("gplay game_bilans  game_bilans ukupan float prefa " + loadovani_podaci.brojFloatova);
        Debug.Log("gplay game_bilans  game_bilans ukupan int prefa " + loadovani_podaci.brojIntova);
        Debug.Log("gplay game_bilans  game_bilans ukupan string prefa " + loadovani_podaci.brojStringova);

        foreach (var el in loadovani_podaci.vrednostiFloat)
            Debug.Log("gplay game_bilans " + el);

        foreach (var el in loadovani_podaci.vrednostiInt)
            Debug.Log("gplay game_bilans " + el);
        foreach (var el in loadovani_podaci.vrednostiString)
            Debug.Log("gplay game_bilans " + el);


        for (int j = 0; j < loadovani_podaci.brojFloatova; ++j)
        {

            Debug.Log("gplay game_bilans ucitao iz fajla i pokusava da ubaci float " + loadovani_podaci.kljuceviFloat[j] +
                "=" + loadovani_podaci.vrednostiFloat[j]);

            PlayerPrefs.SetFloat(loadovani_podaci.kljuceviFloat[j], loadovani_podaci.vrednostiFloat[j]);
        }

        for (int j = 0; j < loadovani_podaci.brojIntova; ++j)
        {
            Debug.Log("gplay game_bilans ucitao iz fajla i pokusava da ubaci int  " + loadovani_podaci.kljuceviInt[j] +
                "=" + loadovani_podaci.vrednostiInt[j]);
            PlayerPrefs.SetInt(loadovani_podaci.kljuceviInt[j], loadovani_podaci.vrednostiInt[j]);
        }
        for (int j = 0; j < loadovani_podaci.brojStringova; ++j)
        {
            Debug.Log("gplay game_bilans ucitao iz fajla i pokusava da ubaci string " + loadovani_podaci.kljuceviString[j] +
                "=" + loadovani_podaci.vrednostiString[j]);


            PlayerPrefs.SetString(loadovani_podaci.kljuceviString[j], loadovani_podaci.vrednostiString[j]);
        }
        PlayerPrefs.SacuvajCeluListu();

        yield return new WaitForSeconds(0.2f);




        Debug.Log("gplay game_bilans game_bilans ucitava se game scena");
        Debug.Log("gplay game_bilans game_bilans ucitana game scena");

    }


    /// <summary>
    /// The same walk as SaveGame, but vremeFajla, lvl_igraca and brojKoina keep their defaults. It
    /// returns the serialized bytes, which SetPlayerData accepts.
    /// </summary>
    public byte[] GetPlayerData()
    {
        Debug.Log("gplay Pozvana GetPlayerData");

        PlayerPrefs.SacuvajCeluListu();

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();




        PlayerPrefsData data = new PlayerPrefsData();

        int brojac = 0;
        Debug.Log("gplay game_bilans  pocinje cuvanje fajla");
        while (PlayerPrefs.HasKey("LISTA" + brojac.ToString()))
        {
            string stringZaSplit = UnityEngine.PlayerPrefs.GetString("LISTA" + brojac.ToString());

            string[] delovi = stringZaSplit.Split(new string[] { "###" }, StringSplitOptions.None);
            PrefsPodatak prefsPodatakTemp = new PrefsPodatak();
            prefsPodatakTemp.tip = Int32.Parse(delovi[1]);
            prefsPodatakTemp.key = delovi[0];


            brojac++;

            if (DaLiDaSkipujeKljuc(prefsPodatakTemp.key))
                continue;
            else if (prefsPodatakTemp.tip == 1)
            {
                data.kljuceviFloat.Add(prefsPodatakTemp.key);
                data.vrednostiFloat.Add(PlayerPrefs.GetFloat(prefsPodatakTemp.key));
                Debug.Log("gplay game_bilans usnimava se " + prefsPodatakTemp.key + "=" + PlayerPrefs.GetFloat(prefsPodatakTemp.key) + " , float - tip 1");

            }
            else if (prefsPodatakTemp.tip == 2)
            {
                data.kljuceviInt.Add(prefsPodatakTemp.key);
                data.vrednostiInt.Add(PlayerPrefs.GetInt(prefsPodatakTemp.key));
                Debug.Log("gplay game_bilans usnimava se " + prefsPodatakTemp.key + "=" + PlayerPrefs.GetInt(prefsPodatakTemp.key) + " , int - tip 2");


            }
            else if (prefsPodatakTemp.tip == 3)
            {
                data.kljuceviString.Add(prefsPodatakTemp.key);
                data.vrednostiString.Add(PlayerPrefs.GetString(prefsPodatakTemp.key));
                Debug.Log("gplay game_bilans usnimava se " + prefsPodatakTemp.key + "=" + PlayerPrefs.GetString(prefsPodatakTemp.key) + " , string - tip 3");

            }

        }




        data.brojStringova = data.kljuceviString.Count;

        data.brojIntova = data.kljuceviInt.Count;

        data.brojFloatova = data.kljuceviFloat.Count;


        bf.Serialize(memoryStream, data);






        return memoryStream.ToArray();
    }



    /// <summary>
    /// The last slot processed by PodesiLoadSaveEkranNaPocetku, shared with
    /// Zapamti_U_Player_PrefsNaPocetku.
    /// </summary>
    public static int brojZaUcitavanjeVremenaFajla;

    /// <summary>
    /// arg is ignored; the screen is rebuilt with the last processed slot as the upper bound.
    /// </summary>
    public void CallBackSnimljenFajlOsvezi(string arg)
    {
        PodesiLoadSaveEkranNaPocetku(brojZaUcitavanjeVremenaFajla);
    }



    /// <summary>
    /// The count covers only consecutive slots from 1: with files 1, 2 and 4 it stores 2. The loop
    /// still reads every existing file up to arg, gaps included.
    /// </summary>
    public void PodesiLoadSaveEkranNaPocetku(Int32 arg)
    {
        int brojac = 1;
        int brojacFajlova = 0;
        while (File.Exists(Application.persistentDataPath + "/playerInfo" + brojac + ".dat"))
        {
            brojac++;
            brojacFajlova++;
        }

        Debug.Log("gplay game_bilans game_bilans  Broj nadjenih fajlova je " + brojacFajlova);

        PlayerPrefs.SetInt("brojSacuvanihProgresa", brojacFajlova);


        string putanja = string.Empty;
        for (int i = 1; i <= arg; ++i)
        {

            if (File.Exists(Application.persistentDataPath + "/playerInfo" + i + ".dat"))
            {
                putanja = Application.persistentDataPath + "/playerInfo" + i + ".dat";

                brojZaUcitavanjeVremenaFajla = i;

                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new PlayerPrefsDataBinder();
                FileStream file = File.Open(Application.persistentDataPath + "/playerInfo" + i + ".dat" , FileMode.Open);

                loadovani_podaci = (PlayerPrefsData)bf.Deserialize(file);

                file.Close();

                Zapamti_U_Player_PrefsNaPocetku();
            }


        }



    }

    /// <summary>
    /// Writes four string prefs suffixed with the slot number; slot 3 gives keys such as
    /// "VremeCuvanja3". Since they go through the wrapper, each one joins the index as type 3.
    /// </summary>
    public void Zapamti_U_Player_PrefsNaPocetku()
    {
        PlayerPrefs.SetString("TrenutniLevelZaLoadSave" + brojZaUcitavanjeVremenaFajla, loadovani_podaci.lvl_igraca.ToString());



        PlayerPrefs.SetString("brojKoinaZaLoadSave" + brojZaUcitavanjeVremenaFajla, loadovani_podaci.brojKoina.ToString());



        PlayerPrefs.SetString("VremeCuvanja" + brojZaUcitavanjeVremenaFajla, loadovani_podaci.vremeFajla);


        PlayerPrefs.SetString("imeUredjaja" + brojZaUcitavanjeVremenaFajla, loadovani_podaci.DeviceID);

    }



    /// <summary>
    /// The last deserialized snapshot, shared by the file, byte-array and slot-header paths.
    /// </summary>
    PlayerPrefsData loadovani_podaci;
}
