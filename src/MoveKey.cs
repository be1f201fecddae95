/*
 * Lets a key be dragged under the pointer at its own depth. KeyClicked swaps key1 for key2. When
 * the key's trigger meets an object named ArtRoomDoor, it finishes the Level on finish and hides
 * the key.
 */
using UnityEngine;

public class MoveKey : MonoBehaviour
{
    private Vector3 position;
    public GameObject finish;
    public GameObject key1;
    public GameObject key2;
    float distance = 3.1f;
    private static int counter = 0;

    void Start()
    {
    }

    public void Drag()
    {
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, (transform.position.z - Camera.main.transform.position.z));
        Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
        transform.position = objPosition;
        // The scale is set on every drag call and is not restored afterwards.
        transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
    }
     public void KeyClicked()
    { 
        key1.SetActive(false);
        key2.SetActive(true);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ArtRoomDoor")
        {
            finish.GetComponent<Level>().FinishLevel();
            gameObject.SetActive(false);
        }
    }
}
