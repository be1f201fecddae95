using UnityEngine;

public class KljestaStart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This clears the static held wire from any earlier scene.
        Kljesta.firstWire = null;
    }
}
