/*
 * Animates the pliers closing and reopening on a wire and, midway, swaps the whole wire for its
 * cut halves before the wire's Kljesta checks for completion. Start caches both jaw children and
 * their rotations, which PreseciZicu restores before each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KljestaSecenje : MonoBehaviour
{
    Transform deo1;
    Transform deo2;
    Vector3 startRot1;
    Vector3 startRot2;
    Coroutine coroutine;

    void Start()
    {
        deo1 = transform.GetChild(0);
        deo2 = transform.GetChild(1);

        startRot1 = deo1.localRotation.eulerAngles;
        startRot2 = deo2.localRotation.eulerAngles;
    }
    
    /// <summary>
    /// A new cut stops the running jaw animation and resets the jaws, so rotations never stack. The
    /// sprite-swap coroutine is not stored and always runs to its end.
    /// </summary>
    public void PreseciZicu(Vector3 localPosZaKljesta, GameObject zicaZaSecenje)
    {
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        deo1.localRotation = Quaternion.Euler(startRot1);
        deo2.localRotation = Quaternion.Euler(startRot2);
        transform.localPosition = localPosZaKljesta;
        coroutine = StartCoroutine(PreseciZicuAnimacija(zicaZaSecenje));
        StartCoroutine(PromeniSlicicuZaZicu(zicaZaSecenje));
    }

    /// <summary>
    /// The 0.3 s wait matches the closing half of the jaw motion (15 steps of 0.02 s).
    /// </summary>
    IEnumerator PromeniSlicicuZaZicu(GameObject zicaZaSecenje)
    {
        yield return new WaitForSeconds(0.3f);
        zicaZaSecenje.GetComponent<SpriteRenderer>().enabled = false;
        zicaZaSecenje.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
        zicaZaSecenje.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
        zicaZaSecenje.GetComponent<Kljesta>().CheckZice();


    }

    /// <summary>
    /// The jaws turn 1 degree per step in opposite directions, 15 steps closing and 15 back, so
    /// they end at their start angles after about 0.6 s and are then hidden.
    /// </summary>
    IEnumerator PreseciZicuAnimacija(GameObject zicaZaSecenje)
    {
        Vector3 rot1 = deo1.localRotation.eulerAngles;
        Vector3 rot2 = deo2.localRotation.eulerAngles;

        deo1.GetComponent<SpriteRenderer>().enabled = true;
        deo2.GetComponent<SpriteRenderer>().enabled = true;
        
        
        for (int i = 0; i < 15; i++)
        {
            rot1.z--;
            deo1.localRotation = Quaternion.Euler(rot1);
            rot2.z++;
            deo2.localRotation = Quaternion.Euler(rot2);
            yield return new WaitForSeconds(0.02f);
        }
        for (int i = 0; i < 15; i++)
        {
            rot1.z++;
            deo1.localRotation = Quaternion.Euler(rot1);
            rot2.z--;
            deo2.localRotation = Quaternion.Euler(rot2);
            yield return new WaitForSeconds(0.02f);
        }
        deo1.GetComponent<SpriteRenderer>().enabled = false;
        deo2.GetComponent<SpriteRenderer>().enabled = false;
    }
    
}
