/*
 * Moves a sphere along a fixed sequence of points. Each point carries this component, and all
 * points share a static counter naming the point the sphere must reach next. Calling Activator on
 * a point starts the sphere moving toward it. Reaching the expected point advances the counter,
 * while heading to any other point resets the sphere after half a second. When the counter reaches
 * 14, the level finishes after a short delay. MistakeActive points the sphere's MoveBall direction
 * targets at this point's pointsMistake list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class MoveSphere1 : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent onMistake;
    public UnityEngine.Events.UnityEvent onMove;

    public GameObject startPoint;
    public GameObject sphere;
    public GameObject[] points;
    public GameObject[] pointsMistake;
    private bool activator;
    /// <summary>
    /// Static, so every point shares one count of how many path points have been reached. Awake and
    /// Start both reset it.
    /// </summary>
    private static int counter;
    public float speed = 1f;
    private Vector3 startPosition;

    public bool mainCounter;

    /// <summary>
    /// Also static. Once set, arriving at a point no longer enables the next point's collider.
    /// </summary>
    private static bool hintMode;

    void Awake()
    {
        counter = 0;
        hintMode = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        startPosition = sphere.transform.localPosition;

        counter = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (activator && counter <= 14)
        {

            // The sphere moves toward this point at speed units per second. It counts as arrived
            // only when MoveTowards lands exactly on the target position.
            sphere.transform.position = Vector3.MoveTowards(sphere.transform.position, transform.position, speed * Time.deltaTime);
            if (gameObject == points[counter])
            {
                if (sphere.transform.position == transform.position)
                {

                    // points is indexed with the new counter, so while hint mode is off it needs
                    // entries up to index 14.
                    counter++;

                    if (!hintMode)
                    {
                        points[counter].GetComponent<SphereCollider>().enabled = true;
                        MistakeActive();
                    }

                    activator = false;

                }
            }
            else
            {
                // Moving toward a point that is not next in order counts as a mistake. This
                // coroutine is started on every frame this branch runs, until the mistake handling
                // clears activator.
                StartCoroutine(WaitTime());
            }
        }

        // Reaching 14 finishes the level. The counter is cleared here and again at the start of
        // Delay, so this branch fires once.
        if (counter == 14)
        {
            StartCoroutine(Delay());
            counter = 0;
        }
    }

    public void Activator()
    {
        activator = true;
        onMove.Invoke();
        Debug.Log("OVDE IDE ZVUK KAD SE POMERI KUGLICA");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MOVING_BALL_COMPAS);
    }

    /// <summary>
    /// Returns the puzzle to its start for hint playback. Sphere dragging is turned off, only this
    /// point keeps click listeners 0 to 2, and the sphere position and counter are reset.
    /// </summary>
    public void ResetartAndStartHintMode()
    {
        hintMode = true;
        sphere.GetComponent<ObjectClickEvents>().DisableDrag();
        DeactivateOtherClickEvents();
        sphere.transform.localPosition = startPosition;
        activator = false;
        counter = 0;
    }

    public void DeactivateOtherClickEvents()
    {
        //Ukljucuje drag kugle samo na 1. tacki
        ObjectClickEvents[] scripts = transform.parent.GetComponentsInChildren<ObjectClickEvents>();
        foreach (ObjectClickEvents script in scripts)
        {
            if (script.gameObject != gameObject)
            {
                script.DisableAll();
            }
            else
            {
                script.ActivateListenerOnClick(0);

                script.ActivateListenerOnClick(1);

                script.ActivateListenerOnClick(2);
            }
        }
    }

    /// <summary>
    /// After 0.5 s, the sphere returns to its start, hint progress goes back to step 0, and the
    /// start point's mistake targets are restored. The error sound and onMistake fire only if this
    /// point was still moving the sphere.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        sphere.transform.localPosition = startPosition;
        HintWithAssets.instance.SetStepsNotDone(2);
        HintWithAssets.instance.SetStepDone(0);
        startPoint.GetComponent<MoveSphere1>().MistakeActive();

        if (activator)
        {
            Debug.Log("OVDE IDE ZVUK ZA GRESKU");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
            onMistake.Invoke();
        }

        activator = false;
        counter = 0;
    }

    /// <summary>
    /// The Level component is found four parents up and the Animator two parents up, so the
    /// hierarchy must keep those depths.
    /// </summary>
    IEnumerator Delay()
    {
        counter = 0;
        yield return new WaitForSeconds(1.3f);
        gameObject.transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
        gameObject.transform.parent.parent.GetComponent<Animator>().SetBool("Front", false);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);

    }

    /// <summary>
    /// Every SphereCollider under the parent except the sphere's own is disabled before the mistake
    /// points are enabled, so only those points can be targeted next. pointsMistake needs at least
    /// eight entries; null entries are skipped when enabling colliders but are still assigned as
    /// direction targets.
    /// </summary>
    public void MistakeActive()
    {
        //Disabling all active points and activating points for mistake
        SphereCollider[] scripts = transform.parent.GetComponentsInChildren<SphereCollider>();
        foreach (SphereCollider script in scripts)
        {
            if (script.gameObject != sphere)
            {
                script.enabled = false;
            }
        }

        foreach (GameObject poi in pointsMistake)
        {
            if (poi != null)
            {
                poi.GetComponent<Collider>().enabled = true;
            }
        }

        //Preferes points for each direction are set as new previous points for each direction
        sphere.GetComponent<MoveBall>().gore = pointsMistake[0];
        sphere.GetComponent<MoveBall>().goreDesno = pointsMistake[1];
        sphere.GetComponent<MoveBall>().desno = pointsMistake[2];
        sphere.GetComponent<MoveBall>().desnoDole = pointsMistake[3];
        sphere.GetComponent<MoveBall>().dole = pointsMistake[4];
        sphere.GetComponent<MoveBall>().doleLevo = pointsMistake[5];
        sphere.GetComponent<MoveBall>().levo = pointsMistake[6];
        sphere.GetComponent<MoveBall>().levoGore = pointsMistake[7];

    }
}
