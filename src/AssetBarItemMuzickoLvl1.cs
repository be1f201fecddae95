/*
 * Drives one entry of an asset bar that owns a scene object, item. The player can click the entry
 * to select it, drag it out onto the scene, or drag it up and down inside the bar. Selection is
 * shared through AssetBarMuzickoLvl1.selected, so taking it deactivates the entry that held it
 * before. DragOnScene decides on each move whether the drag has left the bar, and SetForDraging
 * starts a grow-in animation that Update plays. Relesed then resolves the drop as a merge, a
 * destination drop or a return to the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AssetBarItemMuzickoLvl1 : MonoBehaviour {

    /// <summary>
    /// Set once a drag has left the bar for the scene, so DragOnScene calls SetForDraging only on
    /// the first move that qualifies.
    /// </summary>
    private bool draging = false;
	private bool dragingInAssets = false;
	/// <summary>
	/// Set when the pointer crosses left of maxRight. From then on the bar entry no longer follows
	/// the pointer vertically.
	/// </summary>
	private bool dragOut = false;
	public GameObject item;
    public GameObject backgroundColor;
    public bool showedOnScene = false;
    public bool returnToAssetsOnRelese = false;
    public bool stayOpenAfterDestinationRelese = false;

    /// <summary>
    /// Partner entries this one can merge with. When entry i matches, entry i + 1 is passed to
    /// MergeAssets as the third argument, so every partner needs another entry after it.
    /// </summary>
    public GameObject[] connectWithOtherAsset;
    /// <summary>
    /// Index into connectWithOtherAsset of the partner currently overlapping this entry, or -1 when
    /// none does.
    /// </summary>
    private int enterToOtherAssetIndex=-1;
    private bool enterToDestination = false;

    //values for dragout from asset barr
	public static float pomerajULevo = 0.1f;
	/// <summary>
	/// Static, so all entries share it. Each Start recomputes it, and pointer positions left of it
	/// count as the scene while positions right of it count as the bar.
	/// </summary>
	public static float maxRight = 0;
	/// <summary>
	/// Vertical world distance the pointer must travel from the press point before a drag over the
	/// bar moves the entry itself.
	/// </summary>
	public static float pomerajGoreDole  = 0.3f;
    /// <summary>
    /// Object whose BoxCollider is switched off while this entry is selected and back on when the
    /// entry is deselected or deactivated.
    /// </summary>
    public GameObject deselektovan;

	private Vector3 pressedPosition;

	//scale parameters

	public Vector3 sceneScale;
	public Vector3 startOutScale;
	private Vector3 scaleMovePosition;

    bool dragEnabled = false;

	/// <summary>
	/// Progress of the grow-in animation. It starts at 0, rises by 0.009 per frame, and the
	/// animation ends once it reaches 0.2.
	/// </summary>
	private float scale = 0f;

	public bool scaleUp;
	private bool stop;

	private int layerOrder;
    /// <summary>
    /// Sorting order the item's SpriteRenderer had before the animation raised it to 101. It is
    /// restored when the animation ends and on release.
    /// </summary>
    private int sortingOrderItem;

	Color on;
	Color off;

    private void Awake()
    {
        // Needs a FadeInImage on the same object. Awake runs before Start, so the fade starts
        // before the highlight exists.
        GetComponent<FadeInImage>().FadeIn();
        
    }
    // Use this for initialization
    void Start () {
        // Creates the highlight as a sibling under the same parent and centres it on the parent's
        // origin, which is where ResetPosition leaves the entry.
        GameObject backgroundColorOb = Instantiate(LevelController.instance.SelectStatePrefab, Vector3.zero, transform.rotation, transform.parent);
        backgroundColorOb.transform.localPosition = Vector3.zero;

        backgroundColor = backgroundColorOb;
       
            dragEnabled = true;
        
        scaleMovePosition = transform.position;
        Color co = backgroundColor.GetComponent<Image>().color;
        on = new Color(co.r, co.g, co.b, 1f);
        off = co;
        backgroundColor.GetComponent<Image>().color = off;

        pomerajGoreDole = 0.3f;
        pomerajULevo = 0.1f;

        enterToOtherAssetIndex = -1;

        maxRight = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width) * 0.9f, Screen.height, 8)).x;

        if (item.GetComponent<AssetItemMouseControllerLvl1>().orderForDestination2 == 0)
        {
            item.GetComponent<AssetItemMouseControllerLvl1>().orderForDestination2 = -1;
        }
    }

    private void Update()
    {
		if (scaleUp == true && stop == false) {
			if (scale < 0.2f) {
				if(item.GetComponent<SpriteRenderer>() != null)
				{	
					item.GetComponent<SpriteRenderer> ().sortingOrder = 101;
				}
				showedOnScene = true;
				// The item's own dragging is off during the animation and back on at its end, so
				// only this component moves it meanwhile.
				item.GetComponent<AssetItemMouseControllerLvl1> ().setDraging (false);

				// The z value is a distance from the camera. For a camera looking straight down
				// +z, it puts the point at world z 8.
				Vector3 position = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8f - Camera.main.transform.position.z);
				Vector3 pos = Camera.main.ScreenToWorldPoint (position);
				Vector3 pozZaField = item.transform.parent.InverseTransformPoint (pos);

				// With a FieldOfMove, the animation advances only while the pointer, in the item's
				// parent space, is inside the field. Outside it, scale does not change and the
				// animation pauses.
				if (item.GetComponent<FieldOfMove> () != null && item.GetComponent<FieldOfMove> ().IsInTheFieldWithException (pozZaField)) {

					scaleMovePosition = pos;

					// Lerp clamps t to 1, so with t = scale * 8 the item reaches sceneScale at
					// scale 0.125. That takes 14 frames, since 14 x 0.009 = 0.126.
					item.transform.localScale = Vector3.Lerp (startOutScale, sceneScale, scale * 8f);
					scale += 0.009f;
				} else if (item.GetComponent<FieldOfMove> () == null) {
					scaleMovePosition = pos;

					item.transform.localScale = Vector3.Lerp (startOutScale, sceneScale, scale * 8f);
					scale += 0.009f;
				}
				item.transform.position = Vector3.Lerp (item.transform.position, scaleMovePosition, scale * 1.3f);

			} else if (stop == false) {
				if(item.GetComponent<SpriteRenderer>() != null)
				{
					item.GetComponent<SpriteRenderer> ().sortingOrder = sortingOrderItem;
				}
				scale = 0f;
				item.transform.localScale = sceneScale;

				scaleUp = false;
				item.GetComponent<AssetItemMouseControllerLvl1> ().setDraging (true);
			}
		}
    }

    public void TurnOffBackgroundColor()
    {
        backgroundColor.GetComponent<Image>().color = off;
    }

    public void Pressed()
    {
        if (BackgroundControllerMuzickoLvl1.instance.opened != null)
        {
            BackgroundControllerMuzickoLvl1.instance.CloseOpenedMiniGame();
        }

		Vector3 position = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8f - Camera.main.transform.position.z);
		Vector3 pos = Camera.main.ScreenToWorldPoint (position);
        pressedPosition = pos;
    }

    public void Select()
    {
        // Clicks do nothing while the entry is being dragged inside the bar. Otherwise a click
        // toggles this entry's selection.
        Debug.Log("pokusaj selektovanja "+gameObject.name);
        //selektovanje others assets

        if (! dragingInAssets )
        {
            //deselktovanje ako je selektovan 
            if (AssetBarMuzickoLvl1.selected == gameObject)
            {
                // Clicking the selected entry again hides its item, returns the entry to its slot
                // and clears the shared selection.
                Debug.Log("selectovan isti deselektuje se");
                deselektovan.GetComponent<BoxCollider>().enabled = true;
                Debug.Log("aktiviram box collider opet");
                showedOnScene = false;
                item.SetActive(false);
                ResetPosition();
                backgroundColor.GetComponent<Image>().color = off;
                AssetBarMuzickoLvl1.selected = null;
            }
            else
            {
                //ako nije selektovan trazi predhodenika
                if (AssetBarMuzickoLvl1.selected != null)
                {
                    Debug.Log("vec je selektovan " + AssetBarMuzickoLvl1.selected.name);

                    //proverava da li je postojeci showedOnScene=false ako jeste proverava da li moze da se spoji sa kikerenim predhodni se brise!
                    if (AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene == false)
                    {
                        // A previous selection that is not on the scene merges with this entry if
                        // it is listed as a partner. The method then returns before this entry is
                        // selected.
                        Debug.Log (AssetBarMuzickoLvl1.selected.name + " nije prikazan na sceni" );

                        for (int i = 0; i < connectWithOtherAsset.Length; i++) {
                            if (connectWithOtherAsset [i] == AssetBarMuzickoLvl1.selected) {
                                Debug.Log ("spajaju se " + AssetBarMuzickoLvl1.selected.name + " & " + gameObject.name);
                                AssetBarMuzickoLvl1.MergeAssets (transform.gameObject, connectWithOtherAsset [i].transform.gameObject, connectWithOtherAsset [i + 1]);
                                return;
                            }
                        }
                        Debug.Log("NE spajaju se " + AssetBarMuzickoLvl1.selected.name + " & " + gameObject.name+" selectovani se deaktivira");
                        AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
                    }
                    else
                    {
                        Debug.Log(AssetBarMuzickoLvl1.selected.name + " je vec prikazan na sceni, zato cak i ako se spaja sa drugim assetom gasi se ");
                        AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
                    }
                }
                else
                {
                    // With nothing selected, a click while a background object is open only closes
                    // that object and selects nothing.
                    if (BackgroundControllerMuzickoLvl1.instance.opened != null)
                    {
                        BackgroundControllerMuzickoLvl1.instance.CloseOpenedObject();
                        return;
                    }
                }

                //selektuj novi
                AssetBarMuzickoLvl1.selected = gameObject;
                backgroundColor.GetComponent<Image>().color = on;
                deselektovan.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

	public void Relesed()
	{

		if(item != null && item.GetComponent<SpriteRenderer>() != null)
			{
				item.GetComponent<SpriteRenderer> ().sortingOrder = sortingOrderItem;
			}
		// The drop resolves in priority order: first a merge with an overlapping partner, then a
		// drop on the item's destination, then a return to the bar if returnToAssetsOnRelese is
		// set.
		Debug.Log("relesed assetBar "+gameObject.name);
        //ako pusti na drugi deaktiviraj

        //proverava onTrigerEnter na drugi asset da se ne spaja sa sami sobom 
        if (connectWithOtherAsset.Length>0 && enterToOtherAssetIndex != -1)
        {
            Debug.Log("spaja se sa drugim assetom");
            // Here this entry is the second argument, while Select passes it as the first. In
            // both, the entry after the partner is the third.
            AssetBarMuzickoLvl1.MergeAssets(connectWithOtherAsset[enterToOtherAssetIndex].transform.gameObject, transform.gameObject, connectWithOtherAsset[enterToOtherAssetIndex + 1]);
        }
        //proverava onTrigerEnter za svoju metu na FieldOfMove da u slucaju da dodje do releseovanja asseta van upoTrebljivog ekrana 
        else if (item != null  && item.GetComponent<AssetItemMouseControllerLvl1>().enterInDestination)
        {
            Debug.Log("uso na metu");
            item.GetComponent<AssetItemMouseControllerLvl1>().Relesed();
        }
        else if (returnToAssetsOnRelese == true && showedOnScene == true )
        {
            Debug.Log("deaktivira se");
            Deactivate();
        }
       
        ResetPosition();
        if (item != null)
        {
            item.GetComponent<AssetItemMouseControllerLvl1>().setDraging(true);
        }

        if (returnToAssetsOnRelese == false && item != null) {
			// Items that stay on the scene snap to full scale, which a quick drop may have cut
			// short. Their x is capped at 80% of maxRight, so with maxRight 5 an item at 4.5 moves
			// to 4.
			item.transform.localScale = sceneScale;

			if(item.transform.position.x> maxRight*0.8f)
			{
				item.transform.position = new Vector3 (maxRight*0.8f,item.transform.position.y,item.transform.position.z);
			}
		}

        draging = false;
        dragingInAssets = false;
        dragOut = false;
        stop = true;

		scale = 0f;
		scaleUp = false;
    }

    /// <summary>
    /// Leaving any partner clears the merge target. OnTriggerStay sets it again on the next physics
    /// step if another partner still overlaps.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        for (int i = 0; i < connectWithOtherAsset.Length; i++)
        {
            if (connectWithOtherAsset[i] == other.gameObject)
            {
                enterToOtherAssetIndex = -1;
                return;
            }    
        }
    }

    private void OnTriggerStay(Collider other)
    {
        for (int i = 0; i < connectWithOtherAsset.Length; i++)
        {
            if (connectWithOtherAsset[i] == other.gameObject)
            {
                    enterToOtherAssetIndex = i;
                
                return;
            }
        }
    }

    /// <summary>
    /// Only listed partners count. If an object is listed twice, the first matching index wins.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < connectWithOtherAsset.Length; i++)
        {
            if (connectWithOtherAsset[i] == other.gameObject)
            {
                    enterToOtherAssetIndex = i;

                return;
            }
        }
    }

    //aktivira oblik na mestu pomocu klika na ASSET SECTIONf aktiviraju se svi sta imaju showedOnScena false
    public void SetActiveOnScene()
    {
        // Places the item at the pointer at full scene scale, with no grow-in animation, and only
        // if it is not already on the scene.
        if (showedOnScene == false)
        {
           Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 8f - Camera.main.transform.position.z);

            Vector3 pos = Camera.main.ScreenToWorldPoint(position);

            item.transform.localScale = sceneScale;
            item.transform.position = pos;

            item.SetActive(true);

            showedOnScene = true;

            backgroundColor.GetComponent<Image>().color = on;
        }
    }

    public void DragOnScene()
    {
        if (dragEnabled == true)
        {   
            Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 8f - Camera.main.transform.position.z);
            Vector3 pos = Camera.main.ScreenToWorldPoint(position);

            // Left of maxRight the pointer is over the scene. The item follows it, but not while
            // the grow-in animation is moving it.
            if (pos.x < maxRight)
            {
                dragOut = true;

                //ustanovljeno da ako je item sa fieldom otme da ne znase item na celom ekranu ...
                if (item.GetComponent<FieldOfMove>() != null)
                {
                    //koordinate posmatramo u odnusu na roditelje 
                    Vector3 pozZaField = item.transform.parent.InverseTransformPoint(pos);

                    if (item.GetComponent<FieldOfMove>().IsInTheFieldWithException(pozZaField) &&  scaleUp == false)
                    {
                        item.transform.position = pos;
                    }
                }
                else if (scaleUp == false)
                {
                    item.transform.position = pos;
                }

                if (draging == false)
                {
                    SetForDraging();
                }
            }
            else if (pos.x > maxRight)
            {
                // Over the bar, the entry moves only after the pointer has travelled more than
                // pomerajGoreDole vertically. With 0.3 and a press at y 1.0, y 1.35 qualifies but
                // y 1.2 does not. A pointer exactly at maxRight takes neither branch.
                if (pressedPosition.y + pomerajGoreDole < pos.y || pressedPosition.y - pomerajGoreDole > pos.y)
                {
                    if (dragingInAssets == false)
                    {
                        SetForDragingInAsset();
                    }

                    //ako move pomeraj za Yosu;
					if (dragOut == false)
					{
						// Only y follows the pointer, so the entry slides up and down within the
						// bar, and stops doing so once the drag has been out on the scene.
						Vector3 poss = Camera.main.ScreenToWorldPoint (position);
						transform.position = new Vector3 (transform.position.x, poss.y, transform.position.z);
					}
                }
            }
        }
    }   

    public void SetDragEnabled(bool b)
    {
        dragEnabled = b;
    }

    public void SetForDraging()
    {
        Debug.Log("set for draging");

        // Clears the previous selection first, which may be this entry itself. Deactivate hides
        // the item, so it is shown again below.
        if (AssetBarMuzickoLvl1.selected != null)
        {
            AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        }

        ResetPosition();
        //idef u scene
        item.transform.position = transform.position;
        if (item.GetComponent<SpriteRenderer>() != null)
        {
            sortingOrderItem = item.GetComponent<SpriteRenderer>().sortingOrder;
        }
        //scale
        scale = 0f;
        scaleUp = true;
        stop = false;
        //flegovi
        showedOnScene = true;
        draging = true;
        dragingInAssets = false;
        AssetBarMuzickoLvl1.selected = gameObject;
        item.SetActive(true);
        item.GetComponent<AssetItemMouseControllerLvl1>().ShowWholeSpriteAndMasks(true);

        backgroundColor.GetComponent<Image>().color = on;
    }

    public void SetForDragingInAsset()
    {
        if (AssetBarMuzickoLvl1.selected != null)
        {
            AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        }

        ResetPosition();
        Debug.Log(">>>>>>>color on");
        //boja
        backgroundColor.GetComponent<Image>().color = on;

        //flegovi
        showedOnScene = false;
        draging = false;
        dragingInAssets = true;


        item.SetActive(false);
        AssetBarMuzickoLvl1.selected = gameObject;

    }

    public void Deactivate()
    {
        // Clears the shared selection whichever entry holds it, halts any animation, and hides the
        // item if one is still attached.
        deselektovan.GetComponent<BoxCollider>().enabled = true;
        Debug.Log("aktiviram box collider opet");
        Debug.Log("na sceni - gasi se");
        stop = true;
        scaleUp = false;
        AssetBarMuzickoLvl1.selected = null;
        draging = false;
        dragingInAssets = false;
        showedOnScene = false;
        backgroundColor.GetComponent<Image>().color = off;

        if (item != null)
        {
            item.SetActive(false);
        }
    }

    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }

    public void DeactivateItem()
    {
        AssetBarMuzickoLvl1.selected = null;
        item = null;
    }

    public void SetItem(GameObject obj)
    {
        item = obj;
    }

    public void SetItemPosition(Vector3 position)
    {
        item.transform.localPosition = position;
    }

    public void SetStayOpenAfterDestinationRelese(bool b)
    {
        stayOpenAfterDestinationRelese = b;
    }

    public void SetSceneAndStartScale(Vector3 scene, Vector3 startOut)
    {
        sceneScale = scene;
        startOutScale = startOut;
    }
}
