/*
 * Drives a pointer sprite in a repeating cycle. It fades in at a start point, switches to
 * pressedSprite, moves to a destination, pauses there, then fades out, snaps back to the start and
 * begins again. Update runs the cycle from the flags FadeIn, FadeOut and corutineStarted together
 * with the coroutines PressedSprite and DestinationDelay. The start and the destination can be
 * given as transforms, as tags or as vectors; vectors are turned into helper transforms. The
 * destination setters activate the object and read the start, so a start must be set before them.
 * The delayed variants reach the same setters through Invoke.
 */
using UnityEngine;
using System.Collections;

public class PointerAnim : MonoBehaviour {

    /// <summary>
    /// Where FadeOut sends the pointer back. When this is set, its current position replaces
    /// startPosition at the end of each cycle, and together with destinationPositionTransform it
    /// sets speedMultiply.
    /// </summary>
    public Transform startPositionTransform;
    /// <summary>
    /// When this is set, Update moves toward its live position instead of destinationPosition, so a
    /// target that moves is followed.
    /// </summary>
    public Transform destinationPositionTransform;

    public Vector3 destinationPosition;
    public Vector3 startPosition;
    /// <summary>
    /// Step in world units per frame, not per second; Start overwrites the Inspector value with
    /// 0.13, or with 0.07 when slower is true.
    /// </summary>
    public float speed;
    public Sprite pressedSprite;
    public Sprite relesedSprite;
    public bool slower;


    /// <summary>
    /// FadeIn and FadeOut change alpha by FadeSpeed once per frame in Update. While corutineStarted
    /// is true, Update neither moves the pointer nor starts the automatic fade-in.
    /// </summary>
    bool FadeIn = false;
    bool FadeOut = false;
    public float FadeSpeed;
    bool corutineStarted = false;
    /// <summary>
    /// Scales speed by path length: distance × 0.2 clamped to 0.6–1.4. A distance of 5 units gives
    /// 1.0, 2 units give 0.6 and 10 units give 1.4.
    /// </summary>
    float speedMultiply = 1.0f;
    /// <summary>
    /// Set to true by the start and destination setters when HintWihtAssetLIST.instance exists;
    /// within this class it is only logged.
    /// </summary>
    private bool once = false;
    /// <summary>
    /// Hold the arguments of the delayed setters until Invoke fires. A second call before then
    /// overwrites them, so both pending invocations use the last value.
    /// </summary>
    Transform current;
    Transform destination;

    /// <summary>
    /// Helper objects made on first use by the vector setters and parented like this object, so a
    /// plain position can serve as startPositionTransform or destinationPositionTransform.
    /// </summary>
    GameObject halperObj;
    GameObject halperObj1;

    /// <summary>
    /// One-shot flag read by SetDestinationTransform(string); it is cleared once it has reset a
    /// BocaController.
    /// </summary>
    bool resetOnDestination = false;

    /// <summary>
    /// Tag kept for DelayTest. It is read when the Invoke fires, not when
    /// SetStartTransformDelay(string) is called.
    /// </summary>
    string currentString;

    /// <summary>
    /// The first child carries the faded SpriteRenderer when there is one; otherwise this object's
    /// own renderer is used, here and in every fade below. Start hides the sprite, places the
    /// pointer at startPosition and fixes FadeSpeed and speed over any Inspector values. With
    /// FadeSpeed 0.031, a full fade takes 33 frames.
    /// </summary>
    void Start() {
        if (transform.childCount != 0)
        {
            Color c1 = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            c1.a = 0;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = c1;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 23;
        }
        else {
            Color c1 = GetComponent<SpriteRenderer>().color;
            c1.a = 0;
            GetComponent<SpriteRenderer>().color = c1;
            GetComponent<SpriteRenderer>().sortingOrder = 23;
        }
        FadeSpeed = 0.031f;
        transform.position = startPosition;
        FadeIn = false;
        FadeOut = false;
        StopAllCoroutines();
        GetComponentInChildren<SpriteRenderer>().sprite = relesedSprite;
        if (!slower) {
            speed = 0.13f;
        }

        if (slower)
        {
            speed = 0.07f;
        }

    }

