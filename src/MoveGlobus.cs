/*
 * Lets the player drag this object horizontally to the pointer's X, clamped to minX and maxX,
 * while keeping its Y and Z. When it enters a trigger whose object has the same name, dragging
 * locks, the parent Level is finished once, the finished event fires and the achievement sound
 * plays once.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoveGlobus : MonoBehaviour
{
    public UnityEvent finished;

    public float minX;
    public float maxX;

    private Vector3 targetPos;
    private Vector3 position = new Vector3(-3.634929f, 0.2f, 0);
    string locked;
    private bool oneTime;
    private bool once;

    void Start()
    {
        targetPos = transform.localPosition;
        oneTime = false;
    }

    void Update()
    {
    }

    public void Drag()
    {
        if(locked != "locked")
        {

        float zDistance = transform.position.z - Camera.main.transform.position.z;
        targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance);
        // The z passed in is the camera-to-object distance, so the converted point lies in the
        // object's plane.
        targetPos = Camera.main.ScreenToWorldPoint(targetPos);

        Vector3 finalPositon = new Vector3(targetPos.x, transform.position.y, transform.position.z);

        if (finalPositon.x <= minX)
        {
            finalPositon = new Vector3(minX, finalPositon.y, finalPositon.z);
        } else if (finalPositon.x >= maxX)
        {
            finalPositon = new Vector3(maxX, finalPositon.y, finalPositon.z);
        } 
        
            transform.position = finalPositon;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals(gameObject.name))
        {
            locked = "locked";

            if (!oneTime)
            {
                transform.parent.GetComponent<Level>().FinishLevel();
                oneTime = true;
            }
            // Unlike the guarded calls around it, finished fires on every matching trigger entry.
            finished.Invoke();

            if (!once)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
                once = true;
            }
        }
    }
}
