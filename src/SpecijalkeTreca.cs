/*
 * Shows pozadina with exactly one entry of Deca active, or hides pozadina and every entry. An
 * out-of-range dete leaves every entry inactive while pozadina still shows.
 */
using UnityEngine;

public class SpecijalkeTreca : MonoBehaviour {

    public GameObject[] Deca;
    public GameObject pozadina;

    public void IskljuciSve() {
        pozadina.SetActive(false);
        for (int i = 0; i < Deca.Length; i++) {
           Deca[i].SetActive(false);
        }
    }

    public void UkljuciDete(int dete) {
        pozadina.SetActive(true);
        for (int i = 0; i < Deca.Length; i++) {
            if (i == dete) {
                Deca[i].SetActive(true);
            } else {
                Deca[i].SetActive(false);
            }
        }
    }

	
}
