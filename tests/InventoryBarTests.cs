/*
 * Builds its own level root with a Level, door, HintWithAssets, clickable background and a
 * screen-space canvas carrying the inventory bar. Helpers then fill the level: Item makes the
 * hidden scene object that a bar entry places, Slot makes the bar entry linked to that item, and
 * Found makes the clickable scene object that flies into the slot. Found records the slot and the
 * found object in two parallel lists, which BuildLevel copies into the bar after the caller's
 * parts run. The tests pick items by clicking, use them by tap-then-tap or by dragging, and assert
 * on AssetBar.selected, active flags, sibling indices and AssetItemMouseController.counter.
 */
using System;
using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// A level from the main scene with the inventory bar on its level canvas: found objects fly into
// bar slots, and a slot's button puts its item into the scene.
public abstract class InventoryTest : MainSceneTest
{
    protected Transform root, bar;
    protected Level level;
    protected AssetBar assetBar;
    protected AssetBarMuzickoLvl1 musicBar;
    /// <summary>
    /// Found fills these two lists in step, so slots[i] is the slot of founds[i]. xUnit creates a
    /// new class instance for each test, so both start empty.
    /// </summary>
    protected readonly List<GameObject> slots = new List<GameObject>(), founds = new List<GameObject>();

    // The level root, its background, and the bar of four empty slots on the right of the screen
    // (the music room's own bar and background with musicRoom).
    protected void BuildLevel(Action parts, bool musicRoom = false)
    {
        Build(() =>
        {
            root = Make("InventoryLevel").transform;
            level = root.gameObject.AddComponent<Level>();
            level.door = Make("Door", root);
            level.door.AddComponent<Animator>();
            level.toNextLvl = Make("ToNext", root);
            // The next-level object starts hidden.
            level.toNextLvl.SetActive(false);
            root.gameObject.AddComponent<HintWithAssets>();
            // The background is at z = 9, just behind the pieces at z = 8, and is scaled 30 by 30
            // to cover the view.
            GameObject background = Clickable("Background", new Vector3(0f, 0f, 9f), root);
            background.transform.localScale = new Vector3(30f, 30f, 1f);
            background.AddComponent<ObjectClickEvents>();
            if (musicRoom) background.AddComponent<BackgroundControllerMuzickoLvl1>();
            else background.AddComponent<BackgroundController>();

            GameObject canvas = new GameObject("LevelCanvas", typeof(RectTransform));
            canvas.transform.SetParent(root, false);
            canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            canvas.AddComponent<LevelCanvas>();
            canvas.AddComponent<AssetBarHelper>().x = Vector3.one;
            // The bar is centred at 95 percent of the viewport width and half its height, 1.5 wide
            // and 46 tall.
            bar = Rect("AssetBar", canvas.transform, Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0.5f, 8f)), new Vector2(1.5f, 46f)).transform;
            bar.gameObject.AddComponent<Image>();
            bar.gameObject.AddComponent<VerticalLayoutGroup>();
            if (musicRoom) musicBar = bar.gameObject.AddComponent<AssetBarMuzickoLvl1>();
            else assetBar = bar.gameObject.AddComponent<AssetBar>();
            // Four empty slots come first, so the first real slot is child 4, placed at viewport y
            // = 0.9 - 0.07 * 4 = 0.62.
            for (int i = 0; i < 4; i++) Rect("Empty" + i, bar, SlotPosition(), new Vector2(1.2f, 1.2f)).AddComponent<Image>();
            // The caller's parts run after the empties exist and before the lists are copied into
            // the bar.
            parts();
            // assets gets the slot containers and assetsOnScene the found objects, in the same
            // order.
            if (musicRoom) { musicBar.assets = slots.ToArray(); musicBar.assetsOnScene = founds.ToArray(); }
            else { assetBar.assets = slots.ToArray(); assetBar.assetsOnScene = founds.ToArray(); }
        });
        Frames(2);
    }

    // Slots stack down the bar, to the right of where the scene ends (AssetBarItem.maxRight).
    protected Vector3 SlotPosition() { return Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0.9f - 0.07f * bar.childCount, 8f)); }

    protected static GameObject Rect(string name, Transform parent, Vector3 position, Vector2 size)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Parenting with worldPositionStays false, then setting the world position directly,
        // places the rect at exactly the given point.
        go.transform.SetParent(parent, false);
        go.transform.position = position;
        ((RectTransform)go.transform).sizeDelta = size;
        return go;
    }

    // A bar slot whose button stands for the item; the button shows once its found object lands.
    protected AssetBarItem Slot(string name, GameObject item)
    {
        GameObject slot = Rect(name + "Slot", bar, SlotPosition(), new Vector2(1.2f, 1.2f));
        slot.AddComponent<Image>();
        // The button is a child at its slot's position, so a slot's own position also locates its
        // button.
        GameObject button = Rect(name, slot.transform, slot.transform.position, new Vector2(1.2f, 1.2f));
        button.AddComponent<Image>();
        button.AddComponent<FadeInImage>();
        // A trigger box with a kinematic Rigidbody lets Unity raise trigger events between the
        // button and scene colliders.
        BoxCollider box = button.AddComponent<BoxCollider>();
        box.size = new Vector3(1.2f, 1.2f, 0.1f);
        box.isTrigger = true;
        button.AddComponent<Rigidbody>().isKinematic = true;
        AssetBarItem abi = button.AddComponent<AssetBarItem>();
        abi.item = item;
        // Links the item back to its button through the controller's asset field; a null item
        // skips this.
        if (item != null) item.GetComponent<AssetItemMouseController>().asset = button;
        UIObjectClickEvents ui = button.AddComponent<UIObjectClickEvents>();
        // Pointer down, up, click and drag on the button map to the bar item's methods.
        UnityEventTools.AddPersistentListener(ui.onPointerDown, abi.Pressed);
        UnityEventTools.AddPersistentListener(ui.onPointerUp, abi.Relesed);
        UnityEventTools.AddPersistentListener(ui.onPointerClick, abi.Select);
        UnityEventTools.AddPersistentListener(ui.onPointerDrag, abi.DragOnScene);
        // The button is hidden until its found object has landed in the slot.
        button.SetActive(false);
        return abi;
    }

    // The object the bar item puts into the scene, aimed at its destination.
    protected GameObject Item(string name, GameObject destination, bool capsule = false)
    {
        GameObject item = Make(name + "Move", root);
        // Placed at z = 8 and inactive until a bar entry puts it into the scene.
        item.transform.position = new Vector3(0f, 0f, 8f);
        item.AddComponent<SpriteRenderer>();
        // A capsule collider is used only when asked for; only the chip item in BuildProps asks.
        Collider c = capsule ? (Collider)item.AddComponent<CapsuleCollider>() : item.AddComponent<BoxCollider>();
        c.isTrigger = true;
        item.AddComponent<Rigidbody>().isKinematic = true;
        item.AddComponent<AssetItemMouseController>().destination = destination;
        item.SetActive(false);
        return item;
    }

    // A found object: tapping it flies it into the slot of the bar item.
    protected GameObject Found(string name, Vector3 position, AssetBarItem inBar)
    {
        GameObject found = Clickable(name + "Found", position, root);
        found.AddComponent<SpriteRenderer>();
        AssetToAssetbar fly = found.AddComponent<AssetToAssetbar>();
        // objInAssets is the slot container, the button's parent, and that container is what goes
        // into slots.
        fly.objInAssets = inBar.transform.parent.gameObject;
        slots.Add(fly.objInAssets);
        fly.sceneScale = Vector3.one;
        fly.startScaleForAssetBarOut = new Vector3(0.3f, 0.3f, 0.3f);
        // founds.Count is read before the add, so the nth found object calls AcitvateAsset(n), its
        // index in assetsOnScene.
        UnityEventTools.AddIntPersistentListener(found.AddComponent<ObjectClickEvents>().onClick, assetBar.AcitvateAsset, founds.Count);
        founds.Add(found);
        return found;
    }

    // A found object taken into the bar.
    protected void Pick(GameObject found)
    {
        Click(found);
        // Two seconds for the flight into the bar.
        Wait(2f);
    }

    // Drags a bar item out onto a scene object and holds it there a moment before letting go.
    protected void DragOnto(Component from, GameObject to)
    {
        // 60 pointer steps from the button to the target, then two frames for the drop to settle.
        Host.Drag(Host.ScreenPointOf(from.gameObject), Host.ScreenPointOf(to), 60);
        Frames(2);
    }
}

