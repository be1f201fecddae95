/*
 * Steps a ball around a closed ring of points, one slot at a time, and slides it there over
 * physics steps. MoveToNextPoint moves the ball only when the next point's BiologyLvl3_Point is
 * not taken. It moves the taken flag from the old point to the new one, and FixedUpdate then
 * interpolates until the ball reaches the target x.
 */
using UnityEngine;

public class BilogyLvl3_ballMove : MonoBehaviour {

    public GameObject[] points;
    int currentPoint;
    int nextPoint;
    int previousPoint;
    bool isLerping;
	
    Vector3 startLerpPos;
    Vector3 endLerpPos;
    float distance;

	void Start () {

	}
	
	public void MoveToNextPoint()
    {
        // Wraps past the last point: with 8 points, currentPoint 7 gives nextPoint 0.
        nextPoint =  currentPoint == points.Length-1 ? 0 : currentPoint + 1;
        if (!points[nextPoint].GetComponent<BiologyLvl3_Point>().taken)
        {
            points[currentPoint].GetComponent<BiologyLvl3_Point>().taken = false;

            currentPoint++;
            if (currentPoint == points.Length)
            {
                currentPoint = 0;
            }
            nextPoint = currentPoint;
            points[currentPoint].GetComponent<BiologyLvl3_Point>().taken = true;
            startLerpPos = transform.position;
            endLerpPos = points[currentPoint].transform.position;
            isLerping = true;
            
        }
    }

    private void FixedUpdate()
    {
        if (isLerping)
        {
            // Adds 0.1 per physics step, and Vector3.Lerp clamps its factor at 1, so the ball
            // lands by the tenth step.
            distance += 0.1f;
            GetComponent<Collider>().enabled = true;
            transform.position = Vector3.Lerp(startLerpPos, endLerpPos, distance);
            // This also ends the move after the first step when start and end share an x, snapping
            // straight to the end.
            if (transform.position.x == endLerpPos.x)
            {
                distance = 0;
                GetComponent<Collider>().enabled = true;
                transform.position = endLerpPos;
                isLerping = false;
            }
        }
    }
}
