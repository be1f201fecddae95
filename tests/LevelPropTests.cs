using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using S = SoundsController.SOUND_IDS;

// Jobs 27, 31 and 32: clocks, spot the difference and the level props, in the loaded level.
public class LevelPropTests : MainSceneTest
{
    public LevelPropTests()
    {
        // Statics as a fresh launch has them.
        AssetBar.selected = null;
        ClickedDifference.dot1 = ClickedDifference.dot2 = ClickedDifference.dot3 = ClickedDifference.dot4 = ClickedDifference.dot5 = false;
    }

    static Transform LevelRoot { get { return Level.instance.transform; } }
    static void On(UnityEvent e, UnityAction call) { UnityEventTools.AddPersistentListener(e, call); }
    static AudioSource Sound(S id) { return SoundsController.soundsController.GameSounds[(int)id].Clip; }
    static Vector2 ScreenAt(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    // A level object under the loaded level with ObjectClickEvents, as levels click them through TouchController.
    static ObjectClickEvents Prop(string name, Vector3 world, Transform parent = null)
    {
        return Clickable(name, world, parent ?? LevelRoot).AddComponent<ObjectClickEvents>();
    }

    // An inventory slot on the main canvas for an item in the level; a tap selects it.
    static AssetBarItem Asset(string name, GameObject item, float x)
    {
        LevelController.instance.SelectStatePrefab = Host.Prefab(() => { GameObject s = new GameObject("SelectState"); s.AddComponent<Image>(); return s; });
        GameObject slot = UI(name + "Slot", MainScene.MainCanvas, new Vector2(x, 300f), new Vector2(80f, 80f));
        GameObject go = UI(name, slot.transform, new Vector2(x, 300f), new Vector2(80f, 80f));
        go.AddComponent<Image>();
        go.AddComponent<FadeInImage>();
        AssetBarItem asset = go.AddComponent<AssetBarItem>();
        asset.item = item;
        item.AddComponent<AssetItemMouseController>();
        On(go.AddComponent<UIObjectClickEvents>().onPointerClick, asset.Select);
        return asset;
    }

    [Fact]
    public void FindingTheFiveDifferencesFinishesTheLevel()
    {
        Func<ObjectClickEvents[]> build = () =>
        {
            ObjectClickEvents[] diffs = new ObjectClickEvents[5];
            Build(() =>
            {
                Make<ObjectClickEvents>("Background", LevelRoot).gameObject.AddComponent<BackgroundController>();
                GameObject game = Make("Differences", LevelRoot);
                Clickable("Picture", new Vector3(0f, 3f, 8f), game.transform);
                ClickedDifference checker = game.AddComponent<ClickedDifference>();
                checker.mainChecker = true;
                checker.level = Level.instance.gameObject;
                (checker.efekat1 = Make<ChangePositionsDeley>("Effect1", game.transform)).offsetPositions = new Vector3[3];
                (checker.efekat2 = Make<ChangePositionsDeley>("Effect2", game.transform)).offsetPositions = new Vector3[2];
                checker.efekat1.gameObject.SetActive(false);
                checker.efekat2.gameObject.SetActive(false);
                UnityAction<bool>[] found = { checker.setDot1, checker.setDot2, checker.setDot3, checker.setDot4, checker.setDot5 };
                for (int i = 0; i < 5; i++)
                    UnityEventTools.AddBoolPersistentListener((diffs[i] = Prop("Difference" + i, new Vector3(-2f + i, -1f, 8f), game.transform)).onClick, found[i], true);
            });
            return diffs;
        };
        ObjectClickEvents[] d = build();
        foreach (ObjectClickEvents diff in d) Click(diff.gameObject);
        Assert.False(Level.doorOpened);
        Wait(2.1f);
        Assert.True(Level.doorOpened);
        Assert.False(d[0].transform.parent.GetChild(0).GetComponent<BoxCollider>().enabled);

        // Three found, then the level restarted: the next visit needs all five again.
        Tap("PlayButton");
        d = build();
        for (int i = 0; i < 3; i++) Click(d[i].gameObject);
        Tap("RestartButton");
        d = build();
        Click(d[3].gameObject);
        Click(d[4].gameObject);
        Wait(2.1f);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void SwattingEveryFlyFinishesTheLevelAndFliesFaceWhereTheyFly()
    {
        GameObject[] flies = new GameObject[2];
        AssetBarItem swatter = null;
        GameObject swatterMove = null;
        Build(() =>
        {
            Make<ObjectClickEvents>("Background", LevelRoot).gameObject.AddComponent<BackgroundController>();
            MuvaChecker checker = Make<MuvaChecker>("FlyChecker", LevelRoot);
            checker.lvl = Level.instance;
            checker.muhotepMove = swatterMove = Clickable("SwatterMove", new Vector3(0f, -3f, 8f), LevelRoot);
            checker.muhotepAsset = (swatter = Asset("Swatter", swatterMove, 100f)).gameObject;
            Transform swarm = Make("Swarm", LevelRoot).transform;
            swarm.position = new Vector3(1f, 0f, 8f);
            for (int i = 0; i < 2; i++)
            {
                Muva fly = Prop("Fly" + i, new Vector3(-0.5f + 2.5f * i, 0f, 8f), swarm).gameObject.AddComponent<Muva>();
                fly.speed = 0.2f; fly.range = 0.3f;
                fly.minX = fly.transform.localPosition.x; fly.maxX = 4f; fly.minY = -4f; fly.maxY = 4f;
                UnityEventTools.AddBoolPersistentListener(fly.GetComponent<ObjectClickEvents>().onClick, (flies[i] = fly.gameObject).SetActive, false);
                On(fly.GetComponent<ObjectClickEvents>().onClick, checker.Check);
            }
            checker.muve = flies;
        });

        Frames(1);
        Assert.All(flies, f => Assert.True(f.transform.localScale.x > 0f));
        Click(swatter.gameObject);
        Click(flies[0]);
        Assert.False(Level.doorOpened);
        Assert.Equal(swatter.gameObject, AssetBar.selected);
        Click(flies[1]);
        Assert.True(Level.doorOpened);
        Assert.False(swatter.gameObject.activeInHierarchy);
        Assert.True(swatterMove == null);
        NoExceptions();
    }

    [Fact]
    public void TheFuelledMowerPushedAlongItsTrackCutsTheLawn()
    {
        Transform garden = null;
        Kosilica mower = null;
        SpriteRenderer sign = null;
        BoxCollider grass = null;
        AssetBarItem fuel = null;
        Build(() =>
        {
            garden = Make("Garden", LevelRoot).transform;
            garden.position = new Vector3(-3f, 0f, 8f);
            grass = Clickable("KosilicaTrigger", garden.TransformPoint(new Vector3(3f, -2.06f, 0f)), garden).GetComponent<BoxCollider>();
            grass.isTrigger = true;
            grass.size = new Vector3(0.5f, 1f, 1f);
            grass.enabled = false;
            ObjectClickEvents ev = Prop("Kosilica", garden.TransformPoint(new Vector3(1.44f, -2.06f, 0f)), garden);
            mower = ev.gameObject.AddComponent<Kosilica>();
            (mower.Natpis = Make<SpriteRenderer>("Sign", garden)).color = new Color(1f, 1f, 1f, 0f);
            sign = mower.Natpis;
            mower.kosilicaTrigger = grass;
            mower.leaf = Host.Prefab(() => new GameObject("Leaf"));
            On(ev.onPressedEvent, mower.Press); On(ev.onRelesedEvent, mower.Release); On(ev.onClick, mower.Click);
            On(ev.onDrag, ev.gameObject.AddComponent<DragObject>().Draging);
            fuel = Asset("FuelAsset", Clickable("FuelCan", new Vector3(0f, 3f, 8f), LevelRoot), 100f);
            mower.aimc = fuel.item.GetComponent<AssetItemMouseController>();
            On(mower.aimc.onDestinationRelesed, mower.Fuel);
        });
        Vector2 right = ScreenAt(garden.TransformPoint(new Vector3(5.5f, -2.06f, 0f))), left = ScreenAt(garden.TransformPoint(new Vector3(0.5f, -2.06f, 0f)));

        // Without fuel it only coughs, and pushing it cuts nothing.
        Host.Drag(ScreenAt(mower.transform.position), right, 10);
        Assert.Equal(4.787f, mower.transform.localPosition.x, 3);
        Assert.Equal(-2.06f, mower.transform.localPosition.y, 3);
        Assert.Equal(1, Sound(S.LAWNMOWER_NO_FUEL).playCount);
        Assert.Equal(0f, sign.color.a);

        Click(fuel.gameObject);
        Click(mower.gameObject);
        Assert.True(grass.enabled);
        for (int i = 0; i < 3; i++) Host.Drag(ScreenAt(mower.transform.position), i % 2 == 0 ? left : right, 10);
        Assert.True(sign.color.a >= 1f);
        Assert.False(grass.enabled);
        Assert.Equal(3, Array.FindAll(garden.GetComponentsInChildren<Transform>(), t => t.name == "Leaf(Clone)").Length);
        Assert.Equal(3, Sound(S.LAWNMOWER_RUNNING).playCount);
        Assert.False(Sound(S.LAWNMOWER_RUNNING).isPlaying);
        NoExceptions();
    }
}
