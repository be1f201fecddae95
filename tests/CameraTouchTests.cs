/*
 * Checks camera pinch zoom and drag panning, opening and closing of mini-games, a keypad that
 * briefly blocks panning, and clearing of the bar selection in the Muzicko room, all inside the
 * level that the main scene plays. PinnedObjectTests builds a bare scene to check objects that
 * stick to the screen edges. Room is the shared setup: it taps Play, adds the hint runner and
 * places a large background collider behind a drawer. PinchOut feeds frames of two spreading
 * touches through Host.Touches, then clears them, while Host.Drag gives one-finger drags. Zooming
 * in raises camera z, and panning raises camera x.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Camera and touch, in a room built inside the played level of the main scene.
public class CameraTouchTests : MainSceneTest
{
    /// <summary>
    /// Every finger is reported in the Moved phase; lifting is simulated by clearing all touches.
    /// </summary>
    static Touch Finger(int id, Vector2 at) { return new Touch { fingerId = id, position = at, phase = TouchPhase.Moved }; }

    // The level's room: the hint runner, a background behind everything, and a drawer that opens as a mini-game.
    static GameObject Room(out GameObject drawer)
    {
        Tap("PlayButton");
        Level level = Level.instance;
        GameObject background = null, d = null;
        Build(() =>
        {
            level.gameObject.AddComponent<HintWithAssets>();
            background = Clickable("Background", new Vector3(0f, 0f, 10f), level.transform);
            // The background sits at z 10, behind the drawer at z 8, and is 80 by 80, so a tap
            // that misses other objects lands on it.
            background.GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 0.1f);
            d = Clickable("Drawer", new Vector3(3f, 0f, 8f), level.transform);
            d.AddComponent<MiniGameContrloller>();
        });
        drawer = d;
        return background;
    }

    [Fact]
    public void APinchZoomsADragPansAndATapOpensAndTheBackgroundClosesTheMiniGame()
    {
        GameObject drawer;
        GameObject background = Room(out drawer);
        BackgroundController bc = null;
        Build(() =>
        {
            ObjectClickEvents events = background.AddComponent<ObjectClickEvents>();
            bc = background.AddComponent<BackgroundController>();
            bc.miniGames = new[] { drawer };
            UnityEventTools.AddPersistentListener(events.onClick, bc.CloseOpenedMiniGame);
            UnityEventTools.AddObjectPersistentListener(drawer.AddComponent<ObjectClickEvents>().onClick, bc.OpenObject, drawer);
        });
        Transform cam = Camera.main.transform;
        // The world x of the view's right edge on the z = 8 plane before any zoom; the pan must
        // stay within this bound.
        float startRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 8f)).x;

        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        PinchOut(centre);
        Assert.True(cam.position.z > 0.5f, "zoomed to " + cam.position);

        Host.Drag(centre, centre - new Vector2(400f, 0f));
        Assert.True(cam.position.x > 0.5f, "panned to " + cam.position);
        // The zoom moved the camera forward by z, so depth 8 - z is the same plane again. Its
        // right edge must not pass the starting one, with 0.01 allowed for rounding.
        Assert.True(Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 8f - cam.position.z)).x <= startRight + 0.01f);

        Click(drawer);
        Assert.Same(drawer, bc.opened);
        Wait(1f);
        // A second after opening, the camera is back at the origin and zooming is off while the
        // mini-game is open.
        Assert.Equal(Vector3.zero, cam.position);
        Assert.False(TouchController.zoomEnabled);

        Click(background);
        Assert.Null(bc.opened);
        Wait(1f);
        // Closing from the background turns zooming back on after the same second.
        Assert.True(TouchController.zoomEnabled);
        NoExceptions();
    }

    // Two fingers spread apart from the centre, then lift: the camera zooms in.
    static void PinchOut(Vector2 centre)
    {
        // i runs from 0 to 10: each finger moves from 100 to 400 px off centre, so the gap grows
        // from 200 to 800 px over eleven frames.
        for (int i = 0; i <= 10; i++)
        {
            Host.Touches(Finger(0, centre - new Vector2(100f + 30f * i, 0f)), Finger(1, centre + new Vector2(100f + 30f * i, 0f)));
            Host.Frame();
        }
        // Calling Touches with no arguments lifts both fingers and ends the pinch.
        Host.Touches();
        Host.Frame();
    }

    [Fact]
    public void ADragOverTheLevelsOwnBackgroundPansAndAnOpenedKeypadHoldsItBriefly()
    {
        Tap("PlayButton");
        GameObject background = Level.instance.transform.Find("Background").gameObject;
        // The level brings its own Background, and it must be the object the tag lookup returns.
        Assert.Same(background, GameObject.FindGameObjectWithTag("Background"));
        GameObject pad = null;
        Build(() =>
        {
            pad = Clickable("Keypad", new Vector3(1f, 2f, 8f), Level.instance.transform);
            pad.AddComponent<Animator>();
            Make("Buttons", pad.transform);
            UnityEventTools.AddPersistentListener(pad.AddComponent<ObjectClickEvents>().onClick, pad.AddComponent<KeypadController>().ToFront);
        });
        Transform cam = Camera.main.transform;
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // The pinch is symmetric about the centre, so camera x stays 0 and the later x checks see
        // only panning.
        PinchOut(centre);
        Assert.True(cam.position.z > 0.5f, "zoomed to " + cam.position);

        // The keypad comes to the front and the background takes no drag for 0.8 s.
        Click(pad);
        // Straight after the keypad comes forward, the drag must not pan: x stays 0.
        Host.Drag(centre, centre - new Vector2(400f, 0f));
        Assert.Equal(0f, cam.position.x);
        // After 1 s, past the 0.8 s hold, the same drag pans again.
        Wait(1f);
        Host.Drag(centre, centre - new Vector2(400f, 0f));
        Assert.True(cam.position.x > 0.5f, "panned to " + cam.position);
        NoExceptions();
    }

    [Fact]
    public void OpeningAnObjectInTheMuzickoRoomDeselectsTheBarItem()
    {
        GameObject drawer;
        GameObject background = Room(out drawer);
        BackgroundControllerMuzickoLvl1 bc = null;
        GameObject slot = null;
        Build(() =>
        {
            background.AddComponent<ObjectClickEvents>();
            bc = background.AddComponent<BackgroundControllerMuzickoLvl1>();
            bc.miniGames = new[] { drawer };
            UnityEventTools.AddObjectPersistentListener(drawer.AddComponent<ObjectClickEvents>().onClick, bc.OpenObject, drawer);

            // A bar slot: its item on the scene, and the cover that blocks it while selected.
            slot = UI("Slot", Canvas(), new Vector2(1000f, 300f), new Vector2(100f, 100f));
            // The slot is a 100 by 100 canvas element at (1000, 300); a click on it calls Select
            // through UIObjectClickEvents.
            slot.AddComponent<Image>();
            slot.AddComponent<FadeInImage>();
            AssetBarItemMuzickoLvl1 item = slot.AddComponent<AssetBarItemMuzickoLvl1>();
            item.item = Make("Item", Level.instance.transform);
            item.item.AddComponent<AssetItemMouseControllerLvl1>();
            item.item.SetActive(false);
            item.deselektovan = Make("Cover", slot.transform);
            item.deselektovan.AddComponent<BoxCollider>();
            UnityEventTools.AddPersistentListener(slot.AddComponent<UIObjectClickEvents>().onPointerClick, item.Select);
        });
        Click(slot);
        // Selecting stores the slot in the static AssetBarMuzickoLvl1.selected.
        Assert.Same(slot, AssetBarMuzickoLvl1.selected);

        Click(drawer);
        Assert.Same(drawer, bc.opened);
        // Opening the drawer through bc.OpenObject must clear that selection.
        Assert.Null(AssetBarMuzickoLvl1.selected);
        NoExceptions();
    }
}

// Objects pinned to the screen edges when they start.
public class PinnedObjectTests : GameTest
{
    [Fact]
    public void PinnedObjectsSitAtTheirScreenEdges()
    {
        // The scene is built from nothing: the main camera is tagged MainCamera, and a second,
        // orthographic camera is given to the two edge pinners.
        Camera main = null, flat = null;
        ZalepiDesnoGore corner = null;
        zalepiDesnoSmash right = null;
        zalepiLevoSmash left = null;
        Build(() =>
        {
            main = Make<Camera>("Main Camera");
            main.tag = "MainCamera";
            flat = Make<Camera>("SmashCamera");
            flat.orthographic = true;
            corner = Make<ZalepiDesnoGore>("Corner");
            corner.transform.position = new Vector3(0f, 0f, 8f);
            // The corner object is to sit 1 unit in from the right edge and 2 down from the top,
            // at its depth of 8.
            corner.odstojanjeDesno = 1f;
            corner.odstojanjeGore = 2f;
            right = Make<zalepiDesnoSmash>("Right");
            right.GlavnaKameran = flat;
            left = Make<zalepiLevoSmash>("Left");
            left.GlavnaKamera = flat;
            left.transform.position = right.transform.position = new Vector3(0f, 3f, 1f);
        });
        // One frame lets each object move to its edge in its start code.
        Frames(1);

        // Adding the same (1, 2) back to the corner's position must land on the top-right screen
        // corner to within 0.5 px.
        Vector3 topRight = main.WorldToScreenPoint(corner.transform.position + new Vector3(1f, 2f, 0f));
        Assert.True(Mathf.Abs(topRight.x - Screen.width) < 0.5f && Mathf.Abs(topRight.y - Screen.height) < 0.5f, "corner at " + topRight);
        Assert.True(Mathf.Abs(flat.WorldToScreenPoint(right.transform.position).x - Screen.width) < 0.5f);
        // right meets the orthographic camera's right edge and left meets its left edge; left
        // keeps y 3, so only its x is moved.
        Assert.True(Mathf.Abs(flat.WorldToScreenPoint(left.transform.position).x) < 0.5f);
        Assert.Equal(3f, left.transform.position.y);
        NoExceptions();
    }
}
