/*
 * Activates the entry of tipoviKontrola at PlayerPrefs "tipKontrola", default 0.
 */
using UnityEngine;

public class Upravljanjekontrola : MonoBehaviour {
    
    public GameObject[] tipoviKontrola;
	
	void Start () {
        int tip = PlayerPrefs.GetInt("tipKontrola", 0);
        tipoviKontrola[tip].SetActive(true);

    }
	
}