// The inventory bar.
public class InventoryBarTests : InventoryTest
{
    GameObject lockGo, panel, keyFound, screwFound, opened, unscrewed;
    AssetBarItem key, screw;

    // A lock opened by tapping the key on it, and a panel that the screwdriver opens second.
    void BuildLockAndPanel()
    {
        // The lock is at (0, 1) and the panel at (0, -1), and each found object sits one unit to
        // the left of its target.
        BuildLevel(() =>
        {
            opened = Make("Opened", root);
            unscrewed = Make("Unscrewed", root);
            opened.SetActive(false);
            unscrewed.SetActive(false);
            lockGo = Clickable("Lock", new Vector3(0f, 1f, 8f), root);
            panel = Clickable("Panel", new Vector3(0f, -1f, 8f), root);
            GameObject keyItem = Item("Key", lockGo), screwItem = Item("Screwdriver", panel);
            key = Slot("Key", keyItem);
            screw = Slot("Screwdriver", screwItem);
            keyFound = Found("Key", new Vector3(-1f, 1f, 8f), key);
            screwFound = Found("Screwdriver", new Vector3(-1f, -1f, 8f), screw);
            // Only the lock shows something on a correct click; the panel's result comes from the
            // screwdriver's release event below.
            Destination(lockGo, keyItem, opened);
            Destination(panel, screwItem, null);
            AssetItemMouseController keyMove = keyItem.GetComponent<AssetItemMouseController>();
            // Releasing the key on its destination removes the key's slot container from the bar.
            UnityEventTools.AddObjectPersistentListener(keyMove.onDestinationRelesed, assetBar.RemoveFromAssets, key.transform.parent.gameObject);
            AssetItemMouseController screwMove = screwItem.GetComponent<AssetItemMouseController>();
            // The first test shows the screwdriver working after the key has been used; the second
            // shows it doing nothing on the panel before that.
            screwMove.orderForDestination = 1;
            UnityEventTools.AddBoolPersistentListener(screwMove.onDestinationRelesed, unscrewed.SetActive, true);
        });
    }

