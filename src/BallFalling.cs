/*
 * Handles one falling ball in a catch-the-right-ball game, where wantedBall marks a ball that
 * should land in the box. A wanted ball entering "wooden-box" is shown inside the box, counted by
 * the parent BallsSpown and destroyed. An unwanted ball in the box, or a wanted ball reaching
 * "Pod", calls Mistake, which empties and resets the box and restarts the spawner. Unwanted balls
 * reaching "Pod" are pushed away and destroyed after 3.5 seconds. Each ball must be parented to an
 * object with BallsSpown, and a box tagged "box7.4" is looked up in Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class BallFalling : MonoBehaviour
{
    public UnityEvent onRightBall, onGameOver, onBallBounce;

    /// <summary>
    /// Static and shared by all balls; every ball's Start sets it back to 0.08.
    /// </summary>
    public static float speed;

    private bool firstCorrect;

    private GameObject box;
    /// <summary>
    /// Limits the collision sound to this ball's first ground contact.
    /// </summary>
    bool once;
    GameObject zvezdica;
    public bool wantedBall;


    void Start()
    {
        speed = 0.08f;
        box = GameObject.FindGameObjectWithTag("box7.4");
        if (wantedBall && !firstCorrect)
        {
            firstCorrect = true;

        }



    }


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name.Equals("Pod"))
        {
            Debug.Log("GROUND HIT");
            onBallBounce.Invoke();
            if (wantedBall == false)
            {
                if (once == false)
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOPTA);
                    once = true;
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("wooden-box"))
        {
            if (wantedBall == true)
            {
                Debug.Log("upala kosarkaska");
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOPTA_KUTIJA);//ZVUK ZA HVATANJE KOSARKASKE
                onRightBall.Invoke();
                // Called before BallCollected increments collected, so the first caught ball shows
                // ballsInside[0], the second ballsInside[1], and so on.
                box.GetComponent<BoxController>().ShowBallInside(BallsSpown.collected);
                transform.parent.GetComponent<BallsSpown>().BallCollected();
                Destroy(this.gameObject);
            }
            else
            {
                onGameOver.Invoke();
                Mistake();
            }

        }
        else if (other.gameObject.name.Equals("Pod"))
        {
            if (wantedBall == true)
            {
                Mistake();
            }
            else
            {
                // The optional first child is shown while the ball is on the floor and destroyed
                // by OnTriggerExit when it leaves.
                if (transform.childCount > 0)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                }
                // Pushes 50 along x and -50 along z. Turning off mask interaction lets the sprite
                // draw outside any sprite mask while it rolls away.
                GetComponent<Rigidbody>().AddForce(50, 0, -50);
                GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                Destroy(this.gameObject, 3.5f);
            }

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("Pod") && wantedBall == false)
        {
            if (transform.childCount > 0)
            {
                Destroy(transform.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// ResetPosition also sets the box's ended flag, so the box ignores the pointer until
    /// BoxController.StartBalls runs again.
    /// </summary>
    void Mistake()
    {
        Debug.Log("Game over - restart <<< ZVUK Hvatanje pogresne lopte-greska");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOPTA_GRESKA);//ZVuk za lose hvatanje lopte
        box.GetComponent<BoxController>().RemoveBallsInside();
        box.GetComponent<BoxController>().ResetPosition();
        transform.parent.GetComponent<BallsSpown>().Restart();
    }
}
