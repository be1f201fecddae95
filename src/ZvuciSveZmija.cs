/*
 * Plays the AudioSource at the given index in zvuciSvi on request.
 */
using UnityEngine;

public class ZvuciSveZmija : MonoBehaviour {

    public AudioSource[] zvuciSvi;


    void Start() {
        
    }

    public void PustiZvuk(int zvuk) {
        zvuciSvi[zvuk].Play();
    }
	
}
