/*
 * Handles clicks on a room background and tracks the one open mini game or object, shared through
 * the static instance set in Awake. A press with a selected asset bar item toggles whether that
 * item is shown on the scene. A tap that starts and ends inside the door rectangle plays the
 * locked sound while Level.doorOpened is false. Opening an object disables the colliders of the
 * other mini games. Closing re-enables them, but only when no hint is playing. Start connects
 * background dragging to camera movement, so TouchController.instance must exist by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class BackgroundController : MonoBehaviour
{
    public GameObject[] miniGames;
    private float maxX;
    private float minX;
    private float maxY;
    private float minY;
    /// <summary>
    /// Assigned in Awake, so the last background to wake is the one every static caller reaches.
    /// </summary>
    public static BackgroundController instance;
    [HideInInspector]
    public GameObject opened = null;
    public Vector3 pointNew;
    Vector3 mousePos;
    private bool lockedDoor;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        GetComponent<ObjectClickEvents>().onDrag.AddListener(TouchController.instance.MoveCamera);
    }
    public void Pressed()
    {
        // The toggle only applies while nothing is open, so presses behind an open mini game do
        // not affect the selected item.
        if (AssetBar.selected != null && BackgroundController.instance.opened == null)
        {
            if (AssetBar.selected.GetComponent<AssetBarItem>().showedOnScene)
            {
                AssetBar.selected.GetComponent<AssetBarItem>().Deactivate();
            }
            else
            {
                AssetBar.selected.GetComponent<AssetBarItem>().SetActiveOnScene();
            }
        }
    }
    public void Relesed()
    {
        if (AssetBar.selected != null)
        {
            AssetBar.selected.GetComponent<AssetBarItem>().Relesed();
        }
    }

    /// <summary>
    /// Marks the press as inside the door rectangle: x -2.5 to 1.2 in the "Fizicko" room and -1.6
    /// to 0.3 otherwise, with y from -2.2 to 2.2. OnMouseUp needs this flag, so dragging into the
    /// door from elsewhere makes no sound.
    /// </summary>
    void OnMouseDown()
    {
        if (AssetBar.selected == null)
        {
            mousePos = Input.mousePosition;
            mousePos.z = 8 - Camera.main.transform.position.z;
            pointNew = Camera.main.ScreenToWorldPoint(mousePos);
            if (Level.instance.room == "Fizicko" && pointNew.x >= -2.5 && pointNew.x <= 1.2 && pointNew.y <= 2.2 && pointNew.y >= -2.2 && Level.doorOpened == false)
            {
                lockedDoor = true;
            }
            else if (pointNew.x >= -1.6 && pointNew.x <= 0.3 && pointNew.y <= 2.2 && pointNew.y >= -2.2 && Level.doorOpened == false)
            {
                lockedDoor = true;
            }
        }
    }

    void OnMouseUp()
    {
        if (AssetBar.selected == null)
        {
            mousePos = Input.mousePosition;
            mousePos.z = 8 - Camera.main.transform.position.z;
            pointNew = Camera.main.ScreenToWorldPoint(mousePos);
            if (Level.instance.room == "Fizicko" && pointNew.x >= -2.5 && pointNew.x <= 1.2 && pointNew.y <= 2.2 && pointNew.y >= -2.2 && lockedDoor && Level.doorOpened == false)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOCKED_ITEM);
            }
            else if (pointNew.x >= -1.6 && pointNew.x <= 0.3 && pointNew.y <= 2.2 && pointNew.y >= -2.2 && lockedDoor && Level.doorOpened == false)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOCKED_ITEM);
            }
            // Reset on every release so one press cannot trigger the sound twice.
            lockedDoor = false;
        }
    }

    /// <summary>
    /// Requires the open object to carry MiniGameContrloller. Colliders stay disabled while
    /// HintWithAssets is playing a hint.
    /// </summary>
    public void CloseOpenedMiniGame()
    {
        if (instance.opened != null)
        {
            instance.opened.GetComponent<MiniGameContrloller>().Close();
            foreach (GameObject g in miniGames)
            {
                if (g != instance.opened && g.GetComponent<Collider>() != null && HintWithAssets.instance.playHint == false)
                {
                    g.GetComponent<Collider>().enabled = true;
                    Debug.Log("omoguci " + g.name);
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
            foreach (GameObject g in miniGames)
            {
                if (g != instance.opened && g.GetComponent<Collider>() != null && HintWithAssets.instance.playHint == false)
                {
                    g.GetComponent<Collider>().enabled = true;
                    Debug.Log("omoguci " + g.name);
                }
            }
            instance.opened = null;
        }
        else if (AssetBar.selected != null && AssetBar.selected.GetComponent<AssetBarItem>().returnToAssetsOnRelese == true)
        {
        }
    }

    /// <summary>
    /// The hint delay is skipped on level 15. A different object that is already open is closed
    /// first, which re-enables colliders. Then all mini games except the new one lose their
    /// colliders and any selected item is deactivated.
    /// </summary>
    public void OpenObject(GameObject obj)
    {
        if (LevelController.currentLevelID != 15)
        {
            HintWithAssets.instance.SetDelay(1);
        }
        TouchController.instance.ZoomOutAndDisableZoom();
        TouchController.instance.ZoomOutAndDisableZoom(0.72f);
        if (obj != instance.opened)
        {
            CloseOpenedObject();
        }
        instance.opened = obj;
        foreach (GameObject g in miniGames)
        {
            if (g != instance.opened && g.GetComponent<Collider>() != null) { 
            g.GetComponent<Collider>().enabled = false;
            }
        }
        if (AssetBar.selected != null)
        {
            AssetBar.selected.GetComponent<AssetBarItem>().Deactivate();
        }
    }

    public void DisableTouch()
    {
        if (GetComponent<Collider>() != null)
            GetComponent<Collider>().enabled = false;
    }
    public void EnableTouch()
    {
        if (GetComponent<Collider>() != null)
            GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Unlike DisableTouch, this version expects a collider to be present. The coroutine turns it
    /// back on after sec seconds.
    /// </summary>
    public void DisableTouchFor(float sec)
    {
        GetComponent<Collider>().enabled = false;
        StartCoroutine(EnableTouchAfter(sec));
    }

    IEnumerator EnableTouchAfter(float sec)
    {
        yield return new WaitForSeconds(sec);
        GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Linear search by reference; returns false for null or for objects not in miniGames.
    /// </summary>
    public bool IsMiniGame(GameObject o)
    {
        foreach (GameObject g in miniGames)
        {
            if (g == o)
            {
                return true;
            }
        }
        return false;
    }
}
