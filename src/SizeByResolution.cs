/*
 * Only holds two collider references for the Inspector; Awake is empty.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class SizeByResolution : MonoBehaviour
{
    public BoxCollider pozadinaZmijice, kontrole;
  
    private void Awake()
    {
      
    }
}
