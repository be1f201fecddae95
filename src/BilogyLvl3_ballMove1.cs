/*
 * Drives one ball of a four-ball puzzle: a ball is selected by pointer and then moved to a free
 * neighbouring point chosen through BiologyLvl3Direction and BiologyLvl3_Point. The static
 * selected field holds the ball being moved and is read by those classes and by pulsballs. A
 * point's Click frees the old slot through SetCurrentFree, sets currentPoint and calls
 * MoveToNextPoint, which raises onMove and lets Update slide the ball. Restart puts all four
 * balls, their move lists and the eight points' taken flags back to the starting layout.
 */
using UnityEngine;
using UnityEngine.Events;

public class BilogyLvl3_ballMove1 : MonoBehaviour
{

    public UnityEvent onMove;
    public GameObject[] balls;
    public GameObject[] points;
    bool restart;
    Vector3 finishPosition;
    public static BilogyLvl3_ballMove1 selected;

    /// <summary>
    /// IDs of the points this ball may move to next. Point Click methods match against it and
    /// replace it after a move, and BiologyLvl3_Point writes entries 0 and 1, so it needs at least
    /// two entries.
    /// </summary>
    public int[] possibleMoves;
    /// <summary>
    /// A point ID, one higher than that point's index in points: Restart gives ball 0 the ID 6 and
    /// marks points[5] taken.
    /// </summary>
    public int currentPoint;
    int nextPoint;
    int previousPoint;
    bool isLerping;

    Vector3 startLerpPos;
    Vector3 endLerpPos;
    float distance;

    /// <summary>
    /// Only ends any pulse and clears the shared selection.
    /// </summary>
    public void ActivateColliders()
    {
        pulsballs.instance.StopPulsing();
        selected = null;
    }

    public void DeactivateColliders()
    {
        foreach (GameObject go in points)
        {
            go.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// index counts the persistent listeners set on onMove in the Inspector; RuntimeOnly lets that
    /// listener fire during play, and Off silences it without removing it.
    /// </summary>
    public void ActivateOnMoveListener(int index)
    {
        onMove.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void DeactivateOnMoveListener(int index)
    {
        onMove.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    void Start()
    {
        selected = null;
        pulsballs.pulsingBall = null;
        isLerping = false;
    }

    /// <summary>
    /// Selects this ball and asks pulsballs to pulse it; the pulse starts only if a ball is still
    /// selected when the 0.1 s delay in pulsballs ends.
    /// </summary>
    public void Click()
    {
        selected = this;
        Debug.Log(">>>>>>>>>>>>>" + selected.gameObject.name);
        pulsballs.instance.Clicked(gameObject);
    }
    /// <summary>
    /// Selects this ball and turns on BiologyLvl3Direction.enable, so the next direction object the
    /// pointer passes over moves it.
    /// </summary>
    public void Pressed()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        selected = this;
        Debug.Log(">>>>>>>>>>>>>" + selected.gameObject.name);
        BiologyLvl3Direction.enable = true;
        pulsballs.instance.StopPulsing();
    }

    /// <summary>
    /// Clears the selection and turns direction input off, so hovering moves nothing until the next
    /// press.
    /// </summary>
    public void Relese()
    {
        selected = null;
        pulsballs.instance.StopPulsing();
        BiologyLvl3Direction.enable = false;
    }

    public void MoveToNextPoint(Vector3 pointPosition)
    {
        startLerpPos = transform.position;
        endLerpPos = pointPosition;
        isLerping = true;
        Debug.Log("HINT>>><<<");
        onMove.Invoke();
    }

    public void SetCurrentFree()
    {
        // Converts the ID to an array index: for currentPoint 6 this frees points[5].
        points[currentPoint - 1].GetComponent<BiologyLvl3_Point>().taken = false;
    }

    void Update()
    {  
        if (isLerping)
        {
            // Adds 0.07 per frame, so distance passes 1 on the fifteenth frame (15 × 0.07 = 1.05)
            // and ends the move even if x never matches exactly.
            distance += 0.07f;
            
            transform.position = Vector3.Lerp(startLerpPos, endLerpPos, distance);
            if (transform.position.x == endLerpPos.x || distance >= 1)
            {
                distance = 0;
                transform.position = endLerpPos;
                isLerping = false;
            }
        }

    }

    public void Restart()
    {
        if (!restart)
        {
            selected = null;
            restart = false;
            isLerping = false;
            BiologyLvl3Direction.enable = false;
            // Fixed local start positions; the taken flags below mark points[1], [3], [5] and [7],
            // which are the IDs 2, 4, 6 and 8 given to the balls as currentPoint.
            balls[0].transform.localPosition = new Vector3(-1.419f, -1.259f,  0f );                
            balls[1].transform.localPosition = new Vector3(1.392f, -1.258f, 0f);
            balls[2].transform.localPosition = new Vector3(-1.414f, 1.13f, 0f);
            balls[3].transform.localPosition = new Vector3(1.396f, 1.132f, 0 );
            points[0].GetComponent<BiologyLvl3_Point>().taken = false;
            points[1].GetComponent<BiologyLvl3_Point>().taken = true;
            points[2].GetComponent<BiologyLvl3_Point>().taken = false;
            points[3].GetComponent<BiologyLvl3_Point>().taken = true;
            points[4].GetComponent<BiologyLvl3_Point>().taken = false;
            points[5].GetComponent<BiologyLvl3_Point>().taken = true;
            points[6].GetComponent<BiologyLvl3_Point>().taken = false;
            points[7].GetComponent<BiologyLvl3_Point>().taken = true;
            pulsballs.instance.StopPulsing();
            Debug.Log("Before");
            // Clears the trigger record of each occupied start point.
            points[1].GetComponent<OnTriggerEnterEvent>().otherObj = null;
            points[3].GetComponent<OnTriggerEnterEvent>().otherObj = null;
            points[5].GetComponent<OnTriggerEnterEvent>().otherObj = null;
            points[7].GetComponent<OnTriggerEnterEvent>().otherObj = null;

            // Each ball's two reachable IDs and its starting ID: ball 0 sits on ID 6 and may move
            // to 1 or 3.
            balls[0].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[0] = 1;
            balls[0].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[1] = 3;
            balls[0].GetComponent<BilogyLvl3_ballMove1>().currentPoint = 6;

            balls[1].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[0] = 3;
            balls[1].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[1] = 5;
            balls[1].GetComponent<BilogyLvl3_ballMove1>().currentPoint = 8;

            balls[2].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[0] = 1;
            balls[2].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[1] = 7;
            balls[2].GetComponent<BilogyLvl3_ballMove1>().currentPoint = 4;

            balls[3].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[0] = 5;
            balls[3].GetComponent<BilogyLvl3_ballMove1>().possibleMoves[1] = 7;
            balls[3].GetComponent<BilogyLvl3_ballMove1>().currentPoint = 2;
        }

    }
}
