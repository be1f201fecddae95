/*
 * Each time it is enabled, moves every child to a random local x between -3 and 2.5 and stacks the
 * children 5 units apart in y by index.
 */
using UnityEngine;

public class random : MonoBehaviour
{
    void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).transform.localPosition = new Vector3(Random.Range(-3f, 2.5f), i * 5, 0);
        }
        Debug.Log(123);
    }
}
