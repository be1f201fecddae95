/*
 * Lights numbered dot colliders in order as this object's trigger rests on them. A dot counts only
 * when its name, parsed on entry, equals the static counter, and only after the trigger has stayed
 * for a second. A lit dot is renamed "dot", and the counter moves on. Resting a second on any
 * other unlit dot resets every dot's sprite and name and restarts from 1. Once the counter reaches
 * 9, the parent plays Close, the safe sprite is shown with its collider off, the key appears, and
 * a second later a great-grandparent object is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public GameObject cube1;
    /// <summary>
    /// The next dot number expected; static, so it is shared by all instances and is only set back
    /// to 1 after a wrong dot.
    /// </summary>
    private static int counter = 1;
    public float speed;
    public Sprite light;
    public Sprite dot;
    public Sprite sefSprite;
    public GameObject parent;
    private float time;
    private int activator;
    public GameObject sef, sefClose;
    public GameObject key;
    private Camera myCam;
    private Vector3 screenPos;
    private float angleOffset;
    public List<GameObject> dots;

    // Start is called before the first frame update
    void Start()
    {

    }

   void OnTriggerEnter(Collider other)
    {
        // Dot colliders are named by their number, and that name is parsed here.
        activator = int.Parse(other.name);
        Debug.Log(activator + " " + counter);
        TimePass();
    }
    void OnTriggerExit(Collider other)
    {
        activator = 0;
    }
    private void OnTriggerStay(Collider other)
    {
        // time is set on entry and after each lit dot, so each dot must be held for at least one
        // second.
        if (Time.time >= time + 1) {
            if (counter == activator)
            {
                Debug.Log("Radi nesto");
                other.GetComponent<SpriteRenderer>().sprite = light;
                other.name = "dot";
                counter += 1;
                time = Time.time;
                Debug.Log(counter);
                // The counter starts at 1, so it reaches 9 after eight dots are lit in order.
                if (counter == 9 )
                {
                    parent.GetComponent<Animator>().Play("Close");
                    sef.GetComponent<SpriteRenderer>().sprite = sefSprite;
                    sef.gameObject.SetActive(true);
                    sef.gameObject.GetComponent<BoxCollider>().enabled = false;
                    key.gameObject.SetActive(true);
                    StartCoroutine(Disable());
                }
            }
            else if (counter != 0 && other.name != "dot")
            {
                //Updating it if we did a mistake
                for (int i = 0; i < dots.Count; i++)
                {
                    dots[i].GetComponent<SpriteRenderer>().sprite = dot;
                    // Names are restored as i + 1, so the order of the dots list must match the
                    // dot numbering.
                    dots[i].name = (i + 1) + "";
                    counter = 1;
                }
            }
        }

    }

    void TimePass()
    {
        time = Time.time;
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(1);
        transform.parent.parent.parent.gameObject.SetActive(false);
    }
}
