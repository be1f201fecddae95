/*
 * Copies layer and red_broj into this object's Renderer sorting layer and order on Start.
 */
using UnityEngine;

public class LayerForParticle : MonoBehaviour {

    public string layer;
    public int red_broj;

    void Start() {
        GetComponent<Renderer>().sortingLayerName = layer;
        GetComponent<Renderer>().sortingOrder = red_broj;
    }
}