    public void Deactivate() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs on every activation, including the one done by the destination setters. Each activation
    /// therefore restarts the cycle: alpha goes to 0, the pointer returns to startPosition,
    /// coroutines stop and corutineStarted is cleared. FadeIn and FadeOut keep their values.
    /// </summary>
    void OnEnable()
    {
        if (transform.childCount != 0)
        {
            Color c1 = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            c1.a = 0;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = c1;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 23;
        }
        else
        {
            Color c1 = GetComponent<SpriteRenderer>().color;
            c1.a = 0;
            GetComponent<SpriteRenderer>().color = c1;
            GetComponent<SpriteRenderer>().sortingOrder = 21;

        }

        transform.position = startPosition;
        StopAllCoroutines();
        corutineStarted = false;

        GetComponentInChildren<SpriteRenderer>().sprite = relesedSprite;

        if ((startPositionTransform != null) && (destinationPositionTransform != null))
        {
            // Recomputed only when both transforms exist; otherwise the last value is kept, which
            // is 1 at first.
            speedMultiply = Mathf.Clamp(Vector3.Distance(startPositionTransform.position, destinationPositionTransform.position) * 0.2f, 0.6f, 1.4f);
        }

    }
    /// <summary>
    /// Each frame either waits at the start (which sets FadeIn) or steps toward the destination,
    /// and then applies any fade that is running. The end of FadeOut clears corutineStarted at the
    /// start position, which makes the next frame begin the fade-in again.
    /// </summary>
    void Update() {

        // Position alone is not enough here. After the fade-in the pointer is still at the start,
        // and it is the pressedSprite check that lets the else branch begin moving it.
        if ((transform.position == startPosition) && (GetComponentInChildren<SpriteRenderer>().sprite != pressedSprite) && (corutineStarted == false))
        {
            FadeIn = true;
        }
        else {
            if (corutineStarted == false) {

                if (destinationPositionTransform != null)
                {
                    // MoveTowards moves at most speed × speedMultiply per frame and lands exactly
                    // on the target once it is within one step. For example, 0.13 × 1.0 covers 5
                    // units in 39 frames.
                    transform.position = Vector3.MoveTowards(transform.position, destinationPositionTransform.position, (speed * speedMultiply));
                } else 
                {
                    transform.position = Vector3.MoveTowards(transform.position, destinationPosition, (speed * speedMultiply));
                }

                // StartCoroutine runs DestinationDelay up to its first yield at once and sets
                // corutineStarted, so it is started only once per arrival.
                if (transform.position == destinationPosition || (destinationPositionTransform != null && transform.position == destinationPositionTransform.position)) {
                    StartCoroutine(DestinationDelay());
                }

            }
        }


        // The first frame that alpha reaches 1 clears FadeIn and starts PressedSprite, so the
        // pressed sprite shows 0.05 s later.
        if (FadeIn)
        {
            if (transform.childCount != 0)
            {
                Color c1 = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                c1.a += FadeSpeed;
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = c1;
                if (c1.a >= 1)
                {
                    FadeIn = false;
                    StartCoroutine(PressedSprite());
                }
            }
            else {

                Color c1 = GetComponent<SpriteRenderer>().color;
                c1.a += FadeSpeed;
                GetComponent<SpriteRenderer>().color = c1;
                if (c1.a >= 1)
                {
                    FadeIn = false;
                    StartCoroutine(PressedSprite());
                }
            }
        }

        // When alpha reaches 0, the start is read again from startPositionTransform, so a start
        // object that has moved is followed. The pointer then snaps there and corutineStarted is
        // cleared.
        if (FadeOut)
        {

            if (transform.childCount != 0)
            {
                Color c1 = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                c1.a -= FadeSpeed;
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = c1;
                if (c1.a <= 0)
                {
                    FadeOut = false;
                    if (startPositionTransform != null)
                    {
                        startPosition = startPositionTransform.position;
                    }
                    transform.position = startPosition;
                    corutineStarted = false;
                }
            }
            else
            {

                Color c1 = GetComponent<SpriteRenderer>().color;
                c1.a -= FadeSpeed;
                GetComponent<SpriteRenderer>().color = c1;
                if (c1.a <= 0)
                {
                    FadeOut = false;
                    if (startPositionTransform != null) {
                        startPosition = startPositionTransform.position;
                    }
                    transform.position = startPosition;
                    corutineStarted = false;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the hint at position. Coroutines are stopped, but Invokes already scheduled are
    /// not. The released sprite is shown at alpha 0, and FadeIn is set together with
    /// corutineStarted, so Update fades the pointer in without moving it until PressedSprite clears
    /// the flag. The first child is switched off before the move and switched back on after it.
    /// </summary>
    public void SetStartTransform(Transform position)
    {
        Debug.Log("SetStartTransform");

        if (HintWihtAssetLIST.instance != null) { 
            Debug.Log("Knjige_hint : " + once);

            if (!once)
            {
                once = true;
                Debug.Log("Knjige_hint : " + once);
            }
        }

        StopAllCoroutines();
        GetComponentInChildren<SpriteRenderer>().sprite = relesedSprite;
        if (transform.childCount != 0)
        {
            Color c1 = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            c1.a = 0;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = c1;

        }
        else
        {
            Color c1 = GetComponent<SpriteRenderer>().color;
            c1.a = 0;
            GetComponent<SpriteRenderer>().color = c1;
        }

        FadeIn = true;
        FadeOut = false;
        corutineStarted = true;
        if (transform.childCount != 0) { 
            transform.GetChild(0).gameObject.SetActive(false);
        }
        startPositionTransform = position;
        transform.position = position.position;
        startPosition = position.position;
        if (transform.childCount != 0) {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Reads startPositionTransform, so a start must already be set. Activating the object runs
    /// OnEnable only if it was inactive, which sends the pointer back to startPosition. If it was
    /// already active, the running cycle just heads for the new target.
    /// </summary>
    public void SetDestinationTransform(Transform position)
    {
        destinationPositionTransform = position;
        destinationPosition = position.position;
        speedMultiply = Mathf.Clamp(Vector3.Distance(startPositionTransform.position, destinationPositionTransform.position) * 0.2f, 0.6f, 1.4f);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies the start transform 1.2 s later through Invoke by method name, so renaming ApplyStartTransform
    /// breaks this silently.
    /// </summary>
    public void SetStartTransformDelay(Transform position) {

        current = position;
        Invoke("ApplyStartTransform", 1.2f);
    }

    /// <summary>
    /// Like SetStartTransformDelay, this applies the destination through Invoke by method name
    /// after 1.2 s.
    /// </summary>
    public void SetDestinationDelay(Transform position) {

        destination = position;
        Invoke("ApplyDestinationTransform", 1.2f);
    }

    /// <summary>
    /// Same as SetDestinationDelay, but fires after 0.03 s.
    /// </summary>
    public void SetDestinationDelayKosarka(Transform position)
    {

        destination = position;
        Invoke("ApplyDestinationTransform", 0.03f);
    }


    void ApplyStartTransform() {
        SetStartTransform(current);
    }

    void ApplyDestinationTransform() {
        SetDestinationTransform(destination);
    }

    /// <summary>
    /// Only places the pointer and records the start through halperObj; unlike SetStartTransform,
    /// it leaves alpha, sprite and the fade flags as they are. The helper is created once and moved
    /// on later calls.
    /// </summary>
    public void SetStartVector(Vector3 position) {
        Debug.Log("SetStartVector");
        if (HintWihtAssetLIST.instance != null)
        {
            Debug.Log("Knjige_hint");
            if (!once)
            {
                once = true;
            }
        }

        if (halperObj == null) {
            halperObj = new GameObject();
            halperObj.transform.parent = transform.parent;
        }

        transform.position = position;
        startPosition = position;
        halperObj.transform.position = startPosition;
        startPositionTransform = halperObj.transform;
    }

    /// <summary>
    /// startPositionTransform is read for speedMultiply, so a start must be set before this call.
    /// </summary>
    public void SetDestinationVector(Vector3 position) {
        if (halperObj1 == null)
        {
            halperObj1 = new GameObject();
            halperObj1.transform.parent = transform.parent;
        }
        destinationPosition = position;
        halperObj1.transform.position = destinationPosition;
        destinationPositionTransform = halperObj1.transform;
        speedMultiply = Mathf.Clamp(Vector3.Distance(startPositionTransform.position, destinationPositionTransform.position) * 0.2f, 0.6f, 1.4f);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// FindWithTag must find an active object with this tag, because .transform is taken without a
    /// null check. Its click handlers and every Collider on it are enabled before the pointer
    /// starts there.
    /// </summary>
    public void SetStartTransform(string positionObjTag) {
        Debug.Log("SetStartTransformString");
        if (HintWihtAssetLIST.instance != null)
        {
            Debug.Log("Knjige_hint");

            if (!once)
            {
                once = true;
            }
        }
        Transform positionObj = GameObject.FindWithTag(positionObjTag).transform;

        if (positionObj.GetComponent<UIObjectClickEvents>() != null) {
            positionObj.GetComponent<UIObjectClickEvents>().enabled = true;
            Collider[] coll = positionObj.GetComponents<Collider>();
            foreach (Collider c in coll)
            {
                c.enabled = true;
            }
        }

        if (positionObj.GetComponent<ObjectClickEvents>() != null)
        {
            positionObj.GetComponent<ObjectClickEvents>().enabled = true;
            Collider[] coll = positionObj.GetComponents<Collider>();
            foreach (Collider c in coll)
            {
                c.enabled = true;
            }
        }

        Debug.Log("START trazi se objekat sa tagom " + positionObjTag);
        Debug.Log("START pronadjen objekat " + positionObj);
        SetStartTransform(positionObj);

        // For an object with a Boca, the name of its child at index 1 picks the destination tag:
        // Zelena leads to zelena, Narandzasta to narandzasta, and any other name to ljubicasta.
        if (positionObj.GetComponent<Boca>() != null)
        {
            GameObject childOdBoce = positionObj.GetChild(1).gameObject;
            if (childOdBoce.name.Equals("Zelena"))
            {
                SetDestinationTransform("zelena");
            }
            else if (childOdBoce.name.Equals("Narandzasta"))
            {

                SetDestinationTransform("narandzasta");
            }
            else
            {

                SetDestinationTransform("ljubicasta");

            }

        }
    }

    /// <summary>
    /// Arms the one-shot reset that the next SetDestinationTransform(string) applies if the object
    /// it finds has a BocaController.
    /// </summary>
    public void ResetOnDestination(bool b) {
        resetOnDestination = b;
    }

    /// <summary>
    /// Finds the destination by tag and passes its transform to SetDestinationTransform(Transform),
    /// which also activates the pointer.
    /// </summary>
    public void SetDestinationTransform(string positionObjTag)
    {
        Debug.Log("SetStartTransformTraziTag");
        if (HintWihtAssetLIST.instance != null)
        {
            Debug.Log("Knjige_hint");

            if (!once)
            {
                once = true;
            }
        }
        Debug.Log("<><><><><><><> SET DESTINATION TRAZI TAG = " + positionObjTag);

        GameObject positionObj = GameObject.FindWithTag(positionObjTag);

        // Used when no object tagged Empty exists. zelena, ljubicasta and narandzasta are checked
        // in that order, and only the first whose child 0 is active in the hierarchy is handled.
        // Each pair-tagged object whose child 1 has the matching name gets its BocaController
        // reset and its prvaBojaObj sprite cleared, and then the search for the tag runs again.
        if (positionObj == null && positionObjTag.Equals("Empty")) {
            GameObject zelena = GameObject.FindWithTag("zelena");
            GameObject ljubicasta = GameObject.FindWithTag("ljubicasta");
            GameObject narandzasta = GameObject.FindWithTag("narandzasta");

            if (zelena != null && zelena.transform.GetChild(0).gameObject.activeInHierarchy) {
                GameObject[] boce = GameObject.FindGameObjectsWithTag("pair");
                foreach (GameObject b in boce) {
                    if (b.transform.GetChild(1).name.Equals("Zelena")) {
                        b.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                        b.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                    }
                }
                positionObj = GameObject.FindWithTag(positionObjTag);
            } else if (ljubicasta != null && ljubicasta.transform.GetChild(0).gameObject.activeInHierarchy) {
                GameObject[] boce = GameObject.FindGameObjectsWithTag("pair");
                foreach (GameObject b in boce)
                {
                    if (b.transform.GetChild(1).name.Equals("Ljubicasta"))
                    {
                        b.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                        b.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                    }
                }
                positionObj = GameObject.FindWithTag(positionObjTag);
            }
            else if (narandzasta != null && narandzasta.transform.GetChild(0).gameObject.activeInHierarchy)
            {
                GameObject[] boce = GameObject.FindGameObjectsWithTag("pair");
                foreach (GameObject b in boce)
                {
                    if (b.transform.GetChild(1).name.Equals("Narandzasta"))
                    {
                        b.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                        b.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                    }
                }
                positionObj = GameObject.FindWithTag(positionObjTag);
            }
        }

        // Nothing found even after that step: return without changing the destination or
        // activating the pointer.
        if (positionObj == null)
        {
            return;
        }

        Transform posObj = positionObj.transform;

        // On this side only ObjectClickEvents and its colliders are enabled; UIObjectClickEvents
        // is not enabled here.
        if (positionObj.GetComponent<ObjectClickEvents>() != null)
        {
            positionObj.GetComponent<ObjectClickEvents>().enabled = true;
            Collider[] coll = positionObj.GetComponents<Collider>();
            foreach (Collider c in coll)
            {
                c.enabled = true;
            }
        }


        BocaController bc = positionObj.GetComponent<BocaController>();
        // Runs once per ResetOnDestination(true). The found object becomes the static
        // BocaController.selectedBocica before ResetColor, and then the flag is cleared.
        if (resetOnDestination && bc != null) {
            Debug.Log("<><><><><><><> RESETUJE SE BOCA CONTROLLER NADJENOM OBJEKTU");
            BocaController.selectedBocica = positionObj.gameObject;
            bc.ResetColor();
            resetOnDestination = false;
        }

        SetDestinationTransform(posObj);
    }

    /// <summary>
    /// Keeps movement paused for 0.2 s in all: the pressed sprite appears after 0.05 s, and the
    /// pointer may start moving 0.15 s after that.
    /// </summary>
    IEnumerator PressedSprite() {
        corutineStarted = true;
        yield return new WaitForSeconds(0.05f);
        GetComponentInChildren<SpriteRenderer>().sprite = pressedSprite;

        yield return new WaitForSeconds(0.15f);
        corutineStarted = false;
    }

    /// <summary>
    /// Leaves corutineStarted set, because only the end of FadeOut clears it. After a 0.15 s pause
    /// at the target, it starts the fade-out and shows the released sprite.
    /// </summary>
    IEnumerator DestinationDelay()
    {
        corutineStarted = true;
        yield return new WaitForSeconds(0.15f);
        FadeOut = true;
        GetComponentInChildren<SpriteRenderer>().sprite = relesedSprite;
    }



    /// <summary>
    /// Applies the tagged start 0.02 s later through Invoke by method name.
    /// </summary>
    public void SetStartTransformDelay(string positionObjTag) {

        currentString = positionObjTag;
        Invoke("DelayTest", 0.02f);
    }

    /// <summary>
    /// Takes the same steps as SetStartTransform(string), with currentString as the tag, so that
    /// tag must also exist.
    /// </summary>
    void DelayTest() {

        Debug.Log("SetStartTransformString");
        if (HintWihtAssetLIST.instance != null)
        {
            Debug.Log("Knjige_hint");

            if (!once)
            {
                once = true;
            }
        }
        Transform positionObj = GameObject.FindWithTag(currentString).transform;

        if (positionObj.GetComponent<UIObjectClickEvents>() != null)
        {
            positionObj.GetComponent<UIObjectClickEvents>().enabled = true;
            Collider[] coll = positionObj.GetComponents<Collider>();
            foreach (Collider c in coll)
            {
                c.enabled = true;
            }
        }

        if (positionObj.GetComponent<ObjectClickEvents>() != null)
        {
            positionObj.GetComponent<ObjectClickEvents>().enabled = true;
            Collider[] coll = positionObj.GetComponents<Collider>();
            foreach (Collider c in coll)
            {
                c.enabled = true;
            }
        }

        Debug.Log("START trazi se objekat sa tagom " + currentString);
        Debug.Log("START pronadjen objekat " + positionObj);
        SetStartTransform(positionObj);

        if (positionObj.GetComponent<Boca>() != null)
        {
            GameObject childOdBoce = positionObj.GetChild(1).gameObject;
            if (childOdBoce.name.Equals("Zelena"))
            {
                SetDestinationTransform("zelena");
            }
            else if (childOdBoce.name.Equals("Narandzasta"))
            {

                SetDestinationTransform("narandzasta");
            }
            else
            {

                SetDestinationTransform("ljubicasta");

            }

        }
    }

}
