/*
 * Runs a card-pairing game in which each tapped card plays a flip animation. Static fields shared
 * by all cards track the first and second face-up card, the flip count and the number of found
 * pairs. A pair matches when the second card's name equals one of the first card's match1 to
 * match3 strings, and both cards are then locked. After a mismatch, the next tap flips the old
 * pair back. Eight matched pairs play "toBack" on the grandparent and finish the level on the
 * fourth ancestor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MemoryGameCube1 : MonoBehaviour//logika za memory gejm mini igricu lvl 9 i lvl 10 U ZAVRSET LVL U OBJE SE KORISTI MemoryGameDelay.cs
{
    public GameObject pic;
    static GameObject obj1 = null;
    static GameObject obj2 = null;
    public string match1;
    public string match2;
    public string match3;

    /// <summary>
    /// Counts the cards currently face-up in the unmatched attempt.
    /// </summary>
    static int activator = 0;
    static string name1;
    static string name2;

    static int correct = 0;

    [HideInInspector]
    public string locked;


    void Start()
    {
        GetComponent<BoxCollider>().enabled = false;//ukljucuje se nakon ukljucivanja prvog poleta
        // Every card's Start resets the shared activator and pair count.
        activator = 0;
        correct = 0;
    }

    public void Enable()
    {
        pic.gameObject.SetActive(true);
    }

    public void Disable()
    {
        pic.gameObject.SetActive(false);
    }

    public void MemoryGame()//aktivacija animacije za okretanje kartice i logika za cuvanje
    {
        if (locked != "locked")//ako je zakljucana nece se okrenuti
        {
            if (activator <= 3)
            {
                gameObject.GetComponent<Animator>().Play("MemoryGameCube");
                activator++;
                Debug.Log("aktivator = " + activator);

                // A third flip means the two earlier cards did not match, so both flip back and
                // activator drops from 3 to 1, counting only the card just turned.
                if (activator == 3)
                {
                    Debug.Log("Greska ili sta");
                    obj1.GetComponent<Animator>().Play("MemoryGameCubeBack");
                    obj2.GetComponent<Animator>().Play("MemoryGameCubeBack");
                    obj1 = null;
                    obj2 = null;
                    activator = activator - 2;
                    Debug.Log("aktivator = " + activator);
                }

                // After the reset above obj1 is null, so the third card becomes the new first
                // card.
                if (obj1 == null)
                {
                    obj1 = gameObject;

                    name1 = obj1.name;
                }
                else
                {
                    obj2 = gameObject;


                    name2 = obj2.name;
                    // Matching runs one way only: the first card's match strings are compared with
                    // the second card's name.
                    if (obj1.GetComponent<MemoryGameCube1>().match1.Equals(name2) || obj1.GetComponent<MemoryGameCube1>().match2.Equals(name2) || obj1.GetComponent<MemoryGameCube1>().match3.Equals(name2))
                    {
                        obj1.GetComponent<MemoryGameCube1>().Locked();
                        Locked();
                        correct = correct + 1;
                        obj1 = null;
                        obj2 = null;
                        activator = 0;
                        Debug.Log("aktivator = " + activator);

                    }



                }

            }
            else if (activator > 0 && locked != "locked")
            {
                gameObject.GetComponent<Animator>().Play("MemoryGameCubeBack");
                activator--;
                Debug.Log("aktivator = " + activator);


            }
        }
        else
        {
            Debug.Log("Zakljucan");
        }
        Debug.Log("correct " + correct);
        // The pair total is checked on every tap, including taps on locked cards.
        if (correct == 8)
        {
            transform.parent.parent.GetComponent<Animator>().Play("toBack");
            transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
        }
    }

    public void Locked()
    {
        // Sets the marker only while it is empty; Unlock clears it again.
        if (string.IsNullOrEmpty(locked))
        {
            locked = "locked";
        }
    }
    public void Unlock()
    {
        locked = string.Empty;
    }


    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
    }
}
