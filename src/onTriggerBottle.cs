/*
 * Watches a trigger zone for three bottles named crvena, plava and zuta, and activates the object
 * for a mixed colour once two colour flags are set. Bottle entry fires an enter event, either on
 * contact or on the next mouse-up, and then calls checkCorrect. The flags change only through the
 * public setters and ResetBools, never on entry or exit. After a mix, otherObj and all three flags
 * are cleared.
 */
using UnityEngine;
using UnityEngine.Events;

public class onTriggerBottle : MonoBehaviour
{
    public string crvena;
    public string plava;
    public string zuta;
    
    public bool onRelese;
    
    public UnityEvent onCrvenaEnter;
    public UnityEvent onPlavaEnter;
    public UnityEvent onZutaEnter;
    public UnityEvent onTwoEnter;
    
    public UnityEvent onCrvenaExit;
    public UnityEvent onPlavaExit;
    public UnityEvent onZutaExit;
    
    public GameObject otherObj;
    public bool useOnTriggerStay;

    /// <summary>
    /// Never set by the trigger methods; set only by setZutaBool, setCrvenaBool and setPlavaBool.
    /// </summary>
    private bool crvenaBool=false;
    private bool plavaBool=false;
    private bool zutaBool=false;

    public GameObject narandzasta;
    public GameObject ljubicasta;
    public GameObject zelena;


    void Update()
    {
        // While a bottle stays in the zone, each mouse-up fires its enter event again, until a
        // completed mix clears otherObj.
        if(onRelese && Input.GetMouseButtonUp(0)){
            if(otherObj!=null && otherObj.name.Equals(crvena)){
                onCrvenaEnter.Invoke();
                checkCorrect();
                Debug.Log("crvena enter");
                Debug.Log("crvena value update "+crvenaBool);
            }
            else if(otherObj!=null && otherObj.name.Equals(plava)){
                onPlavaEnter.Invoke();
                checkCorrect();
                Debug.Log("plava enter");
                Debug.Log("plava value update "+plavaBool);
            }
            else if(otherObj!=null && otherObj.name.Equals(zuta)){
                onZutaEnter.Invoke();
                checkCorrect();
                Debug.Log("zuta enter");
                Debug.Log("zuta value update "+zutaBool);
                
            }
        }
    }

    private void checkCorrect(){
        
        // Checks are in priority order. If all three flags are set, only narandzasta activates,
        // and ResetBools clears every flag, including the unused one.
        if(crvenaBool && zutaBool){
            onTwoEnter.Invoke();
            narandzasta.SetActive(true);
            Debug.Log("narandzasta");
            otherObj = null;
            ResetBools();
        }
        else if(crvenaBool && plavaBool){
            onTwoEnter.Invoke();
            ljubicasta.SetActive(true);
            Debug.Log("ljubicasta");
            otherObj = null;
            ResetBools();
        }
        else if(plavaBool && zutaBool){
            onTwoEnter.Invoke();
            zelena.SetActive(true);
            Debug.Log("zelena");
            otherObj = null;
            ResetBools();
        }
    }

    /// <summary>
    /// Clears all three flags whatever their state.
    /// </summary>
    public void ResetBools(){
        Debug.Log("Reset Bools");
        if(zutaBool){
            zutaBool = false;
        }
        if(crvenaBool){
            crvenaBool = false;
        }
        if(plavaBool){
            plavaBool = false;
        }
    }

    public void setZutaBool(bool b){
        zutaBool = b;
    }
    public void setCrvenaBool(bool b){
        crvenaBool = b;
    }
    public void setPlavaBool(bool b){
        plavaBool = b;
    }


    void OnTriggerEnter(Collider other) {
        Debug.Log("trigger enter 3D "+gameObject.name+" "+other.gameObject.name);
        if(other.gameObject.name.Equals(crvena)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                // Enter fires before checkCorrect, so a listener that calls a setter on this
                // component affects the same check.
                onCrvenaEnter.Invoke();
                Debug.Log("crvena bool u enter"+crvenaBool);
                checkCorrect();
            }
            
        }
        else if(other.gameObject.name.Equals(plava)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onPlavaEnter.Invoke();
                Debug.Log("plava bool "+plavaBool);
                 checkCorrect();
            }
            
        }
        else if(other.gameObject.name.Equals(zuta)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onZutaEnter.Invoke();
                Debug.Log("zuta bool "+zutaBool);
                checkCorrect();
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        Debug.Log("Exit");
        // Any named bottle leaving clears otherObj, even if a different bottle is the one it
        // holds.
        if (other.gameObject.name.Equals(plava)){
            otherObj = null;
            onPlavaExit.Invoke();
        }
        if (other.gameObject.name.Equals(crvena)){
            otherObj = null;
            onCrvenaExit.Invoke();
        }
        if (other.gameObject.name.Equals(zuta)){
            otherObj = null;
            onZutaExit.Invoke();
        }
    }

    
    
}
