using UnityEngine;

/// <summary>
/// Unity still calls the empty Update every frame while this is enabled.
/// </summary>
public class EnterTriggerPoints : MonoBehaviour
{
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
