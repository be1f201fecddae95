/*
 * Manages a ball minigame on a terrain. Each time the object is enabled, it spawns a ball from the
 * prefab as a child after one second, unless Close runs during that second. The three restart
 * methods play the marble sound and replace the ball with a fresh instance. Gol plays the
 * achievement sound and fires onGoal; 1.3 seconds later it turns off the parent's Front flag and
 * finishes the level, and a second after that the object deactivates. Close removes the ball at
 * once and follows the same deactivation path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class TerenController : MonoBehaviour //mini igra sa kuglicom U LVL 11(nagib telefona)
{
    public UnityEvent onGoal;//aktivira logiku za otvaranje vrata
    public UnityEvent onLose;

    public GameObject ballPrefab;
    private GameObject ballInstance;


    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Set by Close to cancel a pending spawn, and cleared by the restarts and by DeactiveAfter.
    /// </summary>
    private bool close = false;
    private void OnEnable()
    {
        StartCoroutine(InstantiateBall());
        Debug.Log("enabled");
    }

    IEnumerator InstantiateBall()
    {
        yield return new WaitForSeconds(1);

        // close is read after the one-second wait, so a Close during that wait stops the spawn.
        if (!close)
        {
            ballInstance = Instantiate(ballPrefab, transform);
            ballInstance.name = "LopticaClone";
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void CheckInteractable()
    {
        // Makes the hint button interactive again only while the level's door is still closed.
        if (!Level.doorOpened)
        {
            HintWithAssets.instance.SetHintBtnInteractive(true);
        }
    }
    public void RestartMiniGame()
    {
        Debug.Log("Ovde ide zvuk kad loptica upadne u rupu");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MARBLE_IN_THE_HOLE);
        close = false;
        // The old ball is destroyed before the new one is created, so ballInstance always refers
        // to the latest ball.
        Destroy(ballInstance);
        ballInstance = Instantiate(ballPrefab, transform);
        ballInstance.name = "LopticaClone";
    }
    public void RestartMiniGame2()
    {
        Debug.Log("Ovde ide zvuk kad loptica ode van terena");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MARBLE_IN_THE_HOLE);
        close = false;
        Destroy(ballInstance);
        ballInstance = Instantiate(ballPrefab, transform);
        ballInstance.name = "LopticaClone";
    }
    public void JustRestart()
    {
        Debug.Log("Ovde ide zvuk kad loptica ode van terena");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MARBLE_IN_THE_HOLE);
        close = false;
        Destroy(ballInstance);
        ballInstance = Instantiate(ballPrefab, transform);
        ballInstance.name = "LopticaClone";
    }
    public void Gol()
    {
        Debug.Log("GOOOL");

        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        onGoal.Invoke();

        StartCoroutine(GolDelay());

    }


    IEnumerator GolDelay()
    {
        yield return new WaitForSeconds(1.3f);
        transform.parent.GetComponent<Animator>().SetBool("Front", false);
        // The Level component sits on the great-grandparent, while the Front flag belongs to the
        // parent's Animator.
        transform.parent.parent.parent.GetComponent<Level>().FinishLevel();
        StartCoroutine(DeactiveAfter());
    }

    public void Close()
    {
        close = true;
        Destroy(ballInstance);

        transform.parent.GetComponent<Animator>().SetBool("Front", false);

        StartCoroutine(DeactiveAfter());
    }

    /// <summary>
    /// Clearing close before deactivating lets the next OnEnable spawn a ball normally.
    /// </summary>
    IEnumerator DeactiveAfter()
    {
        yield return new WaitForSeconds(1);
        close = false;
        transform.gameObject.SetActive(false);
    }
}
