/*
 * Polls MoveColors' static colour flags each frame. When two flags are set, it clears both, spawns
 * a tinted copy of prifab under parent at a fixed local position, hides vial and records the
 * result (1 green, 3 purple, 2 orange). After three mixes the level finishes only if the results
 * came in the order 1, 2, 3. The record is cleared either way.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClickedColor : MonoBehaviour
{
    public GameObject prifab;
    public GameObject parent;
    public GameObject door;
    public GameObject vial;
    /// <summary>
    /// Static copy of vial, set in Start, reachable without a reference to this component.
    /// </summary>
    public static GameObject vial2;
    
    private float position;
    private int counter = 0;

    List<int> colors = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        vial2 = vial;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked before this frame's mixes, so the third result is judged on the next frame.
        if (counter == 3)
        {
            if (colors[0] == 1 && colors[1] == 2 && colors[2] == 3)
            {
                transform.parent.GetComponent<Level>().FinishLevel();
            }
            counter = 0;
            colors.Clear();
        }

        // At most one mix happens per frame, because each branch clears a flag that the later
        // branches need. With all three flags set, only green is made.
        if (MoveColors.blue && MoveColors.yellow)
        {
            MoveColors.blue = false;
            MoveColors.yellow = false;
            GameObject instance = Instantiate(prifab, Vector3.zero, Quaternion.identity, parent.transform);
            instance.name = "Green";
            instance.transform.localPosition = new Vector3(-3.716f, -0.506f, -1f);
            instance.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
            counter += 1;
            position += 0.7f;
            colors.Add(1);
            vial.SetActive(false);
        }

        if (MoveColors.blue && MoveColors.red)
        {
            MoveColors.blue = false;
            MoveColors.red = false;
            GameObject instance = Instantiate(prifab, Vector3.zero, Quaternion.identity, parent.transform);
            instance.name = "Purple";
            instance.transform.localPosition = new Vector3(-3.716f, -0.506f, -1f);
            instance.GetComponent<Renderer>().material.SetColor("_Color", Color.magenta);
            counter += 1;
            position += 0.7f;
            colors.Add(3);
            vial.SetActive(false);
        }
        
        if (MoveColors.red && MoveColors.yellow)
        {
            MoveColors.red = false;
            MoveColors.yellow = false;
            GameObject instance = Instantiate(prifab, Vector3.zero, Quaternion.identity, parent.transform);
            instance.name = "Orange";
            instance.transform.localPosition = new Vector3(-3.716f, -0.506f, -1f);
            instance.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 0.5f, 0f));
            counter += 1;
            position += 0.7f;
            colors.Add(2);
            vial.SetActive(false);
        }
    }
}
