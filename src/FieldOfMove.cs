/*
 * Holds a rectangle in the parent's local space and reports whether a local position lies strictly
 * inside it. It can also exclude active exception fields, or nudge a position back toward the
 * rectangle. With sceneSize set, Awake sizes the rectangle to almost the whole camera view.
 */
using UnityEngine;


/// <summary>
/// Klasa koja sluzi kao ogranicenje kretanja objekata unutar scene (odredjenje dimenzije)
/// </summary>
public class FieldOfMove : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

    public bool sceneSize = false;

    public GameObject[] fieldOfException;

    private void Awake()//odredjenje polja u zavisnosti od veilicne scene 
    {
        if (sceneSize)
        {
            // Viewport values 0.01 and 0.99 leave a 1% margin on the left, right and bottom, but
            // the top uses 1 with no margin; the z value is the distance from the camera to this
            // object's plane.
            Vector3 min = Camera.main.ViewportToWorldPoint(new Vector3(0.01f, 0.01f, this.transform.position.z - Camera.main.transform.position.z));
            Vector3 max = Camera.main.ViewportToWorldPoint(new Vector3(0.99f, 1, this.transform.position.z - Camera.main.transform.position.z));
            // Converting into the parent's space makes the bounds comparable with the
            // transform.localPosition that IsInTheField reads.
            Vector3 localMin = transform.parent.InverseTransformPoint(min);
            Vector3 localMax = transform.parent.InverseTransformPoint(max);
            minX = localMin.x;
            maxX = localMax.x;
            minY = localMin.y;
            maxY = localMax.y;
        }
    }
    public bool IsInTheField()
    {
        Vector3 position = transform.localPosition;
        // Comparisons are strict, so a point lying exactly on an edge counts as outside.
        if (position.x > minX && position.y > minY && position.x < maxX && position.y < maxY)
        {
            return true;
        }
        return false;
    }

    public bool IsInTheField(Vector3 localPosition)
    {
        if (localPosition.x > minX && localPosition.y > minY && localPosition.x < maxX && localPosition.y < maxY)
        {
            return true;
        }
        return false;
    }

    public bool IsInTheFieldWithException(Vector3 localPosition)
    {
        // Any active exception field that contains the point overrides this field and gives false.
        // Each exception object needs its own FieldOfMove and is tested with the same local
        // coordinates.
        for (int i = 0; i < fieldOfException.Length; i++)
        {
            if (fieldOfException[i].activeInHierarchy)
            {
                if (fieldOfException[i].GetComponent<FieldOfMove>().IsInTheField(localPosition))
                {
                    return false;
                }
            }
        }

        if (localPosition.x > minX && localPosition.y > minY && localPosition.x < maxX && localPosition.y < maxY)
        {
            return true;
        }

        return false;
    }



    /// <summary>
    /// Moves each out-of-range coordinate 0.1 toward the field per call instead of clamping it. For
    /// example, x 2.5 with maxX 2 becomes 2.4, so repeated calls walk the position back in.
    /// </summary>
    public Vector3 BorderVector(Vector3 localPosition)
    {
        Vector3 newVector = localPosition;
        if (localPosition.x < minX)
        {
            newVector.x += 0.1f;
        }
        if (localPosition.x > maxX)
        {
            newVector.x -= 0.1f;
        }
        if (localPosition.y < minY)
        {
            newVector.y += 0.1f;
        }
        if (localPosition.y > maxY)
        {
            newVector.y -= 0.1f;
        }
        return newVector;
    }
}
