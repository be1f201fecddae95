/*
 * Runs a dot-connecting puzzle on a 5 by 5 grid of spawned dots, where the player drags with the
 * left mouse button to trace a path of neighbouring dots. Update raycasts each held frame, adds or
 * steps back dots in currentDots, and keeps the LineRenderer in step through RefreshLinerenderer.
 * On release, CheckWin tests whether the path is the closed loop in winCombination, walked in
 * either direction from any start dot. A win runs the FinishLeve blink sequence and ends the
 * level; a failure runs the WrongSelected flash, which clears the path. Hint mode, read from
 * HintWithAssets on every use, disables colliders and the background and advances hint steps on
 * certain touches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DrawLineCross : MonoBehaviour
{
    /// <summary>
    /// Raised whenever a dot is taken as the first dot of a stroke, and whenever a new dot within
    /// reach of the last one is touched, which includes stepping back along the path.
    /// </summary>
    public UnityEvent onConnect;
    /// <summary>
    /// Raised by CheckWin on every failed attempt, including a path of the right length that does
    /// not close on its start dot.
    /// </summary>
    public UnityEvent onRestart;

    /// <summary>
    /// Optional; when set, it receives the loop dots from SpawnDots in winCombination order.
    /// </summary>
    public PointerPokretHallper helper;

    /// <summary>
    /// Switched off during hints and while dots are spawning, and switched back on when input may
    /// resume.
    /// </summary>
    public BoxCollider background;
    /// <summary>
    /// Local z given to every dot after it is parented to the drawing table.
    /// </summary>
    const int zAxcisForDot = 0;
   const int zAxcisForLine = 5;
    Camera HudCamera;
    Ray ray;
    RaycastHit hit;
    public GameObject DrawingTable;
    public GameObject dotPrefab;
    /// <summary>
    /// The path in touch order. A closed loop holds its start dot twice, first and last, which
    /// CheckWin requires.
    /// </summary>
    List<Transform> currentDots;


    /// <summary>
    /// Set on the first ShowDrawingTable call so that the grid is spawned only once.
    /// </summary>
    bool showOnce;
    /// <summary>
    /// Remembers that hint mode turned the background off, so Update turns it back on exactly once
    /// when the hint ends.
    /// </summary>
    bool once;
    public void ShowDrawingTable()
    {
        // showOnce is set inside this block, so on the first call the next block also runs. Both
        // SpawnDots and ShowDots are then scheduled one second later.
        if(showOnce == false)
        {
            background.enabled = false;
            showOnce = true;
            // Invoke looks methods up by their string name, so renaming SpawnDots or ShowDots
            // silently breaks these calls.
            Invoke("SpawnDots", 1);
        }
        
        if(showOnce == true)
        {
            background.enabled = false;

            // ShowDots turns the background and dot colliders back on outside hint mode, undoing
            // the disabling above after the one-second delay.
            Invoke("ShowDots", 1);
        }
    }

    /// <summary>
    /// Builds the grid with x and y from 0 to 4, placing each dot at (x - 2, y - 2), so the dots
    /// are one unit apart around the centre.
    /// </summary>
    void SpawnDots()
    {
        for (int x = 0; x < 5; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                GameObject temp = Instantiate(dotPrefab, new Vector3(-2 + x, -2 + y, zAxcisForDot), Quaternion.identity);
                // Both indices are single digits, so names cannot clash. For example, x = 1 and y
                // = 2 gives "dot_12" at (-1, 0), and winCombination and FinishLeve rely on this
                // scheme.
                temp.name = "dot_" + x.ToString() + y.ToString();
                temp.transform.SetParent(DrawingTable.transform);
                // Only the local z is reset to zAxcisForDot, so every dot lies flat on the drawing table
                // after reparenting.
                temp.transform.localPosition = new Vector3(temp.transform.localPosition.x, temp.transform.localPosition.y, zAxcisForDot);
                // During a hint the dots get no working collider, so the raycast in Update cannot
                // pick them.
                if(HintWithAssets.instance.playHint == true)
                {
                    temp.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        // The background comes back only outside hint mode; otherwise Update keeps it off.
        if (HintWithAssets.instance.playHint == false)
        {
            Debug.Log("BACKGROUND ON");
            background.enabled = true;
        }

        if (helper != null)
        {
            // Transform.Find looks up direct children by name, so this only finds the dots because
            // they were just parented to DrawingTable under these names.
            foreach (string dotName in winCombination)
            {
                helper.instanciraniObjekti.Add(DrawingTable.transform.Find(dotName));
            }
        }

    }
    /// <summary>
    /// Reactivates every child of the drawing table and enables each existing collider unless a
    /// hint is playing.
    /// </summary>
    void ShowDots()
    {
        if (HintWithAssets.instance.playHint == false)
        {
            print("BACKGROUND ON");
            background.enabled = true;
        }
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            DrawingTable.transform.GetChild(i).gameObject.SetActive(true);
            // Not every child is assumed to carry a BoxCollider, so the check avoids a null
            // dereference.
            if(DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>() != null && HintWithAssets.instance.playHint == false)
            {
                DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
            }
        }

    }
    /// <summary>
    /// Deactivates every child and disables any collider it has, with no hint check.
    /// </summary>
    public void HideDots()
    {
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            DrawingTable.transform.GetChild(i).gameObject.SetActive(false);
            if(DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>() != null)
            {
                DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// A fresh path list is created on every enable, which drops any path held before the object
    /// was disabled.
    /// </summary>
    public void OnEnable()
    {

        currentDots = new List<Transform>();
        if (HudCamera == null)
        {
            MonoBehaviour.print("Hud Camera je null");
            // Looks the camera up by object name; Find returns null if no active object has that
            // name, and GetComponent would then throw.
            HudCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        }
        // Zero delay still goes through Invoke, so the reset runs on a later frame rather than
        // immediately.
        Restart(0);
    }

    /// <summary>
    /// Twelve dots forming a closed loop: each entry differs from the next by one in both x and y,
    /// a diagonal neighbour, and dot_10 is likewise diagonal to dot_01. CheckWin treats the list as
    /// circular.
    /// </summary>
    List<string> winCombination = new List<string> { "dot_01", "dot_12", "dot_03", "dot_14", "dot_23", "dot_34", "dot_43", "dot_32", "dot_41", "dot_30", "dot_21", "dot_10" };

    public LineRenderer lineR;
    public UnityEvent onFinish;
    public UnityEvent onMistake;
    // Start is called before the first frame update
    void Start()
    {
        // A sorting order below the default of zero draws the line behind sprites that keep the
        // default order.
        lineR.GetComponent<Renderer>().sortingOrder = -5; 
    }

    public Sprite innerDot, outerDot, redDot, normalDot;
    public Level levelScript;
    /// <summary>
    /// Set once a win starts; it blocks all further path input and CheckWin calls.
    /// </summary>
    bool finish;
    /// <summary>
    /// Name of the last dot handled in this stroke. It stays empty when nothing was touched, and
    /// then release skips CheckWin.
    /// </summary>
    string lastAdded = string.Empty;
    public Material materialForLineRenderer;

    /// <summary>
    /// False until the first dot of a stroke is taken; it selects between the start-dot and
    /// continue-path branches in Update.
    /// </summary>
    bool startedLineRenderer;
    // Update is called once per frame
    void Update()
    {

        #region Disable Backround
        // While a hint plays, the background is disabled on every frame, and once records that it
        // must be restored afterwards.
        if (HintWithAssets.instance.playHint == true)
        {
            background.enabled = false;
            once = true;
        }
        else if (HintWithAssets.instance.playHint == false && once == true)
        {
            // Runs on the first frame after the hint ends, then once is cleared so the background
            // is not forced on again every frame.
            background.enabled = true;
            once = false;
        }
        #endregion

        #region ReDo
        if (finish == false)
        {
            // Held button, not just the press frame, so dragging across dots keeps extending the
            // path.
            if (Input.GetMouseButton(0))
            {
                // Uses Camera.main, not HudCamera; the ray hits dots only while their colliders
                // are enabled.
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit))
                {
                    // In hint mode a stroke may not begin on dot_12; the touch is only logged and
                    // nothing is added.
                    if(HintWithAssets.instance.playHint == true && hit.collider.name.Contains("dot_12") && currentDots.Count == 0)
                    {
                        Debug.Log("<color=red>Error</color>");
                    }
                    else if (hit.collider.name.Contains("dot_") && startedLineRenderer == false)
                    {
                        // In hint mode, touching dot_12 with one or two dots already in the path
                        // advances the hint step.
                        if (hit.collider.name.Contains("dot_12") && HintWithAssets.instance.playHint == true && (currentDots.Count == 1 || currentDots.Count == 2))
                        {
                            // Only reached while no stroke has started, yet currentDots can still
                            // hold dots, for example after a release during hint steps 3 to 13,
                            // which does not reset the stroke.
                            HintWithAssets.instance.SetNextStepDone();
                        }
                        Debug.Log("Ovde ide zvuk Dodir svake tacke <<<<<");
                        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOTS_CONNECTED);
                        onConnect.Invoke();
                        // Re-enables the line, since WrongSelected disables it after a failed
                        // attempt.
                        lineR.enabled = true;
                        // The red sprite doubles as a visited marker that the continue branch
                        // checks before adding a dot.
                        hit.collider.GetComponent<SpriteRenderer>().sprite = redDot;
                        hit.collider.GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
                        // The first dot is appended without an adjacency check, even if
                        // currentDots already holds dots.
                        currentDots.Add(hit.collider.transform);
                        RefreshLinerenderer();
                        lastAdded = hit.collider.name;
                        startedLineRenderer = true;
                    }
                    else if (hit.collider.name.Contains("dot_") && startedLineRenderer == true)
                    {
                        // Skips frames where the pointer rests on the dot just handled, so a dot
                        // is not processed once per frame.
                        if (lastAdded != hit.collider.name)
                        {
                            // Advances the hint for every newly touched dot while hintPlaying is
                            // not -1, before the adjacency test, except for dot_01 touched with
                            // exactly two dots in the path during a hint.
                            if (HintWithAssets.hintPlaying != -1)
                            {
                                Debug.Log("<color=green>Error</color>");

                                if (hit.collider.name.Contains("dot_01") && currentDots.Count == 2 && HintWithAssets.instance.playHint == true)
                                {
                                    Debug.Log("Test");
                                }
                                else
                                {
                                    HintWithAssets.instance.SetNextStepDone();
                                }
                            }
                            // Accepts only dots less than 1.2 units from the last path dot on both
                            // x and y. With one-unit spacing that admits the eight surrounding
                            // dots, while a dot two steps away (distance 2) is rejected.
                            if (hit.collider.transform.position.x < currentDots[currentDots.Count - 1].transform.position.x + 1.2f && hit.collider.transform.position.x > currentDots[currentDots.Count - 1].transform.position.x - 1.2f && hit.collider.transform.position.y < currentDots[currentDots.Count - 1].transform.position.y + 1.2f && hit.collider.transform.position.y > currentDots[currentDots.Count - 1].transform.position.y - 1.2f)
                            {
                                Debug.Log("Ovde isto ide zvuk Dodir svake tacke <<<<<");

                                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOTS_CONNECTED);

                                onConnect.Invoke();


                                Transform tempTransform = hit.collider.transform;

                                int count = currentDots.Count;
                                // Touching the dot before the last counts as stepping back. For a
                                // path A, B, C, touching B removes C.
                                if (count > 1 && (currentDots[count - 2]).name == tempTransform.name)
                                {
                                    Debug.Log("<color=blue>Error</color>");

                                    if (hit.collider.name.Contains("dot_01") && currentDots.Count == 2 && HintWithAssets.instance.playHint == true)
                                    {
                                        Debug.Log("Test");
                                    }
                                    else
                                    {
                                        // The removed dot gets back its normal sprite and white
                                        // colour, so it can be picked again later.
                                        int cnt = currentDots.Count;
                                        currentDots[cnt - 1].gameObject.GetComponent<SpriteRenderer>().sprite = normalDot;
                                        currentDots[cnt - 1].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                                        currentDots.RemoveAt(count - 1);
                                        RefreshLinerenderer();
                                        // Setting lastAdded to the dot stepped back onto stops the
                                        // same frame-hold from reprocessing it.
                                        lastAdded = tempTransform.name;

                                    }

                                }
                                else if (hit.collider.GetComponent<SpriteRenderer>().sprite != redDot || hit.collider.name == currentDots[0].gameObject.name)
                                {
                                    // A dot is added only if it is not yet red (unvisited) or it
                                    // is the start dot, which closes the loop. Other visited dots
                                    // are ignored.
                                    Debug.Log("<color=white>Error</color>");
                                    hit.collider.GetComponent<SpriteRenderer>().sprite = redDot;
                                    hit.collider.GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
                                    // Closing on the start dot appends it a second time, giving
                                    // the 13 entries CheckWin expects.
                                    currentDots.Add(tempTransform);
                                    RefreshLinerenderer();
                                    lastAdded = tempTransform.name;
                                }


                            }


                        }
                    }
                }

            }

        }
        // Release is handled whether or not the game has finished, but CheckWin is guarded inside.
        if (Input.GetMouseButtonUp(0))
        {

            // While the hint is on steps 3 to 13, release neither checks the path nor resets the
            // stroke, so the next press continues it.
            if (HintWithAssets.currentStep < 3 || HintWithAssets.currentStep > 13)
            {
                // Runs even when a single dot was tapped; that path has the wrong length and
                // counts as a mistake.
                if (finish == false && !lastAdded.Equals(string.Empty))
                {
                    Debug.Log("Dodje ovde");
                    CheckWin();
                }
                lastAdded = string.Empty;
                startedLineRenderer = false;
            }

        }
        #endregion
    }

    /// <summary>
    /// Metoda bi trebalo da iscrtava SAMO liniju koja je presla objekte
    /// </summary>
    void RefreshLinerenderer()
    {
        // Rebuilds the whole line from currentDots in world space, so an empty list leaves zero
        // points.
        lineR.positionCount = currentDots.Count;
        for (int i = 0; i < currentDots.Count; i++)
        {
            lineR.SetPosition(i, currentDots[i].position);
        }
    }
    /// <summary>
    /// Proverava pobednu kombinaciju i ukoliko je uspela pokrece zavrsetak nivoa
    /// </summary>
    public void CheckWin()
    {
        // Works on a name copy so the comparison is against winCombination strings.
        string[] currentCombination = new string[currentDots.Count];


        for (int i = 0; i < currentDots.Count; i++)
        {
            currentCombination[i] = currentDots[i].name;
        }

        bool win = true;
        // Only a path of 13 names, 12 loop dots plus the start repeated at the end, can win. Every
        // other length fails here.
        if (currentCombination.Length != winCombination.Count + 1)
        {
            onMistake.Invoke();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
            win = false;
            // Mistake feedback flashes only when something was drawn and no hint is playing.
            if (currentDots.Count > 0 && HintWithAssets.instance.playHint == false)
            {
                StartCoroutine(WrongSelected());
            }
        }
        else
        {
            // The loop must close: a right-length path that ends away from its start fails without
            // the mistake event.
            if (currentCombination[0] != currentCombination[currentCombination.Length - 1])
            {
                win = false;
            }
            else
            {

                // login counts processed entries, and lastIndex is the winCombination position of
                // the previous entry.
                int login = 0;
                int lastIndex = -1;

                // clock wise = true , 

                bool currentMove = true;

                // Any name outside the loop fails at once. For example, dot_22 anywhere in the
                // path ends the check.
                for (int i = 0; i < currentCombination.Length; i++)
                {
                    // ako pobednicka kombinacija ne sadrzi tacku iz linija onda bježi iz for petlje
                    if (winCombination.Contains(currentCombination[i]) == false)
                    {
                        win = false;
                        break;
                    }

                    if (login == 0)
                    {
                        // The first dot may be any loop dot, so its index just becomes the
                        // starting position.
                        lastIndex = winCombination.IndexOf(currentCombination[i]);
                    }
                    else if (login == 1)
                    {
                        // The second dot must be one of the two cyclic neighbours of the first.
                        // For example, from index 0 (dot_01) the previous index wraps to 11
                        // (dot_10).
                        int indexBefore = lastIndex - 1;
                        if (indexBefore < 0)
                        {
                            indexBefore = winCombination.Count - 1;
                        }

                        int indexAfter = lastIndex + 1;
                        if (indexAfter > winCombination.Count - 1)
                        {
                            indexAfter = 0;
                        }
                        // Stepping to the previous entry fixes a backward walk; stepping to the
                        // next fixes a forward walk.
                        if (winCombination[indexBefore] == currentCombination[i])
                        {
                            currentMove = false;
                            lastIndex = indexBefore;
                        }
                        else if (winCombination[indexAfter] == currentCombination[i])
                        {

                            currentMove = true;
                            lastIndex = indexAfter;
                        }
                        else
                        {
                            win = false;
                            break;
                        }


                    }
                    else
                    {
                        // From the third dot on, each entry must be the next one in the chosen
                        // direction with wrap-around. Starting at dot_23 (index 4) and going
                        // forward visits 5 to 11, 0 to 3, then 4, matching the repeated start.
                        if (currentMove)
                        {
                            lastIndex++;
                            if (lastIndex > winCombination.Count - 1)
                            {
                                lastIndex = 0;
                            }

                            if (currentCombination[i] != winCombination[lastIndex])
                            {
                                win = false;
                                break;
                            }
                        }
                        else
                        {
                            lastIndex--;
                            if (lastIndex < 0)
                            {
                                lastIndex = winCombination.Count - 1;
                            }

                            if (currentCombination[i] != winCombination[lastIndex])
                            {
                                win = false;
                                break;
                            }
                        }
                    }
                    // Direction may not change mid-path, so together with the length of 13 this
                    // forces all 12 dots to be visited once each.
                    login++;

                }
            }
        }
        if (win)
        {
            // Listeners are notified before the blink sequence starts.
            onFinish.Invoke();
            StartCoroutine(FinishLeve());
        }
        else
        {
            Debug.Log("RESTART <<< SOUND <<<");
            
            // Also reached after the length failure above, which has already raised onMistake and
            // may already have started WrongSelected.
            onRestart.Invoke();
            if (HintWithAssets.instance.playHint == false)
            {
                StartCoroutine(WrongSelected());
            }
        }
    }

    IEnumerator FinishLeve()
    {
        // Blocks input in Update and further CheckWin calls for the rest of the sequence.
        finish = true;
        // Removes the colliders on the table's grandparent, the table itself and every dot, so
        // nothing more can be hit.
        Destroy(DrawingTable.transform.parent.transform.parent.GetComponent<BoxCollider>());
        Destroy(DrawingTable.GetComponent<BoxCollider>());
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            Destroy(DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>());
        }
        background.enabled = false;
        // Destroy only takes effect at the end of the frame, so the colliders still exist here and
        // are disabled immediately.
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            if (DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>() != null)
            {
                DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            }
        }

        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            // The grid splits into five inner dots, eight outer dots and the remaining twelve,
            // which are exactly the winCombination loop dots, each given its own look.
            if (DrawingTable.transform.GetChild(i).name == "dot_11" || DrawingTable.transform.GetChild(i).name == "dot_13" || DrawingTable.transform.GetChild(i).name == "dot_22" || DrawingTable.transform.GetChild(i).name == "dot_31" || DrawingTable.transform.GetChild(i).name == "dot_33")
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = innerDot;
            }
            else if (DrawingTable.transform.GetChild(i).name == "dot_00" || DrawingTable.transform.GetChild(i).name == "dot_02" || DrawingTable.transform.GetChild(i).name == "dot_04" || DrawingTable.transform.GetChild(i).name == "dot_20" || DrawingTable.transform.GetChild(i).name == "dot_24" || DrawingTable.transform.GetChild(i).name == "dot_40" || DrawingTable.transform.GetChild(i).name == "dot_42" || DrawingTable.transform.GetChild(i).name == "dot_44")
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = outerDot;
            }
            else if (DrawingTable.transform.GetChild(i).name.Contains("dot"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = redDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
            }
        }

        // The pattern alternates with plain dots every half second, three patterned phases and two
        // plain ones, about 2.5 seconds in all before the level ends.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            if (DrawingTable.transform.GetChild(i).name.Contains("dot_"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = normalDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            if (DrawingTable.transform.GetChild(i).name == "dot_11" || DrawingTable.transform.GetChild(i).name == "dot_13" || DrawingTable.transform.GetChild(i).name == "dot_22" || DrawingTable.transform.GetChild(i).name == "dot_31" || DrawingTable.transform.GetChild(i).name == "dot_33")
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = innerDot;
            }
            else if (DrawingTable.transform.GetChild(i).name == "dot_00" || DrawingTable.transform.GetChild(i).name == "dot_02" || DrawingTable.transform.GetChild(i).name == "dot_04" || DrawingTable.transform.GetChild(i).name == "dot_20" || DrawingTable.transform.GetChild(i).name == "dot_24" || DrawingTable.transform.GetChild(i).name == "dot_40" || DrawingTable.transform.GetChild(i).name == "dot_42" || DrawingTable.transform.GetChild(i).name == "dot_44")
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = outerDot;
            }
            else if (DrawingTable.transform.GetChild(i).name.Contains("dot"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = redDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
            }
        }


        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            if (DrawingTable.transform.GetChild(i).name.Contains("dot_"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = normalDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            if (DrawingTable.transform.GetChild(i).name == "dot_11" || DrawingTable.transform.GetChild(i).name == "dot_13" || DrawingTable.transform.GetChild(i).name == "dot_22" || DrawingTable.transform.GetChild(i).name == "dot_31" || DrawingTable.transform.GetChild(i).name == "dot_33")
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = innerDot;
            }
            else if (DrawingTable.transform.GetChild(i).name == "dot_00" || DrawingTable.transform.GetChild(i).name == "dot_02" || DrawingTable.transform.GetChild(i).name == "dot_04" || DrawingTable.transform.GetChild(i).name == "dot_20" || DrawingTable.transform.GetChild(i).name == "dot_24" || DrawingTable.transform.GetChild(i).name == "dot_40" || DrawingTable.transform.GetChild(i).name == "dot_42" || DrawingTable.transform.GetChild(i).name == "dot_44")
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = outerDot;
            }
            else if (DrawingTable.transform.GetChild(i).name.Contains("dot"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = redDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
            }
        }

        yield return new WaitForSeconds(0.5f);
        // After the blinking, plays the achievement sound, then sets Front to false on the
        // animator of the table's parent.
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);

        DrawingTable.transform.parent.GetComponent<Animator>().SetBool("Front", false);
        for (int i = 0; i < DrawingTable.transform.childCount; i++)
        {
            // Hides all dots before handing over to the level script.
            DrawingTable.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Ends the level, then turns the background back on.
        levelScript.FinishLevel();
        background.enabled = true;
    }

    /// <summary>
    /// Flashes the failed path for about 0.9 seconds, then clears it. The first child of the table
    /// is skipped, and every other child must carry a BoxCollider and a SpriteRenderer.
    /// </summary>
    IEnumerator WrongSelected()
    {
        for (int i = 1; i < DrawingTable.transform.childCount; i++)
        {
            // Colliders stay off during the flash, so no dot can be added to the path being shown.
            DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;

            if (currentDots.Contains(DrawingTable.transform.GetChild(i)))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = redDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
            }
            else
            {
                // Untouched dots get the outer sprite, and their colour is left as it is.
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = outerDot;
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 1; i < DrawingTable.transform.childCount; i++)
        {
            if (DrawingTable.transform.GetChild(i).name.Contains("dot_"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = normalDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }

        yield return new WaitForSeconds(0.3f);
        for (int i = 1; i < DrawingTable.transform.childCount; i++)
        {
            if (currentDots.Contains(DrawingTable.transform.GetChild(i)))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = redDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(206, 149, 149, 255);
            }
            else
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = outerDot;
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 1; i < DrawingTable.transform.childCount; i++)
        {
            if (HintWithAssets.instance.playHint == false)
            {
            // Colliders come back only outside hint mode, since hints keep the dots unpickable.
            DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
            }
            if (DrawingTable.transform.GetChild(i).name.Contains("dot_"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = normalDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }
        // The path is cleared only at the end of the flash, so until then it still holds the
        // failed attempt.
        currentDots.Clear();

        // The line is hidden but keeps its points until the next stroke refreshes it.
        lineR.enabled = false;
    }
    /// <summary>
    /// Schedules the reset by name through Invoke after the given seconds, so the method named
    /// delay must keep that name.
    /// </summary>
    public void Restart(float delay)
    {
        Invoke("delay", delay);
    }

    void delay()
    {
        // Stops any running WrongSelected or FinishLeve, which may have left colliders off and
        // dots highlighted; the loop below restores them.
        StopAllCoroutines();
        // Like WrongSelected, this starts at child 1 and assumes each child has a BoxCollider.
        // With no children yet, as when called from OnEnable before spawning, the loop does
        // nothing.
        for (int i = 1; i < DrawingTable.transform.childCount; i++)
        {
            if (HintWithAssets.instance.playHint == false)
            {
            DrawingTable.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
                Debug.Log("this");

            }
            if (DrawingTable.transform.GetChild(i).name.Contains("dot_"))
            {
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = normalDot;
                DrawingTable.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }
        currentDots.Clear();
        // Clears the line and the stroke flag; lastAdded and finish are left unchanged.
        lineR.positionCount = 0;

        startedLineRenderer = false;
        RefreshLinerenderer();
    }


}
