/*
 * A singleton holding the matching puzzle's shared state: the first selected tile, the count of
 * connected pairs and events for first correct, all correct and mistake. Instance is assigned in
 * Start, so MatchPair.Select relies on this Start having run.
 */
using UnityEngine;
using UnityEngine.Events;

public class SelectionController : MonoBehaviour
{
    public UnityEvent onAllCorrect;
    public UnityEvent onMistake;
    public UnityEvent onFirstCorrect;
    public int numOfPairs;
    [HideInInspector]
    public GameObject firstSelected;
    [HideInInspector]
    public int connectedPairs;
    [HideInInspector]
    public GameObject[] pieces;

    public static SelectionController Instance = null;

    void Start()
    {
        Instance = this;
    }

    public void DeactivateFirstSelected()
    {
        if (firstSelected != null)
        {
            firstSelected.GetComponent<MatchPair>().ToOldSprite();
            HintWithAssets.instance.SetStepNotDone(firstSelected.GetComponent<MatchPair>().IDstep);
            firstSelected = null;
        }
    }

    public void Mistake()
    {
        connectedPairs = 0;
        firstSelected = null;
        // Tiles are found by the "pair" tag at call time, and only active objects are returned;
        // each gets its original look and a clickable collider back.
        pieces = GameObject.FindGameObjectsWithTag("pair");
        Debug.Log(pieces.Length);
        foreach (GameObject p in pieces)
        {
            p.GetComponent<MatchPair>().ToOldSprite();
            p.GetComponent<BoxCollider>().enabled = true;
        }
        onMistake.Invoke();
    }

    public void UpdateController()
    {
        connectedPairs++;
        // Mistake zeroes connectedPairs, so onFirstCorrect fires again on the first match after
        // every reset.
        if (connectedPairs == 1)
        {
            onFirstCorrect.Invoke();
        }
        firstSelected = null;
        // For example, with numOfPairs 4 the fourth match invokes onAllCorrect and the achievement
        // sound follows 0.4 seconds later.
        if (connectedPairs == numOfPairs)
        {
            onAllCorrect.Invoke();
            Invoke("PlayAchievementSound", 0.4f);
        }
    }

    void PlayAchievementSound()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }

}
