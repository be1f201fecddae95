/*
 * Press swaps to the held sprite and shrinks the collider, and Release restores the sprite, the
 * collider and the saved position. A static clicked field holds the single object whose Animator
 * "play" flag is on; Click, OnRightClick and clearClicked change it. Using the right clicked item
 * shows and hides listed objects, and for Osigurac it also finishes the level and closes the box.
 * CheckClick shows a sprite at the cursor for the selected bar item, then clears the selection
 * through delayed Invokes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Glinerica : MonoBehaviour
{
	public Level lvl;
	public Animator anim; 
	private Vector3 oldPos;
	public GameObject[] ObjToShow;
	public GameObject[] ObjToHide;
	/// <summary>
	/// Static, so all instances share it, and Start on each instance resets it to null.
	/// </summary>
	public static GameObject clicked;

	public GameObject glinericaSprite;
	public GameObject osiguracSprite;
	public AssetBarItem glinericaAsset;
	public AssetBarItem osiguracAsset;
	public Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
		clicked = null;
    }

	public void Press()
    {
		// Saved so that Release can put the object back where Press found it.
		oldPos = transform.position;
		
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<SpriteRenderer>().enabled = true;
		// The collider is small while held, and Release restores the larger one.
		GetComponent<BoxCollider>().center = new Vector3(1.39f, -1.13f, 0);
		GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
	}

	public void Release()
    {
		GetComponent<SpriteRenderer>().enabled = false;
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<BoxCollider>().center = new Vector3(0.4f, -0.2f, -0.5f);
		GetComponent<BoxCollider>().size = new Vector3(1.2f, 4.3f, 0.4f);
		transform.position = oldPos;
	}

	public void Click()
    {
		// The previous holder is cleared first, so at most one Animator has "play" set at a time.
		if(clicked != null)
        {
			clicked.GetComponent<Animator>().SetBool("play", false);
			clicked = null;
		}
		GetComponent<Animator>().SetBool("play", true);
		clicked = this.gameObject;
		
    }

	public void OnRightClick()
    {
        // Acts only when the clicked object is named "Glinerica"; any other clicked object is just
        // reset.
        if (clicked != null && clicked.name == "Glinerica")
        {
			GetComponent<Animator>().SetBool("play", false);
			gameObject.SetActive(false);
			foreach(GameObject obj in ObjToShow)
            {
				obj.SetActive(true);
            }
			foreach(GameObject obj in ObjToHide)
            {
				obj.SetActive(false);
            }
		}
		else if (clicked != null)
        {
			clicked.GetComponent<Animator>().SetBool("play", false);
			clicked = null;
		}

    }

	public void OnOsiguracClick()
    {
		if (clicked != null && clicked.name == "Osigurac")
        {
			// Removes the collider three levels up at once; the coroutine hides that same ancestor
			// two seconds later.
			Destroy(transform.parent.parent.parent.gameObject.GetComponent<BoxCollider>());
			GetComponent<Animator>().SetBool("play", false);
			StartCoroutine(TurnFuseBoxOff());


			lvl.FinishLevel();
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<SpriteRenderer>().enabled = false;

			foreach (GameObject obj in ObjToShow)
			{
				obj.SetActive(true);
			}
			foreach (GameObject obj in ObjToHide)
			{
				obj.SetActive(false);
			}
		}
    }

	/// <summary>
	/// Waits one second, clears the "Front" flag, then after another second deactivates the
	/// great-grandparent.
	/// </summary>
	IEnumerator TurnFuseBoxOff()
    {
		yield return new WaitForSeconds(1f);
		anim.SetBool("Front", false);
		yield return new WaitForSeconds(1f);
		transform.parent.parent.parent.gameObject.SetActive(false);


	}




	public void clearClicked()
    {
        if (clicked != null)
        {
			clicked.GetComponent<Animator>().SetBool("play", false);
			clicked = null;
		}
    }

	public void osiguracPress()
    {
		oldPos = transform.position;
    }

	public void osiguracRelease()
    {
		transform.position = oldPos;
    }


	public void CheckClick()
    {
		if (AssetBar.selected != null && AssetBar.selected.name == "GlinericaAsset")
		{
			Debug.Log("GlinericaShow");
			glinericaSprite.SetActive(true);
			
			// The z is the camera-to-object distance, so ScreenToWorldPoint lands on this object's
			// plane; for example, an object at z 0 and a camera at z -10 give 10.
			Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y,
		transform.position.z - Camera.main.transform.position.z);
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);

			glinericaSprite.transform.position = worldPos + offset;
			// The assets are deactivated after 0.02 seconds and the sprites are hidden after 0.3
			// seconds, so the placed sprite stays visible briefly.
			Invoke("DeactivateAssets", 0.02f);
			Invoke("Clear", 0.3f);
		}

		if (AssetBar.selected != null && AssetBar.selected.name == "OsiguracAsset")
        {
			Debug.Log("OsiguracShow");
			osiguracSprite.SetActive(true);

			Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y,
		transform.position.z - Camera.main.transform.position.z);
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);

			osiguracSprite.transform.position = worldPos;
			Invoke("DeactivateAssets", 0.02f);
			Invoke("Clear", 0.3f);
		}
	}
	private void DeactivateAssets()
    {
		glinericaAsset.Deactivate();
		osiguracAsset.Deactivate();
	}

	private void Clear()
    {
		Debug.Log("ClearSelected");
		glinericaAsset.Deactivate();
		osiguracAsset.Deactivate();

		glinericaAsset.backgroundColor.GetComponent<UnityEngine.UI.Image>().color = new Color(251, 255, 0, 0);
		osiguracAsset.backgroundColor.GetComponent<UnityEngine.UI.Image>().color = new Color(251, 255, 0, 0);

		glinericaSprite.transform.GetChild(0).gameObject.SetActive(false);
		glinericaSprite.SetActive(false);
		osiguracSprite.SetActive(false);
	}

	public void BackGroundColorYellow()
    {
		glinericaAsset.backgroundColor.GetComponent<UnityEngine.UI.Image>().color = new Color(251, 255, 0, 255);
		osiguracAsset.backgroundColor.GetComponent<UnityEngine.UI.Image>().color = new Color(251, 255, 0, 255);


	}
}