    void Destination(GameObject target, GameObject item, GameObject shows)
    {
        AssetBarClickDestination dest = target.AddComponent<AssetBarClickDestination>();
        // The destination accepts exactly one item, and its click is routed to dest.Click.
        dest.items = new[] { item };
        UnityEventTools.AddPersistentListener(target.AddComponent<ObjectClickEvents>().onClick, dest.Click);
        if (shows != null) UnityEventTools.AddBoolPersistentListener(dest.onCorrectClick, shows.SetActive, true);
    }

    [Fact]
    public void FoundItemsFlyIntoTheBarAndOpenTheirDestinationsByTapOrDrag()
    {
        BuildLockAndPanel();
        // Picking hides the found object, shows the button, and moves its slot to the top of the
        // bar.
        Pick(keyFound);
        Assert.False(keyFound.activeSelf);
        Assert.True(key.gameObject.activeInHierarchy);
        Assert.Equal(0, key.transform.parent.GetSiblingIndex());
        // Tapping the button selects it, and tapping the lock uses it: the lock opens, selection
        // clears and the key button hides.
        Click(key.gameObject);
        Assert.True(AssetBar.selected == key.gameObject);
        Click(lockGo);
        Assert.True(opened.activeSelf);
        Assert.True(AssetBar.selected == null);
        Assert.False(key.gameObject.activeSelf);

        Pick(screwFound);
        // The key's slot was removed, so the screwdriver's slot also lands at index 0.
        Assert.Equal(0, screw.transform.parent.GetSiblingIndex());
        DragOnto(screw, panel);
        Assert.True(unscrewed.activeSelf);
        // The item dropped on the panel is deactivated.
        Assert.False(screw.item.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AWrongItemOrAnItemOutOfTurnGoesBackUnused()
    {
        BuildLockAndPanel();
        Pick(keyFound);
        Click(key.gameObject);
        // With the key still selected, clicking the screwdriver's found object does not pick it
        // up; it only clears the selection.
        Pick(screwFound);
        Assert.True(screwFound.activeSelf);
        Assert.True(AssetBar.selected == null);

        Pick(screwFound);
        Click(screw.gameObject);
        // The screwdriver on the lock is the wrong item. On the panel it is out of turn because
        // the key is still unused. Both tries leave it in the bar.
        Click(lockGo);
        Assert.False(opened.activeSelf);
        Assert.True(AssetBar.selected == null);
        Click(screw.gameObject);
        Click(panel);
        Assert.False(unscrewed.activeSelf);
        Assert.True(AssetBar.selected == null);
        Assert.True(screw.gameObject.activeInHierarchy);
        NoExceptions();
    }

    [Fact]
    public void AnItemDraggedOverABottleDestinationAndAwayIsNotDroppedThere()
    {
        BuildLockAndPanel();
        GameObject shelf = null;
        // The shelf at (1.5, -1) gets OnTriggerEnterBocice with zelena1 set to the key item's
        // name, "KeyMove".
        Build(() => (shelf = Clickable("Shelf", new Vector3(1.5f, -1f, 8f), root)).AddComponent<OnTriggerEnterBocice>().zelena1 = key.item.name);
        Pick(keyFound);
        Vector2 from = Host.ScreenPointOf(key.gameObject), over = Host.ScreenPointOf(shelf), away = Camera.main.WorldToScreenPoint(new Vector3(-2f, -2f, 8f));
        Host.Pointer(from);
        Host.PointerDown();
        // The first 30 frames move from the button to the shelf and the next 30 from the shelf to
        // (-2, -2). For example, i = 45 gives 45/30 - 1 = 0.5, halfway away.
        for (int i = 1; i <= 60; i++) { Host.Pointer(i <= 30 ? Vector2.Lerp(from, over, i / 30f) : Vector2.Lerp(over, away, i / 30f - 1f)); Frames(1); }
        Host.PointerUp();
        Frames(2);
        // Ending away from the shelf leaves the counter at zero.
        Assert.Equal(0, AssetItemMouseController.counter);
        NoExceptions();
    }

    [Fact]
    public void TwoItemsMergeIntoOneByTapOrByDraggingOneOntoTheOther()
    {
        AssetBarItem battery = null, torch = null, rope = null, hook = null, lit = null, grapple = null;
        GameObject[] found = new GameObject[4];
        GameObject torchMerged = null, hookMerged = null;
        BuildLevel(() =>
        {
            string[] names = { "Battery", "Torch", "Rope", "Hook", "LitTorch", "Grapple" };
            AssetBarItem[] items = new AssetBarItem[6];
            // Six bar items, but only the first four have found objects; LitTorch and Grapple
            // appear only through merges.
            for (int i = 0; i < 6; i++) items[i] = Slot(names[i], Item(names[i], null));
            for (int i = 0; i < 4; i++) found[i] = Found(names[i], new Vector3(-1f, 1.5f - i, 8f), items[i]);
            battery = items[0]; torch = items[1]; rope = items[2]; hook = items[3]; lit = items[4]; grapple = items[5];
            // The result buttons are active inside inactive containers, so activating a container
            // shows the whole result at once.
            foreach (AssetBarItem result in new[] { lit, grapple })
            {
                result.gameObject.SetActive(true);
                result.transform.parent.gameObject.SetActive(false);
            }
            // The torch joins the battery button and shows the LitTorch container; the hook does
            // the same with the rope and the Grapple container.
            torch.connectWithOtherAsset = new[] { battery.gameObject, lit.transform.parent.gameObject };
            hook.connectWithOtherAsset = new[] { rope.gameObject, grapple.transform.parent.gameObject };
            torchMerged = Make("TorchMerged", root);
            hookMerged = Make("HookMerged", root);
            torchMerged.SetActive(false);
            hookMerged.SetActive(false);
            UnityEventTools.AddBoolPersistentListener(torch.MergeAssets, torchMerged.SetActive, true);
            UnityEventTools.AddBoolPersistentListener(hook.MergeAssets, hookMerged.SetActive, true);
        });
        foreach (GameObject f in found) Pick(f);

        // Tapping the battery and then the torch merges them. LitTorch appears at sibling index 1,
        // the torch container and battery button go inactive, and MergeAssets fires.
        Click(battery.gameObject);
        Click(torch.gameObject);
        Assert.True(lit.gameObject.activeInHierarchy);
        Assert.Equal(1, lit.transform.parent.GetSiblingIndex());
        Assert.False(torch.transform.parent.gameObject.activeSelf);
        Assert.False(battery.gameObject.activeSelf);
        Assert.True(torchMerged.activeSelf);

        // Dragging the hook onto the rope merges them; Grapple appears at sibling index 2.
        Host.Drag(Host.ScreenPointOf(hook.gameObject), Host.ScreenPointOf(rope.gameObject), 20);
        Assert.True(grapple.gameObject.activeInHierarchy);
        Assert.Equal(2, grapple.transform.parent.GetSiblingIndex());
        Assert.False(hook.gameObject.activeSelf);
        Assert.True(hookMerged.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AnItemDraggedOutStaysInItsFieldAndShowsTheSpotWhileLeftOfIt()
    {
        GameObject vaseFound = null, spot = null;
        AssetBarItem vase = null;
        BuildLevel(() =>
        {
            GameObject item = Item("Vase", null);
            FieldOfMove field = item.AddComponent<FieldOfMove>();
            // The vase item may only move within -5..5 on both axes.
            field.minX = field.minY = -5f;
            field.maxX = field.maxY = 5f;
            vase = Slot("Vase", item);
            // The found object lies at (-6, 6), outside the field.
            vaseFound = Found("Vase", new Vector3(-6f, 6f, 8f), vase);
            spot = Make("Spot", root);
            spot.SetActive(false);
            AssetPositionEnable table = Make<AssetPositionEnable>("Table", root);
            // The table watches the vase item and switches on the spot.
            table.assetsOnScene = new[] { item };
            table.fieldToTurnON = spot;
        });
        Pick(vaseFound);
        // The drag ends at x = -8, three units beyond the field's left edge.
        Vector2 from = Host.ScreenPointOf(vase.gameObject), to = Camera.main.WorldToScreenPoint(new Vector3(-8f, 0f, 8f));
        Host.Pointer(from);
        Host.PointerDown();
        // Here a frame runs before each pointer step, so the last position is applied just before
        // release.
        for (int i = 1; i <= 60; i++) { Frames(1); Host.Pointer(Vector2.Lerp(from, to, i / 60f)); }
        Host.PointerUp();
        Frames(2);
        // The item stops at the field's left edge, between -5 and -4.
        Assert.InRange(vase.item.transform.position.x, -5f, -4f);
        Assert.True(spot.activeSelf);
        // Tapping the vase button again hides the spot.
        Click(vase.gameObject);
        Assert.False(spot.activeSelf);
        NoExceptions();
    }

    // Item props of the level: a pot lid, a cat bowl, a scale, two lanterns and a swept floor.
    GameObject lid, kljuc, keyPos, bowl, food, scale, dirt, dustpanFull;
    GameObject[] found = new GameObject[6], lanterns = new GameObject[2], wicks = new GameObject[2], lamps = new GameObject[2], lights = new GameObject[2];
    AssetBarItem[] inBar = new AssetBarItem[6];
    /// <summary>
    /// Indices into names, items, inBar and found; the order matches the names array in BuildProps.
    /// </summary>
    const int Glove = 0, CanFood = 1, Chip = 2, Petroleum = 3, Match = 4, Broom = 5;

    void BuildProps()
    {
        BuildLevel(() =>
        {
            string[] names = { "Rukavica", "CanFoodAsset", "CrvenaCinija", "Petrolej", "Sibica", "Metla" };
            scale = Clickable("Vaga", new Vector3(0f, 8f, 8f), root);
            dirt = Clickable("Dirt", new Vector3(4f, -8f, 8f), root);
            GameObject[] items = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Only the chip gets a destination, the scale, and a capsule collider.
                items[i] = Item(names[i], i == Chip ? scale : null, i == Chip);
                inBar[i] = Slot(names[i], items[i]);
                // Found objects sit at x = -11 with y = 12 - 3i: 12, 9, 6, 3, 0 and -3.
                found[i] = Found(names[i], new Vector3(-11f, 12f - 3f * i, 8f), inBar[i]);
            }

            GameObject stove = Make("Stove", root);
            Make("SteamHolder", stove.transform);
            lid = Clickable("Serpa", new Vector3(-8f, 8f, 8f), stove.transform);
            lid.AddComponent<SpriteRenderer>();
            // The key is at the lid's x and y but at z = 8.5, behind it, with its collider off
            // until it is freed.
            kljuc = Clickable("Kljuc", new Vector3(-8f, 8f, 8.5f), root);
            kljuc.GetComponent<BoxCollider>().enabled = false;
            keyPos = Make("KljucPos", root);
            // The key's end spot is four units below the lid, at (-8, 4, 8).
            keyPos.transform.position = new Vector3(-8f, 4f, 8f);
            Serpa serpa = lid.AddComponent<Serpa>();
            serpa.steamParticle = Host.Prefab(() => new GameObject("Steam"));
            serpa.speed = 0.2f;
            serpa.Kljuc = kljuc;
            serpa.KljucPos = keyPos.transform;
            serpa.SerpaCol = Clickable("Pot", new Vector3(-8f, 6f, 8f), stove.transform).GetComponent<BoxCollider>();
            // The lid component holds the glove's bar button.
            serpa.rukavicaUAssetBaru = inBar[Glove].gameObject;

            food = Make("Food", root);
            food.SetActive(false);
            bowl = Clickable("Bowl", new Vector3(-4f, 8f, 8f), root);
            CinijaCheck cat = bowl.AddComponent<CinijaCheck>();
            UnityEventTools.AddPersistentListener(bowl.AddComponent<ObjectClickEvents>().onClick, cat.Click);
            cat.aimc = items[CanFood].GetComponent<AssetItemMouseController>();
            // The cat check holds the can food's controller; releasing that item on its
            // destination shows the food.
            UnityEventTools.AddBoolPersistentListener(cat.aimc.onDestinationRelesed, food.SetActive, true);

            Vaga vaga = scale.AddComponent<Vaga>();
            // Three hidden weights; child 0, Weight0, is the one the chip's release switches on.
            for (int i = 0; i < 3; i++) Make("Weight" + i, scale.transform).SetActive(false);
            UnityEventTools.AddPersistentListener(items[Chip].GetComponent<AssetItemMouseController>().onDestinationRelesed, vaga.Check);
            UnityEventTools.AddBoolPersistentListener(items[Chip].GetComponent<AssetItemMouseController>().onDestinationRelesed, scale.transform.GetChild(0).gameObject.SetActive, true);

            SvetloCheck light = Make<SvetloCheck>("Lights", root);
            light.PetrolejAsset = inBar[Petroleum].gameObject;
            light.PetrolejMove = items[Petroleum];
            light.SibicaAsset = inBar[Match].gameObject;
            light.SibicaMove = items[Match];
            for (int i = 0; i < 2; i++)
            {
                lamps[i] = Make("EmptyLamp" + i, root);
                lights[i] = Make("Light" + i, root);
                lights[i].SetActive(false);
                // Lanterns sit at x = -8 and -5 on y = -4 and hide their empty lamp. Wicks sit
                // below at y = -7 and show the lit version.
                lanterns[i] = LightDestination("Fenjer" + i, new Vector3(-8f + 3f * i, -4f, 8f), items[Petroleum], light.Check, lamps[i], false);
                wicks[i] = LightDestination("Fitilj" + i, new Vector3(-8f + 3f * i, -7f, 8f), items[Match], light.Sibica, lights[i], true);
            }
            light.lampe = lamps;
            light.objsToTurnOn = lights;
            // A petroleum release on a destination removes the petroleum slot from the bar.
            UnityEventTools.AddObjectPersistentListener(items[Petroleum].GetComponent<AssetItemMouseController>().onDestinationRelesed, assetBar.RemoveFromAssets, inBar[Petroleum].transform.parent.gameObject);

            Djubre sweep = dirt.AddComponent<Djubre>();
            dirt.AddComponent<SpriteRenderer>();
            dirt.GetComponent<BoxCollider>().isTrigger = true;
            sweep.lopatica = Make("Dustpan", root);
            dustpanFull = Make("DustpanFull", root);
            // The full dustpan starts fully transparent; the sweep test expects alpha 1 at the
            // end.
            dustpanFull.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            sweep.lopaticaSaHranom = dustpanFull;
            sweep.metla = items[Broom];
            sweep.metlaAsset = inBar[Broom].gameObject;
            sweep.speed = 0.5f;
            sweep.lvl = level;
            DjubreTriggerEnter enter = dirt.AddComponent<DjubreTriggerEnter>();
            // "MetlaMove" is the broom item's name, since Item adds "Move" to "Metla".
            enter.otherName = "MetlaMove";
            UnityEventTools.AddPersistentListener(enter.OnOtherEnter, sweep.CleanExit);
        });
        foreach (GameObject f in found) Pick(f);
    }

    // A spot that takes the selected item on a tap, then shows or hides a part and tells the check.
    GameObject LightDestination(string name, Vector3 position, GameObject item, UnityEngine.Events.UnityAction check, GameObject part, bool show)
    {
        // The spot gets a trigger event, a one-item click destination and a click listener calling
        // ClickSelfTrigerEvents.
        GameObject go = Clickable(name, position, root);
        go.AddComponent<OnTriggerEnterEvent>();
        AssetBarClickDestination dest = go.AddComponent<AssetBarClickDestination>();
        dest.items = new[] { item };
        UnityEventTools.AddPersistentListener(go.AddComponent<ObjectClickEvents>().onClick, dest.ClickSelfTrigerEvents);
        // On a correct click the part is set to show, and then the check callback runs.
        UnityEventTools.AddBoolPersistentListener(dest.onCorrectClick, part.SetActive, show);
        UnityEventTools.AddPersistentListener(dest.onCorrectClick, check);
        return go;
    }

    [Fact]
    public void TheGloveLiftsTheLidAndTheKeySlidesOutOnceItHasFaded()
    {
        BuildProps();
        Vector3 start = kljuc.transform.position;
        Click(inBar[Glove].gameObject);
        Click(lid);
        // Five frames after the glove is used, the key has not moved yet.
        Frames(5);
        Assert.Equal(start.y, kljuc.transform.position.y);
        Wait(2f);
        // Two seconds later the key is within 0.01 of its end spot, its collider is on, the lid is
        // faded out and the glove is still selected.
        Assert.True(Vector3.Distance(keyPos.transform.position, kljuc.transform.position) < 0.01f);
        Assert.True(kljuc.GetComponent<BoxCollider>().enabled);
        Assert.True(lid.GetComponent<SpriteRenderer>().color.a <= 0f);
        Assert.True(AssetBar.selected == inBar[Glove].gameObject);
        NoExceptions();
    }

    [Fact]
    public void CanFoodFeedsTheCatAndOtherItemsDoNot()
    {
        BuildProps();
        Click(inBar[Glove].gameObject);
        // The glove on the bowl does nothing; the can food then fills it and turns off the bowl's
        // collider.
        Click(bowl);
        Assert.False(food.activeSelf);
        Click(inBar[CanFood].gameObject);
        Click(bowl);
        Assert.True(food.activeSelf);
        Assert.False(bowl.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void AChipWeighedOnTheScaleComesBackToTheBar()
    {
        BuildProps();
        DragOnto(inBar[Chip], scale);
        Assert.True(scale.transform.GetChild(0).gameObject.activeSelf);
        // While on the scale the chip counts as one placed item.
        Assert.Equal(1, AssetItemMouseController.counter);
        Wait(1.5f);
        // After 1.5 seconds the weight hides and the count returns to zero, so the chip can be
        // weighed again.
        Assert.False(scale.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, AssetItemMouseController.counter);
        DragOnto(inBar[Chip], scale);
        Assert.True(scale.transform.GetChild(0).gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void PetroleumInBothLanternsAndTwoStrikesOfTheMatchLightThem()
    {
        BuildProps();
        Click(inBar[Petroleum].gameObject);
        Click(lanterns[0]);
        // One lantern keeps the petroleum selected; the second uses it up and hides its button.
        Assert.True(AssetBar.selected == inBar[Petroleum].gameObject);
        Click(lanterns[1]);
        Assert.False(inBar[Petroleum].gameObject.activeSelf);
        Click(inBar[Match].gameObject);
        Click(wicks[0]);
        // The match works the same way: the first wick keeps it selected, and the second lights
        // both and hides the match button.
        Assert.True(AssetBar.selected == inBar[Match].gameObject);
        Click(wicks[1]);
        Assert.True(lights[0].activeSelf && lights[1].activeSelf);
        Assert.False(inBar[Match].gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void SweepingTheFloorWithTheBroomFinishesTheLevel()
    {
        BuildProps();
        // off is 200 pixels above the dirt on screen.
        Vector2 on = Host.ScreenPointOf(dirt), off = on + new Vector2(0f, 200f);
        Host.Pointer(Host.ScreenPointOf(inBar[Broom].gameObject));
        Host.PointerDown();
        Frames(1);
        // 61 frames over the dirt, with the y offset alternating between 0 and 1 pixel so the
        // pointer keeps moving.
        for (int i = 0; i <= 60; i++) { Host.Pointer(on + new Vector2(0f, i % 2)); Frames(1); }
        // Moves off the dirt and back on before release.
        Host.Pointer(off);
        Frames(2);
        Host.Pointer(on);
        Frames(2);
        Host.PointerUp();
        Wait(2f);
        // The full dustpan's alpha must reach 1 to three decimal places.
        Assert.Equal(1f, dustpanFull.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }
}
