/*
 * A static wrapper around UnityEngine.PlayerPrefs that also keeps an in-memory index,
 * listaItemaPrefs, of every key written through its setters, each tagged with a type code: 1 for
 * float, 2 for int and 3 for string. SacuvajCeluListu stores that index in the underlying store as
 * consecutive string entries LISTA0, LISTA1 and so on, each holding the key, "###" and the type
 * code. UcitajListu rebuilds the index from those entries. The getters, HasKey, DeleteKey,
 * DeleteAll and Save only forward to Unity and leave the index untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is a workaround class to do the player prefs loading in a way that we want
/// </summary>
public class PlayerPrefs : MonoBehaviour
{
	/// <summary>
	/// Insertion order matters: position i in this list becomes the LISTA{i} entry when the index
	/// is stored.
	/// </summary>
	public static List<PrefsPodatak> listaItemaPrefs = new List<PrefsPodatak>();

	public static void UcitajListu()
	{
        // Clears the list first, so calling this repeatedly reloads the index rather than
        // appending duplicates.
        listaItemaPrefs.RemoveRange(0,listaItemaPrefs.Count );

        int i = 0;
        // Stops at the first missing index: if LISTA0 and LISTA1 exist but LISTA2 does not, two
        // entries load even if LISTA3 exists.
        while(HasKey("LISTA" + i.ToString()))
        {
            string stringZaSplit = UnityEngine.PlayerPrefs.GetString("LISTA" + i.ToString());

            // For example, "coins###2" splits into ["coins", "2"], giving key coins and type 2. A
            // stored value without "###" yields one part, so delovi[1] throws.
            string[] delovi = stringZaSplit.Split(new string[] { "###" }, StringSplitOptions.None);
            PrefsPodatak prefsPodatakTemp = new PrefsPodatak();
            prefsPodatakTemp.tip = Int32.Parse(delovi[1]);
            prefsPodatakTemp.key = delovi[0];
            listaItemaPrefs.Add(prefsPodatakTemp);
            i++;
        }
    }

	public static void SacuvajCeluListu()
	{
        for (int i = 0; i < listaItemaPrefs.Count; i++)
        {
            // Only sets LISTA0 through LISTA{Count-1}; entries with higher numbers already in the
            // store are left as they are.
            UnityEngine.PlayerPrefs.SetString("LISTA" + i.ToString(), listaItemaPrefs[i].key + "###" + listaItemaPrefs[i].tip.ToString());
        }
    }

	public static void Save()
	{
		UnityEngine.PlayerPrefs.Save();
	}

    /// <summary>
    /// A linear scan using ordinal string equality that does not exit early.
    /// </summary>
    public static bool ProveriKljuc(string kljuc)
    {
        bool daLiTakoNesto = false;
        for (int j = 0;j< listaItemaPrefs.Count; j++)
        {
            if(listaItemaPrefs[j].key == kljuc)
            {
                daLiTakoNesto = true;
            }
        }

        return daLiTakoNesto;
    }

    /// <summary>
    /// The key joins the index only on its first write, so the first type recorded wins:
    /// SetInt("a") followed by SetFloat("a") leaves "a" tagged as type 2.
    /// </summary>
    public static void SetFloat(string key, float value)
	{
        PrefsPodatak prefsPodatakTemp = new PrefsPodatak();
        prefsPodatakTemp.tip = 1;
        prefsPodatakTemp.key = key;
        if (!ProveriKljuc(key))
        {
            listaItemaPrefs.Add(prefsPodatakTemp);
        }
        UnityEngine.PlayerPrefs.SetFloat(key, value);
	}

	public static void SetInt(string key, int value)
	{
        PrefsPodatak prefsPodatakTemp = new PrefsPodatak();
        prefsPodatakTemp.tip = 2;
        prefsPodatakTemp.key = key;
        if (!ProveriKljuc(key))
        {
            listaItemaPrefs.Add(prefsPodatakTemp);
        }
        UnityEngine.PlayerPrefs.SetInt(key, value);
	}

	public static void SetString(string key, string value)
	{
        PrefsPodatak prefsPodatakTemp = new PrefsPodatak();
        prefsPodatakTemp.tip = 3;
        prefsPodatakTemp.key = key;
        if (!ProveriKljuc(key))
        {
            listaItemaPrefs.Add(prefsPodatakTemp);
        }
        UnityEngine.PlayerPrefs.SetString(key, value);
	}

    public static void StampajListu()
    {
        Debug.LogWarning("PocetakListe");
        for (int i = 0; i < listaItemaPrefs.Count; i++)
        {
            Debug.LogWarning( "Lista: " + listaItemaPrefs[i].key + " ---- " + listaItemaPrefs[i].tip);
        }
        Debug.LogWarning("KrajListe");
    }

    public static float GetFloat(string key)
	{
		return UnityEngine.PlayerPrefs.GetFloat(key);
	}

	public static int GetInt(string key)
	{
		return UnityEngine.PlayerPrefs.GetInt(key);
	}

	public static string GetString(string key)
	{
		return UnityEngine.PlayerPrefs.GetString(key);
	}

	public static float GetFloat(string key, float value)
	{
		return UnityEngine.PlayerPrefs.GetFloat(key, value);
	}

	public static int GetInt(string key, int value)
	{
		return UnityEngine.PlayerPrefs.GetInt(key, value);
	}

	public static string GetString(string key, string value)
	{
		return UnityEngine.PlayerPrefs.GetString(key, value);
	}

	/// <summary>
	/// Checks the underlying store only, not listaItemaPrefs.
	/// </summary>
	public static bool HasKey(string key)
	{
		return UnityEngine.PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key)
	{
		UnityEngine.PlayerPrefs.DeleteKey(key);
	}

	/// <summary>
	/// Clears the Unity store, including the LISTA entries, but not the in-memory index.
	/// </summary>
	public static void DeleteAll()
	{
		UnityEngine.PlayerPrefs.DeleteAll();
	}
}
