/*
 * Controls one bar slot: pressing, selecting, dragging its item onto the scene or along the bar,
 * releasing, and merging with a partner item. Start adds a highlight background from
 * LevelController.SelectStatePrefab beside the slot and derives on and off colours from it.
 * DragOnScene compares the pointer x with maxRight. Left of it, SetForDraging starts a scene drag
 * and Update grows the item to sceneScale. Right of it, vertical movement starts a drag within the
 * bar. Relesed first tries a merge, then a destination hand-off, then a return to the bar, and
 * clears the drag flags. Selection is shared through AssetBar.selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AssetBarItem : MonoBehaviour {

	public UnityEvent MergeAssets;
	public GameObject item;
	public GameObject backgroundColor;//Svaki asset koji se pojavi na dnu ima  ono kao pozadinu koja se oboji na drugu boju da vidi se da je selektovanije
	public bool showedOnScene;
	public bool returnToAssetsOnRelese;
	public bool stayOpenAfterDestinationRelese;
	public bool sameTimeWithMinigame;
	public bool showOnAssetbar;
	/// <summary>
	/// Read as pairs: entry i is a merge partner, and entry i+1 is the object that
	/// AssetBar.MergeAssets shows in its place.
	/// </summary>
	public GameObject[] connectWithOtherAsset;
	/// <summary>
	/// These are static, so every item shares them and each Start or DragOnScene overwrites them.
	/// </summary>
	public static float pomerajULevo;
	public static float maxRight;
	public static float pomerajGoreDole;

	bool draging;//da li je odvucen asset na pozornicu(target block)
	bool dragingInAssets;//da li se mrda asset po (asset bar)
	bool dragOut;//moze da se desi da se draguje asset po target blocku(pozornici) i da izadje preko maxx-a ali nije izbacen van targeta u tom slucaju je false, ako je van targeta i vuce ga po targetu jer se nalazi van je true

	/// <summary>
	/// Holds the index of the overlapping partner in connectWithOtherAsset, or -1 when none; it is
	/// set by the trigger callbacks.
	/// </summary>
	int enterToOtherAssetIndex;
	bool enterToDestination;
	Vector3 pressedPosition;
	public Vector3 sceneScale;
	public Vector3 startOutScale;
	Vector3 scaleMovePosition;
	/// <summary>
	/// Tracks the growth animation. It rises by 0.005 per frame and ends at 0.2.
	/// </summary>
	float scale;
	public bool scaleUp;
	bool stop;
	int layerOrder;
	Color on, off;

	/// <summary>
	/// The item's own sorting order, saved in Pressed and restored in Relesed.
	/// </summary>
	int sortingOrderItem;

	void Awake(){
		GetComponent<FadeInImage> ().FadeIn ();
	
	}

	void Start () {
		GameObject newItem = Instantiate (LevelController.instance.SelectStatePrefab, Vector3.zero, transform.rotation);
		// Makes the background a sibling at the slot's origin, so the slot itself can move while
		// the background stays.
		newItem.transform.parent = this.transform.parent;
		newItem.transform.localPosition = Vector3.zero;
		backgroundColor = newItem;
		scaleMovePosition = transform.position;
		Color temp = backgroundColor.GetComponent<Image>().color;
		on = new Color(temp.r,temp.g, temp.b,0.6f);
		off = temp;

		backgroundColor.GetComponent<Image>().color = off;

		pomerajGoreDole = 0.3f;
		pomerajULevo = 0.1f;
		enterToOtherAssetIndex = -1;

		Vector3 rightsSet;
		// The right boundary is set at 90% of screen width unless showOnAssetbar is set; depth 8
		// is measured from the camera.
		if (!showOnAssetbar) {
			rightsSet = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.9f, Screen.height, 8));
		} else {
			rightsSet = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 8));
		}
		maxRight = rightsSet.x;

		if (item.GetComponent<AssetItemMouseController> ().orderForDestination2 == 0) {
			item.GetComponent<AssetItemMouseController> ().orderForDestination2 = -1;
		}

	}

	void Update(){

		// Growth phase: the item's controller has dragging off, and the item chases the pointer.
		// Vector3.Lerp clamps t, so scale*8 reaches full sceneScale at scale 0.125 (25 frames),
		// while the phase lasts 40 frames.
		if (scaleUp && !stop) {
						if (scale < 0.2f) {
								showedOnScene = true;
				item.GetComponent<AssetItemMouseController>().setDraging(false);
                // The depth is 8 minus camera z, so a camera looking along +z maps the pointer to
                // world z 8.
                Vector3 address = new Vector3 (Input.mousePosition.x,Input.mousePosition.y, 8 - Camera.main.transform.position.z);
       		    Vector3 dirAddress = Camera.main.ScreenToWorldPoint (address);
				
				
				Vector3 localAddress = item.transform.parent.InverseTransformPoint(dirAddress);
		
				// Outside the FieldOfMove area, neither the target nor scale advances, so growth
				// pauses while the item keeps easing toward the last valid point.
				if (item.GetComponent<FieldOfMove>()!=null && item.GetComponent<FieldOfMove>().IsInTheFieldWithException(localAddress)){
								scaleMovePosition = dirAddress;
								item.transform.localScale=Vector3.Lerp(startOutScale,sceneScale,scale*8);
				
								scale+=0.005f;
				} else if (item.GetComponent<FieldOfMove>()==null){
					scaleMovePosition=dirAddress;
					item.transform.localScale=Vector3.Lerp(startOutScale,sceneScale,scale*8);
					scale+=0.005f;
						}
                
				

								item.transform.position = Vector3.Lerp (item.transform.position, scaleMovePosition, scale);
						} else if (!stop) {
								// The phase ends by snapping to full scale and handing dragging
								// back to the item's controller.
								scale = 0;
								item.transform.localScale = sceneScale;
								scaleUp = false;
				item.GetComponent<AssetItemMouseController>().setDraging(true);
			    }
		}
	}

	public void TurnOffBackgroundColor(){
		backgroundColor.GetComponent<Image>().color = off;

	}
	
	public void Pressed()
	{

		if (item.GetComponent<SpriteRenderer> () != null) {
			sortingOrderItem=item.GetComponent<SpriteRenderer>().sortingOrder;
			// Draws the held item above others; the original order comes back on release.
			item.GetComponent<SpriteRenderer>().sortingOrder=8;
		}


        TouchController.zoomEnabled = false;
        Debug.Log("zoomEnabled=" + TouchController.zoomEnabled);

		// Any open minigame is closed unless this item may be used alongside it.
		if (BackgroundController.instance.opened != null && !sameTimeWithMinigame) {
			BackgroundController.instance.CloseOpenedMiniGame();
		}

		Vector3 address = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8 - Camera.main.transform.position.z);
		Vector3 dirAddress = Camera.main.ScreenToWorldPoint (address);
		pressedPosition = dirAddress;
	}

	public void Select(){
		if (!dragingInAssets) {
				// Tapping the item that is already selected hides its item and clears the
				// selection.
				if (AssetBar.selected == this.gameObject) {
						showedOnScene=false;
						item.SetActive(false);
		

						ResetPosition ();
						backgroundColor.GetComponent<Image>().color=off;
						AssetBar.selected = null;



            TouchController.zoomEnabled = true;
            Debug.Log("zoomEnabled=" + TouchController.zoomEnabled);
				} else {

						if (AssetBar.selected != null) {
						// Tap-merging works only while the selected item is not on the scene. This
						// slot acts as asset1, so the merged object takes this slot's place.
						if(!AssetBar.selected.GetComponent<AssetBarItem>().showedOnScene){
						for (int i = 0; i < connectWithOtherAsset.Length; i++) {
							if (connectWithOtherAsset [i] == AssetBar.selected) {
									SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
									Debug.Log("spaja se sa drugim assetom");
									MergeAssets.Invoke();
									AssetBar.MergeAssets(this.transform.gameObject,connectWithOtherAsset[i].transform.gameObject,connectWithOtherAsset[i+1]);

								return;
							}

						}
							AssetBar.selected.GetComponent<AssetBarItem> ().Deactivate ();}
						else{
						AssetBar.selected.GetComponent<AssetBarItem> ().Deactivate ();
						}
						} else if (BackgroundController.instance.opened != null && !sameTimeWithMinigame) {

							BackgroundController.instance.CloseOpenedObject ();
							return;
						}

						AssetBar.selected = this.gameObject;

						backgroundColor.GetComponent<Image>().color=on;
				}
		}
	}
	
	public void Relesed()
	{

		if (item != null && item.GetComponent<SpriteRenderer> () != null) {
			
			item.GetComponent<SpriteRenderer>().sortingOrder=sortingOrderItem;
		}
			//Dva slucaja potencijalno, mozda je spojen, a mozda nije 

        TouchController.zoomEnabled = true;
        Debug.Log("zoomEnabled=" + TouchController.zoomEnabled);

				//Pokusava se spajanje
				if (connectWithOtherAsset.Length > 0 && enterToOtherAssetIndex!=-1) {
								Debug.Log("spaja se sa drugim assetom");
								SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
						MergeAssets.Invoke();
						AssetBar.MergeAssets(connectWithOtherAsset[enterToOtherAssetIndex].transform.gameObject,this.transform.gameObject,connectWithOtherAsset[enterToOtherAssetIndex+1]);

						} else if (item != null && item.GetComponent<AssetItemMouseController> ().enterInDestination) {
			
					Debug.Log("uso na metu");
					item.GetComponent<AssetItemMouseController> ().Relesed ();						

				} else if (returnToAssetsOnRelese&&showedOnScene) {
						Debug.Log("deaktivira se");
					//Vrati se u lokomkicu sa asset BARA i izgubi mrdanje!;
						Deactivate ();
						
				
				}

		// Snaps the slot back into the bar after any drag along it.
		ResetPosition ();
		
		if (item != null) {
						item.GetComponent<AssetItemMouseController> ().setDraging (true);}
		
		// Items that stay on the scene keep full scale, and x is clamped to 80% of maxRight; with
		// maxRight 5, x is capped at 4.
		if (!returnToAssetsOnRelese && item!=null) {
				
				item.transform.localScale=sceneScale;
				if(item.transform.position.x>maxRight*0.8f){
					item.transform.position = new Vector3(maxRight*0.8f,item.transform.position.y,item.transform.position.z);
				
				}

		}
		draging = false;
		dragingInAssets = false;
		dragOut = false;
		// stop halts the growth in Update until SetForDraging clears it.
		stop = true;
		scale = 0;
		scaleUp = false;
		
	}
	
	void OnTriggerExit (Collider other){
		// Only a partner leaving the trigger clears the merge index.
		for (int i = 0; i < connectWithOtherAsset.Length; i++) {
						if (connectWithOtherAsset [i] == other.gameObject) {
								
								enterToOtherAssetIndex=-1;
						return;
						}
				}
		
	}

	void OnTriggerStay(Collider other){
		for (int i = 0; i < connectWithOtherAsset.Length; i++) {
			if (connectWithOtherAsset[i]==other.gameObject){
				
				// The first matching partner in the array wins.
				enterToOtherAssetIndex=i;
				return;
			}
		}
	}
	void OnTriggerEnter (Collider other){

		for (int i=0;i<connectWithOtherAsset.Length;i++){
			if(connectWithOtherAsset[i]==other.gameObject){
				
				enterToOtherAssetIndex=i;
				return;
			}
		}
		
	}
	
	
	public void SetActiveOnScene()
	{
		// Places the item at the pointer at full scale with no growth phase; it does nothing when
		// the item is already shown.
		if(!showedOnScene){
						Vector3 address = new Vector3 (Input.mousePosition.x,Input.mousePosition.y, 8 - Camera.main.transform.position.z);
       					Vector3 dirAddress = Camera.main.ScreenToWorldPoint (address);
						item.transform.localScale=sceneScale;
						item.transform.position = dirAddress;
						item.SetActive (true);
			showedOnScene=true;
			backgroundColor.GetComponent<Image>().color=on;
		}
	}

	//(USLOV: Objekt mora biti selektovan!)Ovde vuce (ne da li je pritisnut desno niti da li je pomeren gore dole levo desno.
	public void DragOnScene()
    {
		// Recomputes the shared boundary at 90% of viewport width.
		Vector3 kraj = Camera.main.ViewportToWorldPoint ( new Vector3 ( 0.9f, 0, 8 - Camera.main.transform.position.z));
		maxRight = kraj.x;


		Vector3 address = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8 - Camera.main.transform.position.z);
		Vector3 dirAddress = Camera.main.ScreenToWorldPoint (address);

		// Left of the boundary, the item follows the pointer, except while scaleUp is set, when
		// Update positions it. The first frame here starts the scene drag.
		if (dirAddress.x < maxRight) {

				dragOut=true;
				if(item.GetComponent<FieldOfMove>()!=null){
					Vector3 localAddress = item.transform.parent.InverseTransformPoint(dirAddress);
					if (item.GetComponent<FieldOfMove>().IsInTheFieldWithException(localAddress)&& !scaleUp) {
							item.transform.position = dirAddress;
					}
				}else if(!scaleUp){
					item.transform.position = dirAddress;
				}

				if (!draging) {
					SetForDraging ();
				}

		} else if (dirAddress.x > maxRight) {

			//Desno od prozora
				if (pressedPosition.y + pomerajGoreDole < dirAddress.y || pressedPosition.y - pomerajGoreDole > dirAddress.y) {//vizuelno da se izdvoji da draguje ga za y koordinatu, a da draguje objakat samo ukoliko vuce 
								address = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8);
								dirAddress = Camera.main.ScreenToWorldPoint (address);
								if (!dragingInAssets)
                                {
									SetForDragingInAsset ();
								}
				
								// Once the item has been dragged onto the scene, coming back to
								// the right does not move the slot.
								if (!dragOut)

										transform.position = new Vector3 (transform.position.x, dirAddress.y, transform.position.z);
                 
						}

            } 
			
	}


	
	
	
	public void SetForDraging(){
						
						if(AssetBar.selected!=null){
							// Any earlier selection, including this item, is deactivated before
							// the drag state is set.
							AssetBar.selected.GetComponent<AssetBarItem>().Deactivate();
						}
		
						ResetPosition ();//Potrebno jer ako se desi da ispusti prazno za asset bar da mu se vrati pozicija na dole a nija se vratila pozicija u blokiranju
						
						// Growth starts from the slot's position, so the item appears to leave the
						// bar.
						item.transform.position = transform.position;
						scale = 0;
						scaleUp = true;
						stop = false;
						showedOnScene=true;
						draging = true;
						dragingInAssets = false;
						AssetBar.selected = this.gameObject;

						item.SetActive(true);

						item.GetComponent<AssetItemMouseController>().ShowWholeSpriteAndMasks (true);

					
				
						backgroundColor.GetComponent<Image>().color=on;
						
	}


	public void SetForDragingInAsset(){
		if (AssetBar.selected != null) {
								AssetBar.selected.GetComponent<AssetBarItem> ().Deactivate ();
						}
		ResetPosition ();	
		backgroundColor.GetComponent<Image>().color=on;

		showedOnScene=false;
		draging = false;
		dragingInAssets = true;
		// During a drag along the bar, the item stays hidden while the slot keeps its highlight.
		item.SetActive (false);
		AssetBar.selected = this.gameObject;
	}

	public void Deactivate()
	{
		stop = true;
		scaleUp = false;
		// Clears the shared selection whichever item holds it. The null check covers items cleared
		// by DeactivateItem.
		AssetBar.selected = null;
	
		draging = false;
		dragingInAssets = false;
		
		showedOnScene=false;


		backgroundColor.GetComponent<Image>().color=off;


		if(item!=null){
			item.SetActive (false);
		}
	}

	public void ResetPosition(){
		this.transform.localPosition = Vector3.zero;
	}

	public void DeactivateItem (){
		AssetBar.selected = null;
		// After this call, only the null-checked paths in Relesed and Deactivate handle the
		// missing item.
		item = null;
	}
	public void SetItem(GameObject obj){
		item = obj;
	}
	public void SetItemPosition(Vector3 position){
		item.transform.localPosition=position;
	}

	public void SetStayOpenAfterDestinationRelese(bool b){
		stayOpenAfterDestinationRelese = b;
	}

	public void SetSceneAndStartScale(Vector3 scene,Vector3 startOut){
		sceneScale = scene;
		startOutScale = startOut;

	}

	public void DisableInteraction(){
		// Removing the click component stops this slot from receiving presses.
		Destroy (GetComponent<UIObjectClickEvents> ());
	}
}
