/*
 * Lets the object be dragged under the mouse at its current distance from the camera, and logs the
 * name of drugaKocka when it enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class TestScript : MonoBehaviour
{
    public GameObject drugaKocka;
    public float maxX;
    public float minX;
    private void Awake()
    {

        
    }

    private void Start()
    {
        Debug.Log(drugaKocka.transform.position);
    }

    void OnMouseDrag()
    {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 targetPosition = Camera.main.ScreenToWorldPoint(mousePos);
        transform.position = targetPosition;
	

    }

    void OnTriggerEnter(Collider other)
    {
        // Without braces, the if guards only the log line below.
        if (other.gameObject==drugaKocka)
        Debug.Log(other.gameObject.name);
    }
    
}
