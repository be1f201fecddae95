/*
 * Provides UgasiSe, which deactivates this GameObject when something calls it.
 */
using UnityEngine;

public class Odbrojavanje : MonoBehaviour {

    public void UgasiSe() {
        gameObject.SetActive(false);
    }
}
