/*
 * Each call sets the collider's nearest SpriteRenderer to white at the stored alpha, then raises
 * alpha by 0.01.
 */
using UnityEngine;

public class SpriteRendereOpacityIncrease : MonoBehaviour
{
    private float alpha;
    GameObject other;
    
    public void increaseTransparency(Collider other){
        
        other.GetComponentInParent<SpriteRenderer>().color= new Color(1f, 1f, 1f, alpha);
        alpha += 0.01f;
        Debug.Log(alpha);
        Debug.Log("POCINJEM DA POVECAVAM TRANSPARENCY");
    }
}
