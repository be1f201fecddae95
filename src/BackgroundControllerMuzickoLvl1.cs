/*
 * Handles taps on the scene background and tracks which mini-game object is open. Start hooks
 * background dragging to camera movement and sets the static instance, and the methods read the
 * opened object through that instance. Pressed and Relesed forward the tap to the currently
 * selected asset bar item. OpenObject and the close methods switch the colliders of the other
 * mini-games off while one is open and back on when it closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BackgroundControllerMuzickoLvl1 : MonoBehaviour

{
    public GameObject[] miniGames;
    /// <summary>
    /// Assigned in Start; every method reads and writes opened through it.
    /// </summary>
    public static BackgroundControllerMuzickoLvl1 instance = null;

    [HideInInspector]
    public GameObject opened;

    public bool itemStaySelected;

    private void Start()
    {
        // TouchController.instance must already exist when this Start runs.
        GetComponent<ObjectClickEvents>().onDrag.AddListener(TouchController.instance.MoveCamera);
        instance = this;
    }


    public void Pressed()
    {
        Debug.Log("pressed on backgorund, selected=" + AssetBarMuzickoLvl1.selected);
        // Acts only when an item is selected and no object is open; it toggles the item between
        // deactivated and shown on the scene.
        if (AssetBarMuzickoLvl1.selected != null && instance.opened == null)
        {
            if (AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene)
            {
                Debug.Log("vec je prikazan na sceni deaktivira se");
                AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
            }
            else
            {
                Debug.Log("nije prikazan na sceni aktivira se");
                AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().SetActiveOnScene();
            }

        }
    }

    public void StaySelected()
    {
        itemStaySelected = true;
    }

    public void Relesed()
    {
        Debug.Log("relesed on background");
        // Captured before the item's Relesed call, so the second branch uses the item that was
        // selected on entry.
        GameObject geme = AssetBarMuzickoLvl1.selected;
        if (AssetBarMuzickoLvl1.selected != null && !itemStaySelected)
        {
            AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Relesed();
        }

        // StaySelected sets a one-shot flag: the next release calls Select twice instead of
        // Relesed, then clears the flag.
        if (itemStaySelected && geme != null)
        {

            geme.GetComponent<AssetBarItemMuzickoLvl1>().Select();
            geme.GetComponent<AssetBarItemMuzickoLvl1>().Select();
            itemStaySelected = false;
            Debug.Log(11111111111L);
        }
    }



    /// <summary>
    /// Closes the open mini-game and re-enables the other mini-games' colliders, except while a
    /// hint is playing.
    /// </summary>
    public void CloseOpenedMiniGame()
    {
        if (instance.opened != null)
        {
            instance.opened.GetComponent<MiniGameContrloller>().Close();
            Debug.Log("zatvara se " + instance.opened.name);
            foreach (GameObject item in miniGames)
            {
                if (item != instance.opened && item.GetComponent<Collider>() != null && !HintWithAssets.instance.playHint)
                {
                    item.GetComponent<Collider>().enabled = true;
                    Debug.Log("omoguci " + item.name);
                }
            }
            instance.opened = null;
        }



    }

    public void CloseOpenedObject()
    {
        if (instance.opened != null)
        {
            instance.opened.GetComponent<MiniGameContrloller>().Close();
            Debug.Log("zatvara se " + instance.opened.name);
            foreach (GameObject item in miniGames)
            {
                if (item != instance.opened && item.GetComponent<Collider>() != null && !HintWithAssets.instance.playHint)
                {
                    item.GetComponent<Collider>().enabled = true;
                    Debug.Log("omoguci " + item.name);
                }
            }
            instance.opened = null;
        }
        else
        {
            // With nothing open, this branch only logs for an item that returns to assets on
            // release.
            if (AssetBarMuzickoLvl1.selected != null)
            {
                if (AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().returnToAssetsOnRelese)
                {
                    Debug.Log("vraca se u assetbar");
                }
            }
        }

    }

    /// <summary>
    /// Delays the hint, closes a different open object first, then disables every other mini-game
    /// collider and deactivates any selected item.
    /// </summary>
    public void OpenObject(GameObject obj)
    {
        HintWithAssets.instance.SetDelay(1);
        if (obj != instance.opened)
        {
            CloseOpenedObject();
        }
        instance.opened = obj;
        foreach (GameObject item in miniGames)
        {
            if (item != instance.opened && item.GetComponent<Collider>() != null)
            {
                item.GetComponent<Collider>().enabled = false;
                Debug.Log("onemoguci " + item.name);
            }
        }
        Debug.Log("odabrani " + instance.opened.name);
        if (AssetBarMuzickoLvl1.selected != null)
        {
            AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        }


    }

    public void DisableTouch()
    {
        // Does nothing on an object without a Collider; EnableTouch behaves the same way.
        if (GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = false;
            return;
        }
    }

    public void EnableTouch()
    {
        if (GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = true;
            return;
        }

    }

    public bool IsMiniGame(GameObject o)
    {
        // Matches by reference against the configured mini-games.
        foreach (GameObject item in miniGames)
        {
            if (item == o)
            {
                return true;
            }
        }
        return false;
    }
}
