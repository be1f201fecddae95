/*
 * Spawns balls as children at random local x every ballEverySec seconds, taking prefabs from
 * ballsPrefabs in order, and counts caught balls. The statics startBalls, collected, minX and maxX
 * are shared with BoxController and BallFalling. BallCollected updates the remaining-count
 * display; when numOfWantedBall is reached it finishes the parent Level, stops spawning and
 * deactivates this spawner. Restart zeroes the count and removes the spawned balls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BallsSpown : MonoBehaviour
{

    public GameObject zvezdica;
    public GameObject[] ballsPrefabs;
    public GameObject displayNumber;
    public int numOfWantedBall;
    public float ballEverySec;



    public static bool startBalls;
    public static int collected;

    public static float minX;
    public static float maxX;

    private int ballIndex;

    private Coroutine coroutine;

    void Start()
    {
        displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(numOfWantedBall);
        startBalls = false;
        collected = 0;
        minX = -3f;
        maxX = 2.5f;
    }

    public void StartBallsSpowning()
    {
        // Stopping an earlier coroutine keeps a single spawn loop running even if this is called
        // twice.
        if (coroutine != null)
            StopCoroutine(coroutine);
        Debug.Log(1);
        startBalls = true;
        coroutine = StartCoroutine(Spown());

        Debug.Log(2);
    }

    IEnumerator Spown()
    {



        // ballIndex wraps to 0 at ballsPrefabs.Length, so with numOfWantedBall of 2 or more this
        // bound always holds and only startBalls ends the loop. For example, 3 prefabs and 2
        // wanted balls give a bound of 5 while ballIndex only takes 0 to 2. With 1 wanted ball, 3
        // prefabs stop after two spawns.
        while (startBalls && ballIndex < ballsPrefabs.Length * numOfWantedBall - 1)
        {
            GameObject ball = Instantiate(ballsPrefabs[ballIndex], transform);
            // y and z are 0, so every ball starts at the spawner's own height.
            ball.transform.localPosition = new Vector3(Random.Range(minX, maxX), 0, 0);
            ballIndex++;
            if (ballIndex == ballsPrefabs.Length)
            {
                ballIndex = 0;
            }

            yield return new WaitForSeconds(ballEverySec);
        }
    }

    public void DestroyAllBalls()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and every child is visited.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        ballIndex = 0;
    }

    public void BallCollected()
    {
        collected++;
        displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(numOfWantedBall - collected);
        if (collected == numOfWantedBall)
        {
            transform.parent.GetComponent<Level>().FinishLevel();
            collected = 0;
            startBalls = false;
            StopCoroutine(coroutine);
            Invoke("delay", 0.2f);
            GameObject.FindGameObjectWithTag("box7.4").GetComponent<Collider>().enabled = false;
            gameObject.SetActive(false);
        }

    }

    void delay()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }

    public void Restart()
    {
        // Clearing startBalls ends the running spawn loop at its next check after the wait.
        collected = 0;
        displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(numOfWantedBall);
        DestroyAllBalls();
        startBalls = false;
    }

    public void SetZvezdica(GameObject z)
    {
        zvezdica = z;
        Debug.Log("ZVEZDICA");
    }
}
