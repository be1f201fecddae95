/*
 * Returns an object that was placed on a scale. OnTriggerEnter records the last object to enter,
 * and Check schedules Return after timeToReturn seconds. For three known names, Return links the
 * object back to its asset bar item and re-enables its capsule collider. It then re-enables the
 * scale's collider, hides its first three children, deactivates and clears the object, and
 * decrements AssetItemMouseController.counter.
 */
using UnityEngine;

public class Vaga : MonoBehaviour
{
    public GameObject otherObj;
    public AssetBar ab;
    public GameObject[] assets;
    public float timeToReturn = 1f;
    
    public void Check()
    {
        Invoke("Return", timeToReturn);
    }

    void Return()
    {
        // otherObj must have been set by a trigger before Return runs, because .name is read here.
        switch (otherObj.name)
        {

            case "BelaCinijaMove":
                otherObj.GetComponent<AssetItemMouseController>().asset.GetComponent<AssetBarItem>().item = otherObj;
                otherObj.GetComponent<CapsuleCollider>().enabled = true;
                // The SetActive(false) call further down runs after this in the same call, so the
                // object ends up inactive.
                otherObj.SetActive(true);
                break;
            case "CrvenaCinijaMove":
                otherObj.GetComponent<AssetItemMouseController>().asset.GetComponent<AssetBarItem>().item = otherObj;
                otherObj.GetComponent<CapsuleCollider>().enabled = true;
                otherObj.SetActive(true);
                break;
            case "PlavaCinijaMove":
                otherObj.GetComponent<AssetItemMouseController>().asset.GetComponent<AssetBarItem>().item = otherObj;
                otherObj.GetComponent<CapsuleCollider>().enabled = true;
                otherObj.SetActive(true);
                break;
            default:
                Debug.Log("Error");
                break;


        }
        this.GetComponent<BoxCollider>().enabled = true;
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(1).gameObject.SetActive(false);
        this.transform.GetChild(2).gameObject.SetActive(false);
        if (otherObj != null)
            otherObj.SetActive(false);
        // The object is moved to the world origin before the reference is cleared.
        otherObj.transform.position = Vector3.zero;
        otherObj = null;



        AssetItemMouseController.counter--;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only the most recent object to enter the trigger is kept.
        otherObj = other.gameObject;
    }
}
