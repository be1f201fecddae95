using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Component with only empty Unity callbacks.
/// </summary>
public class Osigurac : MonoBehaviour
{
   

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
