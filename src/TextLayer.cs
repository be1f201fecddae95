using UnityEngine;

/// <summary>
/// This puts a renderer, such as text, on a chosen sorting layer and order. The layer name must
/// exist in the project's sorting layers.
/// </summary>
public class TextLayer : MonoBehaviour
{
    public string NazivLayera = "Default";    // Inspektor
    public int sortingOrder;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Renderer>().sortingLayerName = NazivLayera;    // Podrazumevani layer kojem ce tekst pripadati
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }

   
}
