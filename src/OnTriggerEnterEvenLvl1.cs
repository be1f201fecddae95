using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Fires onOtherEnter when an object whose name equals otherName reaches this trigger, either on
/// contact or, with onRelese, on mouse release.
/// </summary>
public class OnTriggerEnterEvenLvl1 : MonoBehaviour
{

    //Deklaracija
	public string otherName;
	public bool onRelese;
	public UnityEvent onOtherEnter;
	public UnityEvent onOtherExit;

    public GameObject otherObj;
    public bool useOnTriggerStay;
    
    bool done;
	
	void Update ()
	{
	    
		// With onRelese, the enter event waits until the button is released while the target still
		// overlaps.
		if (onRelese && Input.GetMouseButtonUp(0) &&  otherObj!=null)
		{
		    if(otherObj.name.Equals(otherName)){
                done = true;
			    onOtherEnter.Invoke();
		    }
		}
	}

	void OnTriggerEnter(Collider other)
	{


        //Ako se sudara sa nekim objektom pa je taj objekt toliko jednak imenu koje se nalazi u stringu otherName
        //pozvace se nekakva akcija

        if (other.gameObject.name.Equals (otherName)) {
			
                otherObj = other.gameObject;


            // The 3D path tolerates a missing drag controller; the 2D path below assumes it
            // exists.
            if (otherObj.GetComponent<AssetItemMouseControllerLvl1>() != null)
            {
                otherObj.GetComponent<AssetItemMouseControllerLvl1>().enterInDestination = true;
            }
            
            


			if (!onRelese){
                Debug.Log("upala");
                onOtherEnter.Invoke();
				done = true;
			}
			
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{

        //Ako se sudara sa nekim objektom pa je taj objekt toliko jednak imenu koje se nalazi u stringu otherName
        //pozvace se nekakva akcija

        if (other.gameObject.name.Equals(otherName))
		{
			otherObj = other.gameObject;
			otherObj.GetComponent<AssetItemMouseControllerLvl1> ().enterInDestination = true;
			if (!onRelese) {
				onOtherEnter.Invoke ();
                done = true;
            }
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.name.Equals(otherName)) {
			otherObj = null;
			if (other.GetComponent<AssetItemMouseControllerLvl1> () != null)
				other.GetComponent<AssetItemMouseControllerLvl1> ().enterInDestination = false;
			done = false;
			onOtherExit.Invoke ();
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name.Equals(otherName)) {
			otherObj = null;
			
            if (other.GetComponent<AssetItemMouseControllerLvl1> ()!= null)
				other.GetComponent<AssetItemMouseControllerLvl1> ().enterInDestination = false;
            // Clearing done lets OnTriggerStay fire again after the object leaves.
            done = false;
			onOtherExit.Invoke ();
		}
	}

	void OnTriggerStay (Collider other)
	{
		if (useOnTriggerStay){
			// done stops OnTriggerStay from invoking every physics step once entry has been
			// handled.
			if (!done){
				if (other.gameObject.name.Equals(otherName))
				{
					otherObj = other.gameObject;
					onOtherEnter.Invoke();
					done = true;
				}
				else
				{
					onOtherExit.Invoke();
				}
			}
		}
	}
}
