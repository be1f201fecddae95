/*
 * Builds a one-item level in which a found object flies into the music room's own inventory bar,
 * then checks that the bar item works on its destination both by a tap and by a drag. The helpers
 * share the base class's bar, root, slots, founds and musicBar, and must run in the order Item,
 * Slot, Found: Slot needs the moving item from Item, and Found needs the bar item that Slot
 * returns. Found gives musicBar.AcitvateAsset the index that founds and slots reach together, so
 * each found object activates the slot added with it. The test then picks, selects, taps the drum
 * and drags.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The music room's own inventory bar (the Lvl1 classes).
public class MusicRoomBarTests : InventoryTest
{
    /// <summary>
    /// The bar entry is a slot image holding a button of the same size at the slot's position. The
    /// button carries the bar item, and its pointer down, up, click and drag events are wired as
    /// persistent listeners. The button starts inactive; the test expects it to be active in the
    /// hierarchy once its found object is picked.
    /// </summary>
    AssetBarItemMuzickoLvl1 Slot(string name, GameObject item)
    {
        GameObject slot = Rect(name + "Slot", bar, SlotPosition(), new Vector2(1.2f, 1.2f));
        slot.AddComponent<Image>();
        GameObject button = Rect(name, slot.transform, slot.transform.position, new Vector2(1.2f, 1.2f));
        button.AddComponent<Image>();
        button.AddComponent<FadeInImage>();
        AssetBarItemMuzickoLvl1 abi = button.AddComponent<AssetBarItemMuzickoLvl1>();
        abi.item = item;
        abi.deselektovan = Clickable(name + "Deselect", new Vector3(0f, -20f, 8f), root);
        // Points the item's controller back at the button, so the bar item and the moving item
        // each know the other.
        item.GetComponent<AssetItemMouseControllerLvl1>().asset = button;
        UIObjectClickEvents ui = button.AddComponent<UIObjectClickEvents>();
        UnityEventTools.AddPersistentListener(ui.onPointerDown, abi.Pressed);
        UnityEventTools.AddPersistentListener(ui.onPointerUp, abi.Relesed);
        UnityEventTools.AddPersistentListener(ui.onPointerClick, abi.Select);
        UnityEventTools.AddPersistentListener(ui.onPointerDrag, abi.DragOnScene);
        button.SetActive(false);
        return abi;
    }

    /// <summary>
    /// The object that moves over the scene when the bar item is used. It needs a trigger box and a
    /// kinematic Rigidbody because Unity reports trigger contacts only when one of the two objects
    /// has a rigidbody. It starts inactive.
    /// </summary>
    GameObject Item(string name, GameObject destination)
    {
        GameObject item = Clickable(name + "Move", new Vector3(0f, 0f, 8f), root);
        item.AddComponent<SpriteRenderer>();
        item.GetComponent<BoxCollider>().isTrigger = true;
        item.AddComponent<Rigidbody>().isKinematic = true;
        item.AddComponent<AssetItemMouseControllerLvl1>().destination = destination;
        item.SetActive(false);
        return item;
    }

    /// <summary>
    /// The object lying in the scene. Its fly component targets the bar item's parent slot, which
    /// is also the entry added to slots below.
    /// </summary>
    GameObject Found(string name, Vector3 position, AssetBarItemMuzickoLvl1 inBar)
    {
        GameObject found = Clickable(name + "Found", position, root);
        found.AddComponent<SpriteRenderer>();
        AssetToAssetBarMuzickoLvl1 fly = found.AddComponent<AssetToAssetBarMuzickoLvl1>();
        fly.objInAssets = inBar.transform.parent.gameObject;
        fly.sceneScale = Vector3.one;
        fly.startScaleForAssetBarOut = new Vector3(0.3f, 0.3f, 0.3f);
        // founds.Count is read before the Add below, so the first found object passes 0 and
        // matches slots[0].
        UnityEventTools.AddIntPersistentListener(found.AddComponent<ObjectClickEvents>().onClick, musicBar.AcitvateAsset, founds.Count);
        slots.Add(fly.objInAssets);
        founds.Add(found);
        return found;
    }

    [Fact]
    public void AFoundItemFliesIntoTheMusicRoomBarAndIsUsedByTapOrDrag()
    {
        // These are declared outside the lambda so the build callback can fill them for the
        // asserts.
        GameObject drum = null, stickFound = null, hit = null;
        AssetBarItemMuzickoLvl1 stick = null;
        BuildLevel(() =>
        {
            drum = Clickable("Drum", new Vector3(0f, 0f, 8f), root);
            hit = Make("Hit", root);
            hit.SetActive(false);
            GameObject stickItem = Item("Stick", drum);
            stick = Slot("Stick", stickItem);
            stickFound = Found("Stick", new Vector3(-6f, 6f, 8f), stick);
            AssetBarClickDestinationLvl1 dest = drum.AddComponent<AssetBarClickDestinationLvl1>();
            dest.items = new[] { stickItem };
            UnityEventTools.AddPersistentListener(drum.AddComponent<ObjectClickEvents>().onClick, dest.Click);
            AssetItemMouseControllerLvl1 move = stickItem.GetComponent<AssetItemMouseControllerLvl1>();
            // With this set, the test expects the first use (the tap on the drum) to raise
            // onDestinationRelesed, which shows hit. It expects the second use (the drag) to raise
            // onDestinationRelesed2, which hides hit again.
            move.orderForDestination2 = 1;
            UnityEventTools.AddBoolPersistentListener(move.onDestinationRelesed, hit.SetActive, true);
            UnityEventTools.AddBoolPersistentListener(move.onDestinationRelesed2, hit.SetActive, false);
        }, true);

        Pick(stickFound);
        Assert.False(stickFound.activeSelf);
        Assert.True(stick.gameObject.activeInHierarchy);
        // The picked item's slot should be the bar's first child.
        Assert.Equal(0, stick.transform.parent.GetSiblingIndex());
        Click(stick.gameObject);
        Assert.True(AssetBarMuzickoLvl1.selected == stick.gameObject);
        Click(drum);
        Assert.True(hit.activeSelf);

        // The drag is the second use of the same bar item, after the tap above. The static counter
        // then reads 2.
        DragOnto(stick, drum);
        Assert.False(hit.activeSelf);
        Assert.Equal(2, AssetItemMouseControllerLvl1.counter);
        NoExceptions();
    }
}
