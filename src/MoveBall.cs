/*
 * Turns a drag on the ball into one of eight directional moves. One of the eight *Move methods
 * picks the single direction that has a target and clears the other seven. Pressed records the
 * pointer's world position, and Draging, called as the pointer moves, classifies the drag once it
 * passes a threshold, calls Activator on the chosen target's MoveSphere1 and invokes onMove. A
 * drag is used up after one classification even when the chosen direction has no target.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoveBall : MonoBehaviour
{
    public UnityEvent onMove;
    Vector3 startPosition;
    Vector3 startMousePosition;
    bool moveEnabled;

    public GameObject gore;
    public GameObject goreDesno;
    public GameObject desno;
    public GameObject desnoDole;
    public GameObject dole;
    public GameObject doleLevo;
    public GameObject levo;
    public GameObject levoGore;

    /// <summary>
    /// Switches onMove's first persistent listener to run at runtime; index 0 must exist among
    /// onMove's persistent listeners.
    /// </summary>
    public void EnabledListener()
    {
        onMove.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
    }

    /// <summary>
    /// Each of the eight setters enables clicks through ObjectClickEvents and keeps only obj as a
    /// target, so at most one direction can fire on the next drag.
    /// </summary>
    public void goreMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = obj;
        goreDesno = null;
        desno = null;
        desnoDole = null;
        dole = null;
        doleLevo = null;
        levo = null;
        levoGore = null;
    }
    public void goreDesnoMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = obj;
        desno = null;
        desnoDole = null;
        dole = null;
        doleLevo = null;
        levo = null;
        levoGore = null;
    }

    public void desnoMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = null;
        desno = obj;
        desnoDole = null;
        dole = null;
        doleLevo = null;
        levo = null;
        levoGore = null;
    }

    public void desnoDoleMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = null;
        desno = null;
        desnoDole = obj;
        dole = null;
        doleLevo = null;
        levo = null;
        levoGore = null;
    }

    public void doleMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = null;
        desno = null;
        desnoDole = null;
        dole = obj;
        doleLevo = null;
        levo = null;
        levoGore = null;
    }

    public void doleLevoMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = null;
        desno = null;
        desnoDole = null;
        dole = null;
        doleLevo = obj;
        levo = null;
        levoGore = null;
    }

    public void levoMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = null;
        desno = null;
        desnoDole = null;
        dole = null;
        doleLevo = null;
        levo = obj;
        levoGore = null;
    }
    public void levoGoreMove(GameObject obj)
    {
        GetComponent<ObjectClickEvents>().EnableAll();
        gore = null;
        goreDesno = null;
        desno = null;
        desnoDole = null;
        dole = null;
        doleLevo = null;
        levo = null;
        levoGore = obj;
    }

    public void Pressed()
    {
        moveEnabled = true;
        startPosition = transform.position;
        // The z value is the ball's depth from the camera, so ScreenToWorldPoint returns a point
        // on the ball's depth plane and drag distances are in world units.
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z); 
        startMousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

    }
    public void Relese()
    {
        moveEnabled = true;
    }
    public void Draging()
    {
        if (moveEnabled)
        {
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z); 

            Vector3 targetPosition = Camera.main.ScreenToWorldPoint(mousePosition);

            // Axis distances and the swipe direction are both taken from where the press started.
            float horizontalAxis =  Mathf.Abs(targetPosition.x - startMousePosition.x); 
            float verticleAxis = Mathf.Abs(targetPosition.y - startMousePosition.y);
            float sumaDijagonala = Mathf.Abs(verticleAxis - horizontalAxis);

            // Nothing happens until either axis passes 0.25 world units, so small pointer jitter
            // does not trigger a move.
            if(horizontalAxis > 0.25f || verticleAxis > 0.25f)
            {
                // Diagonal when both axes exceed 0.18 and differ by less than 0.4. Example: a drag
                // of (+0.3, +0.2) gives 0.3, 0.2 and a difference of 0.1, so it is diagonal with
                // both deltas positive and uses goreDesno; (+0.5, +0.1) fails the 0.18 test and
                // goes to the larger-axis branch, picking desno.
                if(sumaDijagonala < 0.4f && horizontalAxis > 0.18f && verticleAxis > 0.18f)
                {
                   // The signs of the two deltas pick the quadrant; neither delta can be zero here
                   // because both axes exceed 0.18.
                   if(targetPosition.x - startMousePosition.x > 0 && targetPosition.y - startMousePosition.y > 0)
                    {
                        if(goreDesno != null)
                        {
                            goreDesno.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                        
                    }
                    else if(targetPosition.x - startMousePosition.x < 0 && targetPosition.y - startMousePosition.y < 0)
                    {
                        if(doleLevo != null)
                        {
                            doleLevo.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                        
                    }
                    else if(targetPosition.x - startMousePosition.x > 0 && targetPosition.y - startMousePosition.y < 0)
                    {
                        if(desnoDole != null)
                        {
                            desnoDole.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                        
                    }
                    else if(targetPosition.x - startMousePosition.x < 0 && targetPosition.y - startMousePosition.y > 0)
                    {
                        if(levoGore != null)
                        {
                            levoGore.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                    }


                }

                else if(horizontalAxis > verticleAxis)
                {
                    // Outside the diagonal band the larger axis wins, and a tie falls to the
                    // vertical branch; here the sign of the x delta picks desno or levo.
                    if(targetPosition.x - startMousePosition.x > 0)
                    {
                        if(desno != null)
                        {
                            desno.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                    }
                    else
                    {
                        if(levo != null)
                        {
                            levo.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                    }
                    
                }
                else
                {
                    // An upward drag uses gore; a downward drag, or no vertical change, uses dole.
                    if(targetPosition.y - startMousePosition.y > 0)
                    {
                        if(gore != null)
                        {
                            gore.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                        
                    }
                    else
                    {
                        if(dole != null)
                        {
                            dole.GetComponent<MoveSphere1>().Activator();
                            onMove.Invoke();
                        }
                        
                    }

                }
                // Clearing the flag ends this drag, so a long drag fires at most once until
                // moveEnabled is set again.
                moveEnabled = false;
            }   
            

        }

    }
}
