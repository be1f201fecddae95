/*
 * A line-drawing puzzle for Unity. While the left button is held, DrawShape raycasts from the
 * cursor every frame and lights up segments whose collider names contain "line_", recording them
 * in a static list shared with CheckPoint. Hitting a "wrongLine" collider, a locked segment or a
 * segment already drawn resets the attempt. Entering a CheckPoint during a drag swaps in the locks
 * tied to the segment drawn last. Outside hint steps 2 to 12, releasing the button with eleven
 * segments drawn finishes the level, and anything else clears the attempt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections.Generic;


/// <summary>
/// Each lineN is paired with disabledN (segment names) and disabledCheckPointN. When lastAdded
/// equals lineN as the cursor enters, those two lists become the active locks.
/// </summary>
public class CheckPoint : MonoBehaviour
{

    public string line1;
    public string line2;
    public string line3;
    public string line4;

    public List<string> disabled1;
    public List<string> disabled2;
    public List<string> disabled3;
    public List<string> disabled4;

    public List<CheckPoint> disabledCheckPoint1;
    public List<CheckPoint> disabledCheckPoint2;
    public List<CheckPoint> disabledCheckPoint3;
    public List<CheckPoint> disabledCheckPoint4;

    public DrawShape drawShape;
	// Use this for initialization
	void Start ()
    {
        // These fields are static and shared by every CheckPoint, so each instance's Start resets
        // them. OnMouseEnter relies on one of these having run, so that disabled is not null.
        lastEntered = null;
        disabled = new List<CheckPoint>();
	}

    public static GameObject lastEntered;
    public static List<CheckPoint> disabled;

    private void OnMouseEnter()
    {
        
        // Only a drag counts, and a checkpoint in the active lock list ignores entry.
        if (DrawShape.mouseDown && !disabled.Contains(this))
        {
            Debug.Log(">>>>>>>MOUSE ENTERED");
            if (lastEntered == this.gameObject)
            {
                lastEntered = null;
                drawShape.ClearAll();
            }
            else
            {
                lastEntered = this.gameObject;

                // Runs only when entering a different checkpoint than last time; entering the same
                // one twice in a row clears the attempt instead. lastAdded is null until a new
                // segment is drawn, and then no line matches.
                if (string.Equals(DrawShape.lastAdded, line1))
                {
                    // This assigns a reference to this checkpoint's own list, so DrawShape checks
                    // hits against it directly.
                    DrawShape.disabledLines = disabled1;
                    disabled = disabledCheckPoint1;
                }
                else if (string.Equals(DrawShape.lastAdded, line2))
                {
                    DrawShape.disabledLines = disabled2;
                    disabled = disabledCheckPoint2;
                }
                else if (string.Equals(DrawShape.lastAdded, line3))
                {
                    DrawShape.disabledLines = disabled3;
                    disabled = disabledCheckPoint3;
                }
                else if (string.Equals(DrawShape.lastAdded, line4))
                {
                    DrawShape.disabledLines = disabled4;
                    disabled = disabledCheckPoint4;
                }
                // With lastAdded null, the Update guard no longer skips the segment just drawn.
                // Touching it again now reaches the Contains check and resets the attempt.
                DrawShape.lastAdded = null;
            }
        }
    }
}

public class DrawShape : MonoBehaviour
{

    public GameObject drawingTable;
    public Animator drawShapeAnim;
    public BoxCollider[] colliders;

    /// <summary>
    /// These statics outlive any one DrawShape; Start clears tryCombination, and ClearAll resets
    /// the locks.
    /// </summary>
    public static List<string> tryCombination = new List<string>();
    public static List<string> disabledLines = new List<string>();

    public static bool hint;
    public static bool mouseDown = false;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// lastAdded starts empty, not null, so the first checkpoint entered before any segment is
    /// drawn matches no line unless a line field is empty.
    /// </summary>
    public static string lastAdded = string.Empty;

    private List<string> winCombination1 = new List<string> { "line_5", "line_2", "line_4", "line_6", "line_8", "line_10", "line_11", "line_9", "line_1", "line_3", "line_7" };
    private List<string> winCombination2 = new List<string> { "line_7","line_10","line_8", "line_6","line_4","line_2","line_1","line_3","line_11","line_9","line_5" };

    private List<string> possibleNextLines = new List<string>();

    public Level levelScript;
    public UnityEvent onFinish;

    public void ShowDrawingTable()
    {
        drawingTable.SetActive(true);
    }

    // Use this for initialization
    void Start ()
    {
        tryCombination.Clear();
        lastAdded = string.Empty;
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (!hint)
        {
            if (Input.GetMouseButton(0))
            {
                mouseDown = true;
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // This is tested before the "line_" branch, so a locked segment resets the
                    // attempt even though its name contains "line_".
                    if (hit.collider.name.Contains("wrongLine") || disabledLines.Contains(hit.collider.name))
                    {
                        ClearAll();
                    }
                    else if (hit.collider.name.Contains("line_"))
                    {
                        // The raycast runs every frame, so this guard stops the segment under a
                        // resting cursor from being seen as a repeat.
                        if (lastAdded != hit.collider.name || tryCombination.Count == 0)
                        {
                            // Any segment drawn twice resets the attempt, so each segment can
                            // appear only once.
                            if (tryCombination.Count != 0 && tryCombination.Contains(hit.collider.name))
                            {
                                ClearAll();
                            }
                            else
                            {
                                // During hint steps 2 to 12, each new segment advances the hint.
                                if (HintWithAssets.currentStep >= 2 && HintWithAssets.currentStep <= 12)
                                {
                                    HintWithAssets.instance.SetNextStepDone();
                                }
                                lastAdded = hit.collider.name;
                                ColorLine(hit.collider.transform);
                            }
                        }
                        
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                Debug.Log("<><><><><><<><><><><><><><><>Current step "+HintWithAssets.currentStep);
                // During those steps a release neither ends the drag nor checks for a win, so
                // mouseDown stays true.
                if (HintWithAssets.currentStep < 2 || HintWithAssets.currentStep > 12)
                {
                    mouseDown = false;
                    CheckWin();
                }
            }
        }
	}


    /// <summary>
    /// Every child of drawingTable must have a SpriteRenderer, or GetComponent returns null and
    /// hiding it throws.
    /// </summary>
    public void ClearAll()
    {
        tryCombination.Clear();
        // New lists unlock the segments and checkpoints that checkpoints had locked, and leave
        // the checkpoints' own lists as they are.
        disabledLines = new List<string>();
        CheckPoint.disabled = new List<CheckPoint>();
        CheckPoint.lastEntered = null;
        for (int i = 0; i < drawingTable.transform.childCount; i++)
        {
            drawingTable.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().enabled = false;
        }
        print("List cleared");
    }


    private void ColorLine(Transform transform)
    {
        transform.GetComponent<SpriteRenderer>().enabled = true;
        tryCombination.Add(transform.name);
    }




    private void AnimDelay()
    {
        drawShapeAnim.SetBool("Front", false);
    }


    /// <summary>
    /// The win test is only a count. Since repeats reset the attempt, 11 means 11 distinct
    /// segments; 10 segments on release clear everything.
    /// </summary>
    private void CheckWin()
    {
        if (tryCombination.Count == 11)
        {
            print("OK");
            // Removes the BoxCollider from drawingTable's grandparent, then disables the listed
            // colliders so the puzzle stops taking input.
            Destroy(drawingTable.transform.parent.transform.parent.gameObject.GetComponent<BoxCollider>());
            foreach (var item in colliders)
            {
                item.enabled = false;
            }

            onFinish.Invoke();
            Debug.Log("AnimBoolFalse");
            // Invoke looks AnimDelay up by name and runs it after 1.3 seconds, so renaming the
            // method silently breaks the call.
            Invoke("AnimDelay", 1.3f);
            Debug.Log("<color=green>OpeningDoor</color>");
            levelScript.FinishLevel();
        }
        else
        {
            ClearAll();
        }
    }
}

/// <summary>
/// Activates Manager when the scene starts.
/// </summary>
public class GamePlay : MonoBehaviour
{

    private string rez;
    public GameObject Manager;
    public GameObject loader;

    void Start()
    {
        this.Manager.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns the name of the first object hit within 30 units along the ray, or an empty string
    /// when nothing is hit.
    /// </summary>
    string RaycastFunct(Vector3 tach)
    {
        {
            Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 30))
            {
                return hit.transform.name;
            }
            else
            {
                return "";
            }
        }
    }
}

/// <summary>
/// Activates table on request, for example from a UI event.
/// </summary>
public class GlavnaSve : MonoBehaviour
{
    public GameObject table;

    public void ShowTable()
    {
        table.SetActive(true);
    }


}
