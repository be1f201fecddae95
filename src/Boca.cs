/*
 * Runs a draggable bottle that moves by pointer deltas while dragged, returns to where it started
 * on release, and hands its idBoce to the controller it was dropped on. Pressed records the
 * pointer's world point, each OnDraging call moves the object by the change since the last point,
 * and Relese passes the id to the controller set through SetEntered before snapping back. Click
 * only selects the bottle when it sits near its start. ProveriGasenjeZaStepNotDone marks hint
 * steps as not done for a bottle's color once no other bottle of that color remains.
 */
using UnityEngine;

public class Boca : MonoBehaviour
{
    public GameObject bocaController;
    // The controller under the bottle while it is dragged; bocaController stays the one that made
    // a mixed bottle.
    private GameObject enteredController;
    private Vector3 startPos;
    public bool entered;
    private Vector3 oldPosition;
    /// <summary>
    /// Static, so one selected bottle is shared by every instance.
    /// </summary>
    public static GameObject selected;
    public int idBoce;

    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;
    }

    public void ResetPosition()
    {
        transform.position = startPos;
    }

    public void Pressed()
    {
        // The z value is the camera-to-object distance, so ScreenToWorldPoint lands on the
        // bottle's own plane.
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, (transform.position.z - Camera.main.transform.position.z));
        oldPosition = Camera.main.ScreenToWorldPoint(mousePosition);      
    }

    public void Relese()
    {
        
        // Both checks are needed because SetEntered can set entered to true with a null
        // controller.
        if(entered && enteredController != null)
        {
            enteredController.GetComponent<BocaController>().SetBoca(idBoce);
            // Cleared after SetBoca so a later release with no new entry does not pass the id
            // again.
            SetEntered(false, null);
        }
        ResetPosition();
    }

    public void Click()
    {
        // The bounds are strict and 0.5 wide on each side: with start (2, 1), a position of (2.3,
        // 0.8) selects and (2.6, 1) does not.
        if (startPos.x + 0.5f > transform.position.x)
            if (startPos.x - 0.5f < transform.position.x) 
                if (startPos.y + 0.5f > transform.position.y)
                    if (startPos.y - 0.5f < transform.position.y)
                    {
                        selected = this.gameObject;
                        // Selecting a bottle also clears BocaController.selectedBocica.
                        BocaController.selectedBocica = null;
                        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
                    }
    }

    public void OnDraging()
    {
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, (transform.position.z - Camera.main.transform.position.z));
        Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
        // Moving by the delta rather than to the pointer keeps the grab offset, and zeroing z
        // keeps the bottle's depth.
        Vector3 delta = objPosition - oldPosition;
        delta.z = 0;
        transform.position += delta;
        oldPosition = objPosition;

        
    }

    public void SetEntered(bool b, GameObject controller)
    {
        entered = b;
        enteredController = controller;
    }
    
    public void ProveriGasenjeZaStepNotDone(Transform bocaZaZatvaranje)
    {
        GameObject[] pairs = GameObject.FindGameObjectsWithTag("pair");
        // The bottle's color is read from the name of its child at index 1.
        string nameForCheck = bocaZaZatvaranje.GetChild(1).name;
        if (HintWithAssets.instance.stepsDone.Length == 0)
            return;
        // When the matching tagged object's first child is active, the steps for that color are
        // left as they are.
        if (nameForCheck.Equals("Zelena"))
        if (GameObject.FindWithTag("zelena").transform.GetChild(0).gameObject.activeInHierarchy == true && nameForCheck.Equals("Zelena"))
           return;
        if (nameForCheck.Equals("Ljubicasta"))
            if (GameObject.FindWithTag("ljubicasta").transform.GetChild(0).gameObject.activeInHierarchy == true)
                return;
        if (nameForCheck.Equals("Narandzasta"))
            if (GameObject.FindWithTag("narandzasta").transform.GetChild(0).gameObject.activeInHierarchy == true)
                return;
        // Any other pair carrying the same color name also leaves the steps untouched.
        foreach (GameObject g in pairs)
        {
            string g2 = g.transform.GetChild(1).name;
            if (g.gameObject != bocaZaZatvaranje.gameObject && g2.Equals(nameForCheck))
                return;
        }
        HintWithAssets.instance.enableCheckSteps = false;
        if (nameForCheck.Equals("Zelena"))
        {
            HintWithAssets.instance.SetStepNotDone(3);
            HintWithAssets.instance.SetStepNotDone(4);
        }else if (nameForCheck.Equals("Narandzasta"))
        {
            HintWithAssets.instance.SetStepNotDone(9);
            HintWithAssets.instance.SetStepNotDone(10);
        }
        else
        {
            HintWithAssets.instance.SetStepNotDone(6);
            HintWithAssets.instance.SetStepNotDone(7);
        }
        HintWithAssets.instance.enableCheckSteps = true;
    }
}
