/*
 * Builds a 5x5 grid of clickable dots under a drawing table and lets the player drag across them
 * with the left mouse button to draw a line. The first dot hit carries a LineRenderer, and each
 * later dot is appended to it in the start dot's local space. On release, the shape is kept only
 * if the last dot added is the start dot; otherwise the line is removed and the drawing state is
 * reset for the next attempt.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DrawCross : MonoBehaviour
{
    private Camera HudCamera;
    private Ray ray;
    private RaycastHit hit;


    private const int zAxcisForDot = 0;
    private const int zAxcisForLine = 5;


    public Material materialForLineRenderer;

    public GameObject DrawingTable;
    public GameObject dotPrefab;

    /// <summary>
    /// Set only when a LineRenderer is added to the start dot, so later hits in the same drag
    /// extend the line instead of starting a new one.
    /// </summary>
    private bool addedLineRenderer = false;
    private GameObject startDot;
    private GameObject previousDot;


    private int[] winCombination = { 1, 3, 5, 7, 9, 11, 13, 15, 17, 19, 21, 23 };
    /// <summary>
    /// Line vertices in the start dot's local space, in the order they were drawn.
    /// </summary>
    private List<Vector3> allPointsPositions = new List<Vector3>();
    /// <summary>
    /// Dot names in drag order, with the start dot first; the closed-shape check compares only the
    /// first and last entries.
    /// </summary>
    private List<string> listOfAddedDots = new List<string>();




    public void ClickedOnComputer()
    {
        ShowDrawingTable();
    }

    public void ShowDrawingTable()
    {
        DrawingTable.SetActive(true);

        // Grid spans -2..2 on both axes, and each name joins the two indices, so x=2, y=3 gives
        // "dot_23" at (0,1).
        for (int x = 0; x < 5; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                GameObject dot = Instantiate(dotPrefab, new Vector3(-2 + x, -2 + y, zAxcisForDot), Quaternion.identity);
                dot.name = "dot_" + x.ToString() + y.ToString();
                dot.transform.SetParent(DrawingTable.transform);
                // After parenting, only z is reset, keeping the table-relative x and y and placing
                // every dot at local z = 0.
                dot.transform.localPosition = new Vector3(dot.transform.localPosition.x, dot.transform.localPosition.y, zAxcisForDot);
            }
        }
    }

    public void OnEnable()
    {
        if (HudCamera == null)
        {
            print("Hud Camera je null");
            HudCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        }
    }


    /// <summary>
    /// Requires previousDot, which is first set by AddLineRendererOnFirstDot; true whenever the hit
    /// dot's local position differs from the last dot added.
    /// </summary>
    private bool CheckForNewPosition(GameObject newObject)
    {
        Vector3 startPosition = previousDot.transform.localPosition;
        Vector3 newPosition = newObject.transform.localPosition;
        float distance = Vector3.Distance(startPosition, newPosition);

        if (startPosition != newPosition)
        {
            Debug.Log("Start pos: " + startPosition);
            Debug.Log("New pos: " + newPosition);
            return true;
        }
        else
        {
            return false;
        }

    }


    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {

                // Dots are recognised only by the "dot_" prefix in the collider's name.
                if (hit.collider.name.Contains("dot_") && !addedLineRenderer)
                {
                    AddLineRendererOnFirstDot(hit.collider.name);
                }
                else if (hit.collider.name.Contains("dot_") && addedLineRenderer)
                {
                    // Comparing with the last dot added stops a dot from being appended again each
                    // frame while the cursor rests on it, but going back to an earlier dot appends
                    // it again.
                    GameObject newDot = GameObject.Find(hit.collider.name).transform.gameObject;
                    bool isNewPosition = CheckForNewPosition(newDot);
                    if (isNewPosition)
                    {
                        DrawLine(hit.collider.name);
                    }
                }

            }
        }
        // Release is checked on the dot under the cursor; releasing over nothing skips the shape
        // check.
        if (Input.GetMouseButtonUp(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                CheckDrawedShape(hit.collider.name);
            }
        }
    }

    private void AddLineRendererOnFirstDot(string dotName)
    {
        print("<color=red>POZVAO ADD LINE RENDERER</color>");
        startDot = GameObject.Find(dotName).transform.gameObject;
        previousDot = startDot;

        // If the dot already has a renderer, the flag stays false and the start dot's name is not
        // recorded.
        if (startDot.GetComponent<LineRenderer>() == null)
        {
            addedLineRenderer = true;
            startDot.AddComponent<LineRenderer>();
            startDot.GetComponent<LineRenderer>().material = materialForLineRenderer;
            startDot.GetComponent<LineRenderer>().useWorldSpace = false;
            startDot.GetComponent<LineRenderer>().startWidth = 0.1f;
            startDot.GetComponent<LineRenderer>().endWidth = 0.1f;

            listOfAddedDots.Add(dotName);
        }
    }

    private void DrawLine(string dotName)
    {
        GameObject newObject = GameObject.Find(dotName).transform.gameObject;
        previousDot = newObject;
        listOfAddedDots.Add(dotName);

        // The line uses z = 5 while dots sit at z = 0. Coordinates are converted into the start
        // dot's local space because the renderer has useWorldSpace off.
        Vector3 pointInStartDotSpace = startDot.transform.InverseTransformPoint(newObject.transform.position);
        allPointsPositions.Add(new Vector3(pointInStartDotSpace.x, pointInStartDotSpace.y, zAxcisForLine));
        // Grows the vertex count by one and writes only the newest vertex.
        startDot.GetComponent<LineRenderer>().positionCount = allPointsPositions.Count;
        startDot.GetComponent<LineRenderer>().SetPosition(allPointsPositions.Count - 1, new Vector3(allPointsPositions[allPointsPositions.Count - 1].x, allPointsPositions[allPointsPositions.Count - 1].y, zAxcisForLine));
    }

    private void CheckDrawedShape(string hitObject)
    {
        if (hitObject.Contains("dot_") && listOfAddedDots.Count > 0)
        {
            print("<color=green>LAST: " + listOfAddedDots.Last() + "</color>");
            print("<color=green>First: " + listOfAddedDots.First() + "</color>");
            // For example, dot_00, dot_10, dot_00 counts as closed; a list holding only the start
            // dot also passes, because First and Last are the same entry.
            if (listOfAddedDots.Last() == listOfAddedDots.First())
            {
                print("<color=green>CLOSED SHAPE</color>");
            }
            else
            {
                print("<color=red>OPEN SHAPE</color>");
                ClearLineRenderer();
            }
        }
        else
        {
            print("<color=red>OPEN SHAPE</color>");
            ClearLineRenderer();
        }
    }

    private void ClearLineRenderer()
    {
        // If no drag has ever started, startDot is null and the exception is caught and logged.
        try
        {
            if (startDot.GetComponent("LineRenderer") != null)
            {
                Destroy(startDot.GetComponent("LineRenderer"));
                // Resetting the lists and the flag lets the next press start a new line.
                listOfAddedDots.Clear();
                allPointsPositions.Clear();
                addedLineRenderer = false;
            }
        }
        catch (System.Exception)
        {
            print("LineRenderer is null");
        }
    }
}
