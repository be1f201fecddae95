/*
 * A primary colour flask that tells a tap from a drag. Drag follows the pointer only after it
 * leaves a 0.3-unit box around the start point. Relese passes a press that never dragged to the
 * parent ColorsMixer as a selection, then snaps the flask back.
 */
using UnityEngine;

public class ColorFlask : MonoBehaviour
{
    public string colorID;
    private Vector3 startPos;
    private bool draging;
    private float pomeraj;

    void Start()
    {
        startPos = transform.position;
        pomeraj = 0.3f;
    }

    public void Relese()
    {
        if (!draging)
        {
            SelectColor();
        }
        ResetPosition();
    }

    public void SelectColor()
    {
        transform.parent.GetComponent<ColorsMixer>().SelectColor(gameObject, colorID);
    }


    public void Drag()
    {
        Vector3 tach = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 trenutnaPozicija = Camera.main.ScreenToWorldPoint(tach);
        if(draging || CheckMoves(trenutnaPozicija))
        {
            draging = true;
            transform.position = trenutnaPozicija;
        }
        
    }

    public void ResetPosition()
    {
        transform.position = startPos;
        draging = false;
    }

    /// <summary>
    /// Either axis alone can trip it: offsets of 0.2 in x and 0.4 in y return true.
    /// </summary>
    private bool CheckMoves(Vector3 movePosition)
    {
        float razliciteX = Mathf.Abs(startPos.x - movePosition.x);
        float razliciteY = Mathf.Abs(startPos.y - movePosition.y);
        if (razliciteX >pomeraj || razliciteY >pomeraj)
        {
            return true;
        }
        return false;
    }
}
