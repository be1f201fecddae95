/*
 * Rotates this object around Z to follow the pointer and can animate it back to identity rotation.
 * Clicked stores the angle between the object's right axis and the pointer, so Presed, called
 * while dragging, keeps that offset instead of snapping. RotationBackToFirstPosition turns on
 * Update's return at 200 degrees per second.
 */
using UnityEngine;

public class GlobusRotaton : MonoBehaviour
{
    private Camera myCam;
    private Vector3 screenPos;
    private float angleOffset = 0f;

    private bool activator;

    private Quaternion targetRotation = Quaternion.identity;

    // Use this for initialization
    void Start()
    {
        myCam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if(activator == true)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, 200f * Time.deltaTime);
        
            if(transform.rotation == targetRotation)
            {
                activator = false;
            }
        }
    }

    public void RotationBackToFirstPosition()
    {
        activator = true;
        transform.GetComponentInChildren<Grinic>().Checker();
    }

    public void Clicked()
    {
        screenPos = myCam.WorldToScreenPoint(transform.position);
        Vector3 vec = Input.mousePosition - screenPos;
        // Clicked must run before Presed, because Presed reuses the screenPos saved here.
        angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(vec.y, vec.x)) * Mathf.Rad2Deg;
    }

    public void Presed()
    {
        Vector3 vec = Input.mousePosition - screenPos;
        float angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);
    }
}
