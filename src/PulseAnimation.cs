/*
 * While enabled, plays this object's Animation every 5 to 9 whole seconds; the coroutine restarts
 * itself by name, so StopCoroutine in OnDisable ends the chain.
 */
using System.Collections;
using UnityEngine;

public class PulseAnimation : MonoBehaviour
{
    void Start()
    {
        
    }

   
    void Update()
    {
        

    }

    private void OnEnable()
    {
        StartCoroutine(nameof(Pulsiraj));
    }

    private void OnDisable()
    {
        StopCoroutine(nameof(Pulsiraj));
    }

    private IEnumerator Pulsiraj()
    {
        yield return new WaitForSeconds((Random.Range(5, 10)));
        gameObject.GetComponent<Animation>().Play();
        StartCoroutine(nameof(Pulsiraj));
    }
}
