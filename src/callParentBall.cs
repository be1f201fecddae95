/*
 * Reacts to trigger contacts on a child collider of a thrown ball and plays sounds by the name or
 * tag of what it touched. Board and net objects invoke onHit; floor and step objects play a bounce
 * sound that is stopped 0.2 seconds later. A "wall" tag stops dragging through Ball7_5.move and
 * fires the parent's release event. Entering "Kos" the first time scores: it hides the parent,
 * disables both colliders, plays the mrezica animation, adds to PointCounter7_5.currentPoints and
 * destroys the parent after 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class callParentBall : MonoBehaviour
{
    public UnityEvent onBallBounce;
    public UnityEvent onHit, onPoint;

    public GameObject mrezica;
    public GameObject pointer;

    /// <summary>
    /// Keeps one ball from scoring more than once.
    /// </summary>
    bool pogodak;
    void Start()
    {
        // Looked up by tag in both Awake and Start, replacing any Inspector value.
        mrezica = GameObject.FindGameObjectWithTag("mrezica");
    }
    void Awake()
    {
        mrezica = GameObject.FindGameObjectWithTag("mrezica");
    }


    void StopBounceSound()
    {
        SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);
    }
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("trigger enter " + gameObject.name + " " + other.gameObject.name);
        if (other.gameObject.name.Equals("Tabla (2)") || other.gameObject.name.Equals("Tabla (3)") || other.gameObject.name.Equals("Mreza (8)"))
        {
            Debug.Log("<color=orange>Ovde staviti zvuk za Pogodjen Kos !!!!!! </color>");
            if (other.gameObject.name.Equals("Mreza (8)"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.OBRUC);
            }
            if (other.gameObject.name.Equals("Tabla (2)") || other.gameObject.name.Equals("Tabla (3)"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.TABLA_KOSARKA);
            }
            onHit.Invoke();
        }

        if (other.gameObject.name.Equals("pod"))
        {
            onBallBounce.Invoke();
            Debug.Log("BALL HIT THE POD");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);
            Invoke("StopBounceSound", 0.2f);
        }
        if (other.gameObject.name.Equals("Stepenik") || other.gameObject.name.Equals("Stepenik (1)"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);
            Invoke("StopBounceSound", 0.2f);
        }
        // The return skips the scoring check, so a wall contact never counts as a basket in the
        // same call.
        if (other.gameObject.tag.Equals("wall"))
        {
            onBallBounce.Invoke();
            Debug.Log("BALL HIT THE WALL");
            Ball7_5.move = false;
            transform.parent.GetComponent<ObjectClickEvents>().onRelesedEvent.Invoke();
            return;
        }
        else
        if (other.gameObject.name.Equals("Kos") && pogodak == false)
        {
            transform.parent.GetComponent<SpriteRenderer>().enabled = false;
            Debug.Log(gameObject.name);
            // Disabling both colliders stops further triggers during the 0.5 seconds before the
            // parent is destroyed.
            gameObject.GetComponent<SphereCollider>().enabled = false;
            transform.parent.GetComponent<SphereCollider>().enabled = false;
            mrezica.GetComponent<Animator>().Play("pogodak");
            Debug.Log("pogodak <<<<< ovde staviti zvuk mrezice");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MREZICA);
            onPoint.Invoke();
            pogodak = true;
            PointCounter7_5.currentPoints++;
            // The counter returns to 0 on every timeout, so a later first basket marks hint step 0
            // and hides pointer again.
            if (PointCounter7_5.currentPoints == 1)
            {
                HintWithAssets.instance.SetStepDone(0);
                pointer.SetActive(false);
            }
            Debug.Log(transform.parent.gameObject.name + "Destroyed");
            Destroy(transform.parent.gameObject, 0.5f);

        }

    }
}
