using UnityEngine;
using UnityEngine.Events;

public class MoveLeftRigth : MonoBehaviour
{
    public float minX;
    public float maxX;
    //trigeruje se kada min i max padne
    public UnityEvent onMinMax;
    //za prevlacenje daske
    private Vector3 targetPos;
    private bool done;
    // Start is called before the first frame update
    void Start()
    {
        targetPos = transform.position;
    }

    /// <summary>
    /// This follows the pointer on x only. At or past minX/maxX the position is clamped, and
    /// onMinMax fires on every call while the pointer stays out there.
    /// </summary>
    public void OnMove()
    {
        //pomera se samo ako nije done
        if (!done)
        {
            //za pomeranje daske ka mishu samo levo i desno
            float dist = transform.position.z - Camera.main.transform.position.z;
            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
            Vector3 posUI = new Vector3(targetPos.x, transform.position.y, transform.position.z);
            //proverava pozicije i hvata kada je unutar opsega
            if (posUI.x <= minX)
            {
                posUI = new Vector3(minX, posUI.y, posUI.z);
                onMinMax.Invoke();
            }
            else if (posUI.x >= maxX)
            {
                posUI = new Vector3(maxX, posUI.y, posUI.z);
                onMinMax.Invoke();
            }
            transform.position = posUI;
        }
    }

    /// <summary>
    /// Locks the object permanently, since nothing resets done.
    /// </summary>
    public void SetDone()
    {
        done = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
