/*
 * Holds three drum AudioSource references for the scene to assign.
 */
using UnityEngine;

public class MixHelper : MonoBehaviour {
    public AudioSource drumBig;
    public AudioSource drumSmall;
    public AudioSource drumSplash;

    public void PlayMix()
    {
    }
}
