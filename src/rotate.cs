/*
 * Spins the object about z at z degrees per second, reversing after each random 0.75 to 1.75
 * second interval.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{

    float x;
    float y;
    public float z;
    public float time = 1f;
    // Update is called once per frame
    void Update()
    {
        
        transform.Rotate(x, y, z * Time.deltaTime);

        time -= Time.deltaTime;
        if (time <= 0)
        {
            z *= -1;
            time = Random.Range(0.75f, 1.75f);
        }
    }
}
