/*
 * Watches a trigger zone for two objects named otherName1 and otherName2, firing an enter and an
 * exit event for each. In immediate mode, enter events fire on contact and the dot flags record
 * presence, so Update can fire onBothEnter. With onRelese set, entering only records otherObj, and
 * each mouse-up while it is set fires that object's enter event.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerDestination : MonoBehaviour
{
    public string otherName1;
    public string otherName2;
    public bool onRelese;
    public UnityEvent onOtherEnter1;
    public UnityEvent onOtherEnter2;
    public UnityEvent onBothEnter;
    public UnityEvent onOtherExit1;
    public UnityEvent onOtherExit2;
    public GameObject otherObj;
    public bool useOnTriggerStay;

    /// <summary>
    /// Set only in immediate mode, so onBothEnter never fires when onRelese is set.
    /// </summary>
    private bool dot1 = false;
    private bool dot2 = false;
    private bool bothFired = false;

    /// <summary>
    /// Blocks the enter path in OnTriggerStay after any named entry, until an exit clears it.
    /// </summary>
    bool done = false;
    void Update()
    {
        // This fires once each time both are in.
        if(dot1 && dot2 && !bothFired){
            bothFired = true;
            onBothEnter.Invoke();
            Debug.Log("oba su u destinaciji");
        }
        // otherObj is not cleared here, so every further mouse-up while the object stays inside
        // fires its enter event again.
        if(onRelese && Input.GetMouseButtonUp(0)){

            if(otherObj!=null && otherObj.name.Equals(otherName1)){
                onOtherEnter1.Invoke();
            }
            if(otherObj!=null && otherObj.name.Equals(otherName2)){
                onOtherEnter2.Invoke();
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        Debug.Log("trigger enter 3D "+gameObject.name+" "+other.gameObject.name);
        // Names must match exactly. Because of the else-if, an object whose name equals both
        // fields is treated only as the first.
        if(other.gameObject.name.Equals(otherName1)){
            // Holds the most recent named entrant; either object leaving sets it to null, even
            // while the other is still inside.
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onOtherEnter1.Invoke();
                // dot1 and dot2 are cleared on exit, so onBothEnter fires once each time
                // both objects are in.
                dot1 = true;
                done = true;
            }
            
        }

        else if(other.gameObject.name.Equals(otherName2)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onOtherEnter2.Invoke();
                dot2 = true;
                done = true;
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        Debug.Log("Exit");
        if (other.gameObject.name.Equals(otherName1)){
            otherObj = null;
            done = false;
            dot1 = false;
            bothFired = false;
            onOtherExit1.Invoke();
        }
        if (other.gameObject.name.Equals(otherName2)){
            otherObj = null;
            done = false;
            dot2 = false;
            bothFired = false;
            onOtherExit2.Invoke();
        }
    }

    void OnTriggerStay(Collider other) {
        // With done false, every other collider staying in the zone fires the exit events each
        // physics step; a named object staying fires its enter once and sets done.
        if(useOnTriggerStay && !done){
           // otherName1 is checked before otherName2, so an unnamed collider fires onOtherExit1
           // and then onOtherExit2 in the same step.
           if(other.gameObject.name.Equals(otherName1)){
               
                otherObj = other.gameObject;
                onOtherEnter1.Invoke();
                done = true;
           }
           else{
               onOtherExit1.Invoke();
           }
        }
        if(useOnTriggerStay && !done){
           if(other.gameObject.name.Equals(otherName2)){
               
                otherObj = other.gameObject;
                onOtherEnter2.Invoke();
                done = true;
           }
           else{
               onOtherExit2.Invoke();
           }
        }
    }
}
