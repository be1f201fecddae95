using UnityEngine;

public class BallBıologyMove : MonoBehaviour
{
    /// <summary>
    /// Public so its entries can be assigned in the Inspector.
    /// </summary>
    public GameObject[] poınts;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
