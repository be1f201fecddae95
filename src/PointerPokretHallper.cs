using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a PointerAnim through instanciraniObjekti in a loop, enabling the collider of each object
/// it points at. The list must not be empty.
/// </summary>
public class PointerPokretHallper : MonoBehaviour
{
    int current;                            //lokacija trenutnog objekta
    public List<Transform>  instanciraniObjekti = new List<Transform>();      //dodeljuje se u hintu transformacija nakon sto se instanciraju objekti

    /// <summary>
    /// current wraps to 0 after the last object. For example, with 3 objects the pointer goes 0→1,
    /// 1→2, 2→0.
    /// </summary>
    public void PointerToNext()           //Lokacija trenutnog objekta
    {
        GetComponent<PointerAnim>().SetStartTransform(instanciraniObjekti[current]);
        instanciraniObjekti[current].GetComponent<Collider>().enabled = true;
        current++;

        if (current == instanciraniObjekti.Count)
        {
            current = 0;
        }

        //Transformacija sledeceg objekta
        GetComponent<PointerAnim>().SetDestinationTransform(instanciraniObjekti[current]);
        instanciraniObjekti[current].GetComponent<Collider>().enabled = true;
    }
    public void ActivateListeneronNextBoja(int index)           //Aktivira se onEnable i dodeljuje se boja predjanja
    {
        // Relies on PointerAnim's current destination carrying a BocaController.
        GetComponent<PointerAnim>().destinationPositionTransform.GetComponent<BocaController>().ActivateListeneronNextBoja(index);
    }
    public void DeactivateListenerOnNextBoja(int index)         //deaktivira se posle gotovog predjanja i primanje vrednosti
    {
        GetComponent<PointerAnim>().destinationPositionTransform.GetComponent<BocaController>().DeactivateListeneronNextBoja(index);
    }

    public void DelayPointToNext(float delay)                   //delay za poziv PointerToNext()
    {
        // Calls delay after the given number of seconds; delay does the same step as
        // PointerToNext. The string must match the method name exactly.
        Invoke("delay", delay);
    }

    void delay() 
    {
        GetComponent<PointerAnim>().SetStartTransform(instanciraniObjekti[current]);
        instanciraniObjekti[current].GetComponent<Collider>().enabled = true;
        current++;

        if (current == instanciraniObjekti.Count)
        {
            current = 0;
        }

        //Transformacija sledeceg objekta
        GetComponent<PointerAnim>().SetDestinationTransform(instanciraniObjekti[current]);
        instanciraniObjekti[current].GetComponent<Collider>().enabled = true;
    }
}
