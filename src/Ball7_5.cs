/*
 * Drags a ball under the pointer while the static move flag is set, and lifts its local y up to
 * one of three floor heights chosen by its local x. Each frame, senka is active only while the
 * ball is within 0.02 above the floor height that applies at its x. Pressed turns dragging back on
 * and, unless a hint is playing, starts the PointCounter7_5 countdown. callParentBall clears move
 * when the ball touches a wall.
 */
using UnityEngine;

public class Ball7_5 : MonoBehaviour
{

    public float localYGround;
    public float localYSteps;
    public float localYSteps2;
    public float localXStep;
    public float localXStep2;
    public GameObject senka;
    /// <summary>
    /// Static, so one value is shared by every instance and is also written from callParentBall.
    /// </summary>
    public static bool move;

    void Start()
    {
        move = true;
    }
    void Update()
    {
        // Checked lowest band first: the ground anywhere, the first step only between localXStep2
        // and localXStep, the second step at or left of localXStep2. For example, with localYSteps
        // at 1 inside that band, y 1.01 activates senka and y 1.03 hides it.
        if (transform.localPosition.y < localYGround + 0.02f)
        {
            senka.SetActive(true);
        }
        else if (transform.localPosition.y < localYSteps + 0.02f && transform.localPosition.x <= localXStep && transform.localPosition.x >= localXStep2)
        {
            senka.SetActive(true);
        }
        else if (transform.localPosition.y < localYSteps2 + 0.02f && transform.localPosition.x <= localXStep2)
        {
            senka.SetActive(true);
        }
        else
        {
            senka.SetActive(false);
        }

        float x = transform.position.x;
        float y = transform.position.y;
        // Applied in world space after the floor checks, so whatever the drag did, the ball ends
        // each frame inside x -6.3..2.7 and y -3..2.5.
        x = Mathf.Clamp(x, -6.3f, 2.7f);
        y = Mathf.Clamp(y, -3f, 2.5f);

        transform.position = new Vector3(x, y, transform.position.z);
    }

    public void Pressed()
    {
        if (HintWithAssets.instance.playHint == false)
        {
            PointCounter7_5.count = true;
        }

        move = true;
    }


    public void OnMove()
    {

        if (move)
        {
            // Using the camera-to-ball z distance makes ScreenToWorldPoint land on the ball's own
            // plane, so its z stays the same.
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePos);
            transform.position = targetPos;

            // Step bands are tested before the ground, so inside a step's x range the ball is held
            // at that step's height and not dropped to localYGround.
            if (transform.localPosition.y <= localYSteps && transform.localPosition.x <= localXStep && transform.localPosition.x >= localXStep2)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, localYSteps, transform.localPosition.z);
            }
            else if (transform.localPosition.y <= localYSteps2 && transform.localPosition.x <= localXStep2)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, localYSteps2, transform.localPosition.z);
            }
            else if (transform.localPosition.y <= localYGround)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, localYGround, transform.localPosition.z);
            }

        }

    }
}
