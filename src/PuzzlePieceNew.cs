using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Newer piece type. Drag, release and rotation are forwarded to parentPiece, so the topmost piece
/// owns the movement of a connected group.
/// </summary>
public class PuzzlePieceNew : MonoBehaviour
{
    public BoxCollider bc;
	public UnityEvent onRotatePlaySound;
    public UnityEvent onConnectOnRightPosition;
    //red u level
    //0 je prvi po redu
    //1 je drugi
    //3 je zadnji
    //-1 ne mora po redu da se slaze
    public int order;
    //Counter i Correct place moraju da se podese u inspektoru
    //counter je prazan objekat ispod puzzle komada
    public GameObject counter;
    //counter i correctplace se podesavaju u insektoru
    public GameObject correctPlace;
    //da li ima rotaciju 
    public bool rotateOnClick;
    //da li mora da bude na correct place kada se otpusti
    public bool connectOnRelese;

    //Proverava tajming za rotaciju
    [SerializeField]
    public float maxMoveForRotation;
    //max vreme za odabiranje rotacije
    [SerializeField]
    public float maxTimeForRotation;

    //granice u koje se komadi pomeraju
    public float xMax;
    public float xMin;
    public float yMax;
    public float yMin;

    //razlika ako se rotiraju komadi
    //za x da bi ostao u granicama polja za igranje
    public float xMaxMinRoationDiference;
    public float yMaxMinRoationDiference;
    //za proveru da li je dobra rotacija
    //ako je 0 rotacija je dobra inace nije
    public int rotation;

    public int spriteToFrontOnPressed;

    //desava se kada se izvori sve dobro
    [SerializeField]
    public UnityEvent onCorrectPlace;

    //to jest pojedinacni delovi
    //deo koji je aktivan a pojedinacni deo sa very loud strain je parent dela koji je aktivan
    //svi delovi ispod aktivnog ce imati referencu ka ovom delu
    //kada se odkaci prosledjuje se referenca
    public GameObject parentPiece;
    //da bi bilo jednostavnije identifikovanje kada je element parent od svih ostalih
    //kada se rotira treba da se svi rotiraju zajedno sa parent objektu
    public GameObject[] nearPieces;
    /// <summary>
    /// Static field, so only one piece at a time is recorded as selected across the whole scene.
    /// </summary>
    public static GameObject selected;

    private bool enterdToCorrectPlace;

    public List<GameObject> connectedPieces;

    //PRIVATNE PROMENLJIVE \/
    private List<Collider> triggers;
    //za proveru vremena za rotaciju
    private float timePressed;
    //za proveru pozicije da se ne pomera
    //kada treba da se rotira
    private Vector3 pressedPosition;
    //za draging
    private Vector3 oldPosition;
    private bool wallHited;
    private bool connected;
    private bool done;

    public UnityEvent OnCorrectRotation;
    public UnityEvent OnIncorrectRotation;

    void Start()
    {
        connectedPieces = new List<GameObject>();
        triggers = new List<Collider>();
        //uzima dete koje ima trigere
        Collider[] triggerList = GetComponentsInChildren<Collider>();
        foreach (Collider g in triggerList)
        {
            if (g.isTrigger)
            {
                triggers.Add(g);
            }
        }
        // This reports the starting orientation so indicators show it before the first tap.
        if (rotation == 0)
		{//vikni za rotaciju 
            OnCorrectRotation.Invoke();
		}
        else
		{//vikni za neispravnu rotaciju
            OnIncorrectRotation.Invoke();
		}
    }

    public void TurnColliderOn()
    {
        bc.enabled = true;
    }

