/*
 * Lets a jar be dragged only along x, with y and z kept. Extra gravity is added every physics
 * step. Once the jar passes left of x 1.2, dragging stops for good and Update lets it move only
 * further left. ChangeSpriteToBroken swaps in the broken sprite, freezes the body and reveals
 * keyObject beside it.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoveJar : MonoBehaviour {

    public UnityEvent onBroken;
	public float minX;
    public float maxX;
    /// <summary>
    /// Smallest x reached, starting from the jar's initial x; once noRight is set, the jar is
    /// pinned to it.
    /// </summary>
    private float left;

    public GameObject keyObject;
    public GameObject destroyedVersion;
    public float height;
    private Rigidbody rigidbody;
    private Vector3 position = new Vector3(2.15F, 0.15F, 0.0F);
	private Vector3 targetPos;
    public Sprite brokenSprite;
    private bool noRight;
    private bool enableDrag;

	// Use this for initialization
	void Start () {
        rigidbody = GetComponent<Rigidbody>();
        enableDrag = true;
		targetPos = transform.localPosition;
        left = transform.position.x;
    }

    private void FixedUpdate()
    {
        // Adds 1.6 times gravity as a force, on top of any built-in gravity; in the default force
        // mode its effect shrinks as mass grows.
        rigidbody.AddForce(Physics.gravity * 1.6F);
    }

    // Update is called once per frame
    void Update () {
        // A hard floor one unit left of minX, whatever the physics does.
        if (transform.position.x < minX - 1) {
			Vector3 pause = transform.position;
			pause.x = minX - 1;
			transform.position = pause;
        }
        if (noRight)
        {
            if (transform.position.x < left)
            {
                left = transform.position.x;
            }

            if (transform.position.x > left)
            {
                Vector3 pause = transform.position;
                pause.x = left;
                transform.position = pause;
            }
         }

        // Fixed world threshold: left of it, dragging ends and any rightward drift is pinned back.
        if (transform.position.x < 1.2F)
        { 
            noRight = true;
            enableDrag = false;
        }
    }

    public void OnObjectPressed()
    {
        Debug.Log("object pressed");
    }

    public void ChangeSpriteToBroken()
    {
        // Destroy takes effect at the end of the frame, after the rest of this method has run.
        Destroy(GetComponent<BoxCollider>());
        onBroken.Invoke();

        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BOTTLE_BREAK);

        GetComponent<SpriteRenderer>().sprite = brokenSprite;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().enabled = false;
        // Clearing the drag event stops further OnObjectDrag calls through ObjectClickEvents.
        GetComponent<ObjectClickEvents>().onDrag = null;
        keyObject.SetActive(true);

        transform.eulerAngles = Vector3.zero;
        transform.localScale = new Vector3(0.9F, 0.9F, 0.9F);
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.23F, transform.position.z);
        // Set after the rotation and scale reset, so the offset is measured in the jar's final
        // local space.
        keyObject.transform.position = transform.TransformPoint(new Vector3(0.268F, 0.079f, 0f));
    }

    public void OnObjectRelesed()
    {
        Debug.Log("object relesed");
    }

    public void OnObjectClick()
    {
        Debug.Log("object click");
    }

    public void OnObjectDrag()
    {
        if (enableDrag)
        {
            // Uses the jar's depth from the camera, so the mouse maps onto the jar's plane.
            float zCoord = transform.position.z - Camera.main.transform.position.z;
            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, zCoord);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);

            Vector3 position = new Vector3(targetPos.x, transform.position.y, transform.position.z);

            // At or below minX this move is still applied, but dragging is switched off
            // permanently; above maxX, x is clamped.
            if (position.x <= minX)
            {
                enableDrag = false;
            }
            else if (position.x >= maxX)
            {
                position = new Vector3(maxX, position.y, position.z);
            }

            transform.position = position;
        }
    }
}
