/*
 * Lets the player slide the catching box sideways under the pointer and starts the spawner.
 * StartBalls always plays a sound, but only re-enables dragging and starts spawning while
 * BallsSpown.startBalls is false. ResetPosition, called by BallFalling on a mistake, returns the
 * box to its starting spot and blocks dragging. ballsInside holds the objects that picture caught
 * balls.
 */
using UnityEngine;
using UnityEngine.Events;

public class BoxController : MonoBehaviour
{
    public GameObject zvezdica;
    public float speed;
    public GameObject ballSpowner;
    public float minX;
    public float maxX;
    public GameObject[] ballsInside;
    private Vector3 targetPos;

    private Vector3 startPos;

    private bool ended;


    void Start()
    {
        ended = false;
        targetPos = transform.position;
        startPos = transform.position;
    }


    void Update()
    {

    }

    public void StartBalls()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WOODEN_BOX);
        if (BallsSpown.startBalls == false)
        {
            ended = false;
            BallsSpown.startBalls = true;
            ballSpowner.GetComponent<BallsSpown>().StartBallsSpowning();
        }
    }

    public void OnMove()
    {
        if (ended == false)
        {
            float z = transform.position.z - Camera.main.transform.position.z;
            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, z);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
            // Only x follows the pointer; y and z keep the box's current values.
            Vector3 vect = new Vector3(targetPos.x, transform.position.y, transform.position.z);

            // The limits are compared with x in the parent's local space; when one is crossed, the
            // world x is set to minX or maxX.
            Vector3 localPos = transform.parent.InverseTransformPoint(vect);
            if (localPos.x <= minX)
            {
                vect = new Vector3(minX, vect.y, vect.z);
            }
            else if (localPos.x >= maxX)
            {
                vect = new Vector3(maxX, vect.y, vect.z);
            }

            transform.position = vect;
        }
    }

    public void ResetPosition()
    {
        Debug.Log("resetovana pozicija");
        ended = true;
        transform.position = startPos;

    }

    public void ShowBallInside(int num)
    {
        // num must be a valid index into ballsInside.
        ballsInside[num].SetActive(true);
    }

    public void RemoveBallsInside()
    {
        foreach (GameObject g in ballsInside)
        {
            g.SetActive(false);
        }
    }
}