    public void Pressed()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_HOLD);

        //parent je postavljen znaci da je level resen parent je glavni element
        //nema potrebe da bude drugi elementi ovde
        if (parentPiece == null)
        {
            transform.parent.GetComponent<ObjectFunctions>().SpriteOrderGameObject(gameObject);
            transform.parent.GetComponent<ObjectFunctions>().SpriteOrderPlus(spriteToFrontOnPressed);
            selected = gameObject;
            timePressed = Time.time;
            pressedPosition = transform.position;
            Vector3 mousePos3D = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            oldPosition = Camera.main.ScreenToWorldPoint(mousePos3D);
        }
        else
        {
            parentPiece.GetComponent<PuzzlePieceNew>().Pressed();
        }
    }
    public void Draging()
    {
        //u slucaju da nije ceo level zavrsen
        if (parentPiece == null)
        {
            //radi drag-a i wall checking
            Vector3 mousePos3D = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            //u world point
            Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos3D);
            // Movement is a delta between pointer positions, not a jump to the pointer, so the
            // grab offset is kept. The z value is fixed at 8.
            Vector3 destinyPoint = transform.position - (oldPosition - pos);
            destinyPoint.z = 8;
            // After a wall hit, movement pauses until the pointer comes back inside the bounds.
            // Re-basing oldPosition then avoids a jump.
            if (wallHited)
            {
                Vector3 posUI = transform.parent.InverseTransformPoint(pos);
                if (posUI.x < xMax && posUI.x > xMin && posUI.y < yMax && posUI.y > yMin)
                {
                    wallHited = false;
                    oldPosition = transform.position;
                }
            }
            else
            {
                Vector3 puzzlePieceWallPos = transform.parent.InverseTransformPoint(destinyPoint);
                // Clamping in local space keeps the piece inside xMin..xMax and yMin..yMax.
                puzzlePieceWallPos.x = Mathf.Clamp(puzzlePieceWallPos.x, xMin, xMax);
                puzzlePieceWallPos.y = Mathf.Clamp(puzzlePieceWallPos.y, yMin, yMax);
                transform.localPosition = puzzlePieceWallPos;
                oldPosition = pos;
            }
        }
        else if (connected)
        {
            parentPiece.GetComponent<PuzzlePieceNew>().Draging();
        }
    }
    public void Relese()
    {
        if (parentPiece == null)
        {
            //parent je postavljen znaci da je level resen parent je glavni element
            //nema potrebe da bude drugi elementi
            transform.parent.GetComponent<ObjectFunctions>().SpriteOrderMinus(spriteToFrontOnPressed);

            //proverava tajming i rotira
            float TimeSpend = Time.time - timePressed;
            if (rotateOnClick)
            {
                if (CheckPositionChanged() || TimeSpend < maxTimeForRotation)
                {
                    RotateOnCLick();
                }
            }
            //onCorrectPlace je Unity Event koji daje korisnik
            if (connectOnRelese && CheckRotation() && CheckOrder() && enterdToCorrectPlace && !done)
            {
                //uspesno resen level
                Debug.Log(">>>>>CORRECT PLACE " + gameObject.name);
                // Level 49 skips the achievement sound.
                if (LevelController.currentLevelID != 49)
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
                }
                onCorrectPlace.Invoke();
            }
			if (!connectOnRelese)
			{
				selected = null;
			}
			if (!enterdToCorrectPlace)
			{
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
			}
        }
        else
        {
            // A child marks itself connected so that later drags are forwarded to its parent.
            connected = true;
            parentPiece.GetComponent<PuzzlePieceNew>().Relese();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == correctPlace)
        {
            enterdToCorrectPlace = false;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject == correctPlace)
        {
            enterdToCorrectPlace = true;
            if (!connectOnRelese)
            {
                Entered();
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == correctPlace)
        {
            enterdToCorrectPlace = true;
            //odmah se upali ne mora da se spusti
            //pokusici slagalice je zbog toga
            if (!connectOnRelese)
            {
                Entered();
            }
        }
    }
    //potrebno za dobar tajming i kocke ne mogu da predju jedna kroz drugu.
    private void Entered()
    {
        // The done flag makes this fire only once. Children of connectedPieces get their own
        // onCorrectPlace, and only a root piece invokes its own.
        if (CheckRotation() && CheckOrder() && !done)
        {
            done = true;
            onConnectOnRightPosition.Invoke();
            foreach (var item in connectedPieces)
			{
				item.GetComponent<PuzzlePieceNew>().onCorrectPlace.Invoke();
			}
            if (parentPiece == null)
            {
                onCorrectPlace.Invoke();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            }
        }
    }
    private void RotateOnCLick()
    {
        onRotatePlaySound.Invoke();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        if (connectedPieces.Count == 0)
        {
            // Unlike PuzzlePiece, this rotates by -90 degrees, and only while no pieces are
            // attached. The bounds widen on every turn and are never narrowed back.
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - 90);
            rotation++;
            //ove granice treba da se uvecaju jer je
            //promenjen drugi roteatate ako je rotation razlicit od nule
            xMax += xMaxMinRoationDiference;
			xMin -= xMaxMinRoationDiference;
			yMax += yMaxMinRoationDiference;
			yMin -= yMaxMinRoationDiference;
            if (rotation > 3)
            {
                rotation = 0;
            }
            if (rotation == 0)
            {
                OnCorrectRotation.Invoke();
            }
			else
			{
				OnIncorrectRotation.Invoke();
			}
		}
    }
    public void SetRotateOnClick(bool b)
    {
        rotateOnClick = b;
    }
    //check za unity event
    private bool CheckRotation()
    {
        if (rotateOnClick && rotation == 0)
        {//ima rotaciju i rotacija je 0 to jest ispravna
         //ima rotaciju
            Debug.Log("CHECK ROTATION rotacija dobra " + gameObject.name);
            return true;
        }
        else if (!rotateOnClick)
        {//ako nema rotaciju sve oke
            return true;
        }
        return false;
    }
    //za liste da li je proso hronoloski ispravan broj
    private bool CheckOrder()
    {
        // This uses >=, so a piece whose turn has passed still counts as in order, unlike
        // PuzzlePiece.
        if (order != -1 && counter.GetComponent<Counter>().counter >= order)//redosled prolaska
        {//ide po redu i counter je isti kao order
            return true;
        }
        else if (order == -1)
        {
            return true;
        }

        return false;
    }
    //za proveru da li se pomerilo ako je samo minimalno pomereno 
    private bool CheckPositionChanged()
    {

        if (pressedPosition.x < transform.position.x + maxMoveForRotation && pressedPosition.x > transform.position.x - maxMoveForRotation)
        {//max x
         //min x
            if (pressedPosition.y < transform.position.y + maxMoveForRotation && pressedPosition.y > transform.position.y - maxMoveForRotation)
            {//max y <<< >>> min
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Svi kolajderi se ugase jer ovaj deo sistema zbog toga da neki ne zivi vecno
    /// </summary>
    public void DisableAllColliders()
    {
        Collider[] cc = GetComponents<Collider>();
        foreach (var item in cc)
        {
            item.enabled = false;
        }
        Transform child = transform.GetChild(0);
        Collider[] childCollider = child.GetComponentsInChildren<Collider>();
        foreach (Collider col in childCollider)
        {
            col.enabled = false;
        }
    }
    private void EnableTriggers(bool b)
    {
        foreach (Collider tr in triggers)
        {
            tr.enabled = b;
        }
    }
    /// <summary>
    /// Every persistent listener except index 4 is muted, then the event is invoked, so only
    /// listener 4 runs. Afterwards 4 is turned off and the others are set back to RuntimeOnly.
    /// </summary>
    public void AddToSubPiecesList(GameObject obj)
    {
        //da dodaje na listu
        connectedPieces.Add(obj);
        //pozove se event da na onCorretPlace event poziva se Connect Child
        UnityEvent objUnityEvent = obj.GetComponent<PuzzlePieceNew>().onCorrectPlace;
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
        for (int i = 0; i < objUnityEvent.GetPersistentEventCount(); i++)
        {
            if (i != 4)
            {
                objUnityEvent.SetPersistentListenerState(i, UnityEventCallState.Off);
            }
        }
        objUnityEvent.Invoke();
        objUnityEvent.SetPersistentListenerState(4, UnityEventCallState.Off);
        for (int i = 0; i < objUnityEvent.GetPersistentEventCount(); i++)
        {
            if (i != 4)
            {
                objUnityEvent.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
            }
        }
    }
    /// <summary>
    /// The wall hit is forwarded to the root. The current local position becomes the new limit, so
    /// the group cannot go further in that direction.
    /// </summary>
    public void HitWallUp()
    {
        if (parentPiece != null)
        {
            parentPiece.GetComponent<PuzzlePieceNew>().HitWallUp();
        }
        else
        {
            Debug.Log(gameObject.name + " hit wall up ");
            yMax = transform.localPosition.y;
			Debug.Log("rotation =" + rotation + " ymax = " + yMax);
            wallHited = true;
        }

    }
    public void HitWallRight()
    {
        if (parentPiece != null)
        {
            parentPiece.GetComponent<PuzzlePieceNew>().HitWallRight();
        }
        else
        {
            Debug.Log(gameObject.name + " hit wall right ");
            xMax = transform.localPosition.x;
			Debug.Log("rotation =" + rotation + " xMax = " + xMax);
            wallHited = true;
        }
    }
    public void HitWallDown()
    {
        if (parentPiece != null)
        {
            parentPiece.GetComponent<PuzzlePieceNew>().HitWallDown();
        }
        else
        {
            Debug.Log(gameObject.name + " hit wall down ");
            yMin = transform.localPosition.y;
			Debug.Log("rotation =" + rotation + " yMin = " + yMin);
            wallHited = true;
        }
    }
    public void HitWallLeft()
    {
        if (parentPiece != null)
        {
            parentPiece.GetComponent<PuzzlePieceNew>().HitWallLeft();
        }
        else
        {
            Debug.Log(gameObject.name + " hit wall left ");
            xMin = transform.localPosition.x;
			Debug.Log("rotation =" + rotation + " xMin = " + xMin);
            wallHited = true;
        }
    }
}
