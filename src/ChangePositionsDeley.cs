/*
 * Moves this effect object through a series of spots with a pause at each one, plays the hint
 * sound, and signals when it is done. The spots come from one of three sources: local offsets,
 * transforms found by tag, or the assigned transforms. StartChangeing picks the source, sets
 * enableCheckSteps on the parent HintWithAssets to enableSteps, and starts one coroutine. That
 * coroutine sets enableCheckSteps back to true and invokes OnFinished at the end.
 * ShowOnOnePosition and its delayed variant instead flash the object at a single transform for
 * deley seconds. While that flash runs, the disable flag stops OnEnable from starting the full
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ChangePositionsDeley : MonoBehaviour {

    /// <summary>
    /// Used as the spot list when useOffsetPositionsAsLocal is false; in tag mode StartChangeing
    /// replaces the array with transforms found by tag.
    /// </summary>
    public Transform[] positions;
    public Vector3[] offsetPositions;
    public string[] tags;
    public bool useOffsetPositionsAsLocal;
    public bool useTags;
    public bool enableSteps;

    /// <summary>
    /// Seconds spent at the first spot before the sequence starts stepping; deley is the wait at
    /// each later spot and also how long a single-spot flash lasts.
    /// </summary>
    public float startAfter;
    public float deley;

    public UnityEvent OnFinished;
    public UnityEvent OnFinishedOnePosition;

    /// <summary>
    /// Set by the single-spot methods and cleared only when ShowOnce ends, so the object can be
    /// activated for a flash without OnEnable running the whole sequence.
    /// </summary>
    bool disable;
   
    Transform toPosition;

    /// <summary>
    /// Last transform passed to ShowOnOnePosition; used to skip the sound when the same spot is
    /// shown again.
    /// </summary>
    Transform current;
    
    private void OnEnable()
    {
        // Starts the sequence each time the object becomes active, as long as no single-spot flash
        // is pending and at least one of the three source arrays has entries.
        if(!disable)
        {
            if (offsetPositions.Length > 0 || positions.Length > 0 || tags.Length > 0)
            { 
                StartChangeing();
            }
        }
    }

    private bool played = false;

    public void SetActiveAfter(float sec)
    {
        // Invoke finds the method by its name string, so renaming Activation without changing this
        // string stops the activation silently.
        Invoke("Activation", sec);
    }
    void Activation()
    {
        gameObject.SetActive(true);
        Debug.Log(">>>>>>>>>>>>>>>aktivirno sa deleyom");
    }

    public void ShowOnOnePositionAfer(Transform t)
    {
        // The target is stored in a field because Invoke cannot pass arguments to ShowOnceDeley.
        toPosition = t;
        Invoke("ShowOnceDeley", 1.4f);
        // Set right away rather than after the 1.4 s wait, so an activation during that wait does
        // not start the full sequence.
        disable = true;
    }
    void ShowOnceDeley()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);

        GetComponentInParent<HintWithAssets>().enableCheckSteps = enableSteps;
        // Stopping all coroutines cancels any running sequence, so the OnFinished of that sequence
        // never fires.
        StopAllCoroutines();
        transform.position = toPosition.position;
        gameObject.SetActive(true);
        StartCoroutine(ShowOnce(toPosition.position)); 
    }

    public void ShowOnOnePosition(Transform t)
    {
        disable = true;
        GetComponentInParent<HintWithAssets>().enableCheckSteps = enableSteps;
        // Same order as ShowOnceDeley: stop running coroutines, move, activate (OnEnable does
        // nothing because disable is already true), then start the timed hide.
        StopAllCoroutines();
        transform.position = t.position;
        gameObject.SetActive(true);
        StartCoroutine(ShowOnce(t.position));

        Debug.Log("THIS?");
        // The sound always plays unless HintWithAssets.instance is missing or its object is named
        // "22(Clone)". In those two cases it plays only when t differs from the previous call's
        // transform, so repeated calls on one spot stay silent.
        if (HintWithAssets.instance != null && !HintWithAssets.instance.gameObject.name.Equals("22(Clone)"))
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);
        else
        {
            if(current!=t)
            {
                Debug.Log("THIS?asdasd");
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);
            }               
        }
        current = t;
    }
    /// <summary>
    /// After deley seconds this hides the object, turns step checking back on, raises
    /// OnFinishedOnePosition and clears disable so the next activation can run the sequence again.
    /// The position argument is not read.
    /// </summary>
    IEnumerator ShowOnce(Vector3 position)
    {
     
        yield return new WaitForSeconds(deley);
        
        gameObject.SetActive(false);
        GetComponentInParent<HintWithAssets>().enableCheckSteps = true;
        OnFinishedOnePosition.Invoke();
        disable = false;

    }

    public void StartChangeing()
    {
        Debug.Log("poceo menjanje");
           
        // GetComponentInParent also searches this object itself and throws if no HintWithAssets is
        // found up the hierarchy; the coroutines later set the same flag back to true.
        GetComponentInParent<HintWithAssets>().enableCheckSteps = enableSteps;
        StopAllCoroutines();
	    played = false;
        // The opening sound plays here only for a named instance other than "22(Clone)" and not on
        // level 78; each coroutine adds its own per-step sounds.
        if(HintWithAssets.instance!=null && !HintWithAssets.instance.gameObject.name.Equals( "22(Clone)"))
        {
            if (LevelController.currentLevelID != 78)
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);
            Debug.Log("THIS!");
            played = true;
        }	
        if(useOffsetPositionsAsLocal)
        {
            StartCoroutine(ChangeLocalPositions());
        } else
        {
            if(useTags)
            {
                Debug.Log("EFEKTI KORISTE SE TAGOVI");
                // Tag mode rebuilds positions with one entry per tag, in tag order, throwing away
                // whatever was assigned in the Inspector.
                positions = new Transform[tags.Length];
                for(int i=0; i< tags.Length; i++)
                {
                    Debug.Log("POZICIJA " + i);
                    GameObject g = GameObject.FindWithTag(tags[i]);
                    // When no object has the tag yet, every object tagged "pair" is checked by the
                    // name of its child at index 1 before the tag is looked up again.
                    if(g == null)
                    {   // DEO U KOM JE RESENJE ZA EFEKAT SA SVETLECIM ISTIM PAROVIMA
                        Debug.Log("NIJE PRONADJEN NI JEDAN SA TAGOM "+ tags[i]);
                        GameObject[] bocice = GameObject.FindGameObjectsWithTag("pair");
                        Debug.Log("TRAZI SE SA TAGOM PAIR - PRONADJENO " + bocice.Length);
                        bool zelena = false;
                        bool narandzasta = false;
                        bool ljubicasta = false;

                        // For each of the names "Zelena", "Narandzasta" and "Ljubicasta", only the
                        // first matching pair is reset conditionally. It is reset only when the
                        // object with the matching tag already has an active first child. A later
                        // pair with one of those names, or any pair with another name, falls
                        // through to the final else and is always reset.
                        foreach (GameObject boca in bocice)
                        {
                            if (boca.transform.GetChild(1).name.Equals("Zelena") && !zelena)
                            {
                                Debug.Log("PRONADJENA ZELENA");
                                GameObject zel = GameObject.FindWithTag("zelena");
                                if (zel != null && zel.transform.GetChild(0).gameObject.activeInHierarchy)
                                {
                                    Debug.Log("ZELENA JE VEC RESENA RESETUJE SE");
                                    // enableCheckSteps is switched off around the reset and the
                                    // sprite clearing, then switched back on.
                                    HintWithAssets.instance.enableCheckSteps = false;
                                    boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                                    boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                                    HintWithAssets.instance.enableCheckSteps = true;
                                }
                                zelena = true;
                            } else if (boca.transform.GetChild(1).name.Equals("Narandzasta") && !narandzasta)
                            {
                                Debug.Log("PRONADJENA NARANDZASTA");
                                GameObject zel = GameObject.FindWithTag("narandzasta");
                                if (zel != null && zel.transform.GetChild(0).gameObject.activeInHierarchy)
                                {
                                    Debug.Log("NARANDZASTA JE VEC RESENA RESETUJE SE");
                                    HintWithAssets.instance.enableCheckSteps = false;
                                    boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                                    boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                                    HintWithAssets.instance.enableCheckSteps = true;

                                }
                                narandzasta = true;
                            }
                            else if (boca.transform.GetChild(1).name.Equals("Ljubicasta") && !ljubicasta)
                            {
                                Debug.Log("PRONADJENA LJUBICASTA");
                                GameObject zel = GameObject.FindWithTag("ljubicasta");
                                if (zel != null && zel.transform.GetChild(0).gameObject.activeInHierarchy)
                                {
                                    Debug.Log("LJUBICASTA JE VEC RESENA RESETUJE SE");
                                    HintWithAssets.instance.enableCheckSteps = false;
                                    boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                                    boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                                    HintWithAssets.instance.enableCheckSteps = true;
                                }
                                ljubicasta = true;
                            }
                            else
                            {
                                Debug.Log("PRONADJENA ISTA " + boca.transform.GetChild(1).name);
                                HintWithAssets.instance.enableCheckSteps = false;
                                boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                                boca.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                                HintWithAssets.instance.enableCheckSteps = true;
                            }
                        }
                    }
                    // The tag is searched for again here, after any resets, and the transform of
                    // that result is stored at index i.
                    positions[i] = GameObject.FindWithTag(tags[i]).transform;
                }
                StartCoroutine(ChangePositions());
            } else
            {
                StartCoroutine(ChangePositions());
            }
            
        }
    }
    /// <summary>
    /// Example with three spots, startAfter 0.5 and deley 1: at 0 s the object sits at spot 0, and
    /// at 0.5 s it is placed there again with a sound. At 1.5 s the particles restart and it moves
    /// to spot 1, at 2.5 s it moves to spot 2, and at 3.5 s it finishes and deactivates.
    /// </summary>
    IEnumerator ChangePositions()
    {
        
        // The object is placed at the first spot before the startAfter wait, so it is already in
        // place when it becomes visible; an empty positions array throws here.
        transform.position = positions[0].position;
        yield return new WaitForSeconds(startAfter);
        for (int i = 0; i < positions.Length; i++)
        {
            // A spot is skipped with no wait when it has an AnimalBox or a Slovo, a SpriteRenderer
            // whose maskInteraction is not None, and a disabled BoxCollider.
            if (positions[i].GetComponent<AnimalBox>()!=null || positions[i].GetComponent<Slovo>() != null)
                if(positions[i].gameObject.GetComponent<SpriteRenderer>() != null && positions[i].gameObject.GetComponent<SpriteRenderer>().maskInteraction != SpriteMaskInteraction.None && positions[i].gameObject.GetComponent<BoxCollider>().enabled == false)
                {
                    continue;
                }

            // A child named "KobraPos" is skipped when its parent has a Slovo and a masked
            // SpriteRenderer.
            if (positions[i].gameObject.name.Equals("KobraPos") && positions[i].parent.GetComponent<Slovo>()!=null && positions[i].parent.GetComponent<SpriteRenderer>().maskInteraction != SpriteMaskInteraction.None)
                continue;

            
                transform.position = positions[i].position;

                // A single-spot list moves without a sound here, and level 78 never gets the
                // per-step sound.
                if ( positions.Length > 1 && LevelController.currentLevelID!=78)
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);
            
            Debug.Log("JUST CHANGE");
            yield return new WaitForSeconds(deley);
            // Particles restart after every wait except the last, so the effect is not replayed
            // just before the object deactivates.
            if (GetComponent<ParticleSystem>() != null && i < positions.Length-1)
            {
                Debug.Log("restartuju se partikli");
                GetComponent<ParticleSystem>().Play();
            }
        }

        GetComponentInParent<HintWithAssets>().enableCheckSteps = true;
        OnFinished.Invoke();

        // Deactivating ends this coroutine and lets the next OnEnable start a new run.
        gameObject.SetActive(false);
    }
   
    /// <summary>
    /// Example with three offsets, startAfter 0.5 and deley 1: offset 0 is set at 0 s, offset 1 at
    /// 1.5 s, offset 2 at 2.5 s, and OnFinished fires at 3.5 s. Unlike ChangePositions, this path
    /// leaves the object active.
    /// </summary>
    IEnumerator ChangeLocalPositions()
    {
        Debug.Log("menja local position");
        transform.localPosition = offsetPositions[0];
        yield return new WaitForSeconds(startAfter);
        // Index 0 was already applied above, so the loop starts at 1, with each wait coming before
        // the move.
        for (int i = 1; i < offsetPositions.Length; i++)
        {
            yield return new WaitForSeconds(deley);
            transform.localPosition = offsetPositions[i];
            if (GetComponent<ParticleSystem>() != null)
            {
                Debug.Log("restartuju se partikli");
                GetComponent<ParticleSystem>().Play();
                Debug.Log("LOCAL POS");
                
                // In local mode the step sound plays only when a ParticleSystem is present,
                // together with the particle restart.
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);
            }
        }

        // A last deley wait gives the final offset as much time as the others before step checking
        // comes back on.
        yield return new WaitForSeconds(deley);
        Debug.Log("proso petlju");
        GetComponentInParent<HintWithAssets>().enableCheckSteps = true;
        OnFinished.Invoke();
    }

    /// <summary>
    /// Moves the object at once with no coroutine or event; the sound plays only on levels 97 and
    /// 82.
    /// </summary>
    public void ChangePositionParticle(Transform t)
    {
        if(LevelController.currentLevelID == 97)
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);
        if(LevelController.currentLevelID == 82)
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HINT_EFFECT);

        transform.position = t.position;
    }
}
