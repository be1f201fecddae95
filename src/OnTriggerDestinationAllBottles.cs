/*
 * Watches a trigger zone for three bottles named crvena, plava and zuta, and activates the object
 * for the mixed colour once two different bottles have entered. Each immediate-mode entry fires
 * its enter event, sets that bottle's flag and calls checkCorrect, which activates the object for
 * a matching pair and clears the pair's flags. Exits fire events and clear otherObj and done, but
 * leave the flags unchanged. Update is empty, so with onRelese set, entries only record otherObj.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerDestinationAllBottles : MonoBehaviour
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
    /// The flags persist after a bottle leaves; only a completed pair clears them. For example, if
    /// red enters and leaves and then yellow enters, the orange object still activates.
    /// </summary>
    private bool crvenaBool=false;
    private bool plavaBool=false;
    private bool zutaBool=false;

    public GameObject narandzasta;
    public GameObject ljubicasta;
    public GameObject zelena;

    /// <summary>
    /// Shared by all three bottles: any entry sets it and any exit clears it.
    /// </summary>
    private bool done=false;

    void Update()
    {
        
    }

    /// <summary>
    /// The three checks are separate ifs, but checkCorrect runs after every entry, so at most two
    /// flags are set when it runs. For example, red then yellow activates narandzasta and clears
    /// both; a later blue entry sets only plavaBool.
    /// </summary>
    private void checkCorrect(){
        
        if(crvenaBool && zutaBool){
            onTwoEnter.Invoke();
            // onTwoEnter fires even if the object is already active.
            narandzasta.SetActive(true);
            crvenaBool = false;
            zutaBool = false;
            Debug.Log("narandzasta");
        }
        if(crvenaBool && plavaBool){
            onTwoEnter.Invoke();
            ljubicasta.SetActive(true);
            crvenaBool = false;
            plavaBool = false;
            Debug.Log("ljubicasta");
        }
        if(plavaBool && zutaBool){
            onTwoEnter.Invoke();
            zelena.SetActive(true);
            plavaBool = false;
            zutaBool = false;
            Debug.Log("zelena");
        }
    }
    void ResetBools(){
        if(zutaBool){
            zutaBool = false;
        }
        if(crvenaBool=true){
            crvenaBool = false;
        }
        if(plavaBool=true){
            plavaBool = false;
        }
    }


    void OnTriggerEnter(Collider other) {
        Debug.Log("trigger enter 3D "+gameObject.name+" "+other.gameObject.name);
        // With onRelese set, a matching bottle is only recorded in otherObj, and its flag stays
        // unchanged.
        if(other.gameObject.name.Equals(crvena)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onCrvenaEnter.Invoke();
                crvenaBool = true;
                Debug.Log("crvena bool u enter"+crvenaBool);
                done = true;
                
                checkCorrect();
            }
            
        }
        else if(other.gameObject.name.Equals(plava)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onPlavaEnter.Invoke();
                plavaBool = true;
                Debug.Log("plava bool "+plavaBool);
                done = true;
                checkCorrect();
            }
            
        }
        else if(other.gameObject.name.Equals(zuta)){
            otherObj = other.gameObject;
            if(!onRelese){
               Debug.Log("upala");
                onZutaEnter.Invoke();
                zutaBool = true;
                Debug.Log("zuta bool "+zutaBool);

                done = true;
                checkCorrect();
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        Debug.Log("Exit");
        // Independent ifs, so an object whose name matches several fields fires each of their exit
        // events.
        if (other.gameObject.name.Equals(plava)){
            otherObj = null;
            done = false;
            onPlavaExit.Invoke();
        }
        if (other.gameObject.name.Equals(crvena)){
            otherObj = null;
            done = false;
            onCrvenaExit.Invoke();
        }
        if (other.gameObject.name.Equals(zuta)){
            otherObj = null;
            done = false;
            onZutaExit.Invoke();
        }
    }

    /// <summary>
    /// Each stay block fires the exit event of its colour for any collider that is not that colour,
    /// every physics step while done is false; a bottle staying fires its enter once and sets done.
    /// </summary>
    void OnTriggerStay(Collider other) {
        if(useOnTriggerStay && !done){
           // Blue is tested before yellow and red, so a red bottle staying while done is false
           // first fires onPlavaExit and onZutaExit, then onCrvenaEnter.
           if(other.gameObject.name.Equals(plava)){
               
                otherObj = other.gameObject;
                onPlavaEnter.Invoke();
                done = true;
           }
           else{
               onPlavaExit.Invoke();
           }
        }
        if(useOnTriggerStay && !done){
           if(other.gameObject.name.Equals(zuta)){
               
                otherObj = other.gameObject;
                onZutaEnter.Invoke();
                done = true;
           }
           else{
               onZutaExit.Invoke();
           }
        }
        if(useOnTriggerStay && !done){
           if(other.gameObject.name.Equals(crvena)){
               
                otherObj = other.gameObject;
                onCrvenaEnter.Invoke();
                done = true;
           }
           else{
               onCrvenaExit.Invoke();
           }
        }
    }
    
}
