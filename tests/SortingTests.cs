using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;

// Job 24: drag onto a slot and sorting, in the loaded level of the main scene (pieces at z = 8).
public class SortingTests : MainSceneTest
{
    static GameObject Piece(string name, float x, float y, bool trigger = false)
    {
        GameObject go = Clickable(name, new Vector3(x, y, 8f), Level.instance.transform);
        go.GetComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    static void Events(GameObject go, UnityAction press, UnityAction drag, UnityAction release, UnityAction click)
    {
        ObjectClickEvents e = go.AddComponent<ObjectClickEvents>();
        UnityEventTools.AddPersistentListener(e.onPressedEvent, press);
        UnityEventTools.AddPersistentListener(e.onDrag, drag);
        UnityEventTools.AddPersistentListener(e.onRelesedEvent, release);
        UnityEventTools.AddPersistentListener(e.onClick, click);
    }

    static void DragOnto(GameObject piece, GameObject box)
    {
        Host.Drag(Host.ScreenPointOf(piece), Camera.main.WorldToScreenPoint(box.transform.position), 10);
    }

    // A counter that finishes the level when it reaches two.
    static GameObject LevelCounter<T>() where T : Component
    {
        GameObject go = Make("Counter", Level.instance.transform);
        if (typeof(T) == typeof(Counter)) { Counter c = go.AddComponent<Counter>(); c.finishCounter = 2; UnityEventTools.AddPersistentListener(c.onFinishCounter, Level.instance.FinishLevel); }
        else { CounterBio c = go.AddComponent<CounterBio>(); c.finishCounter = 2; UnityEventTools.AddPersistentListener(c.onFinishCounter, Level.instance.FinishLevel); }
        return go;
    }

    // Slovo1 pieces for box 1 (Grcka) and box 2 (Rim), and the two boxes.
    GameObject[] Words()
    {
        GameObject[] all = new GameObject[4];
        Build(() =>
        {
            GameObject counter = LevelCounter<Counter>();
            all[2] = Piece("kutijaGrcka", -1.5f, 2f, true);
            all[3] = Piece("kutijaRim", 1.5f, 2f, true);
            for (int i = 0; i < 2; i++)
            {
                GameObject w = all[i] = Piece("Word" + i, i * 3f - 1.5f, -2f);
                w.AddComponent<SpriteRenderer>();
                Slovo1 s = w.AddComponent<Slovo1>();
                s.kutija = i + 1;
                s.boxPosition = all[2 + i].transform;
                s.finishPosition = all[2 + i].transform.localPosition;
                s.counter = counter;
                Events(w, s.Pressed, s.Move, s.Relesed, s.Clicked);
            }
        });
        return all;
    }

    [Fact]
    public void Slovo1PiecesDroppedInTheirBoxesFinishTheLevel()
    {
        GameObject[] all = Words();
        DragOnto(all[0], all[2]);
        DragOnto(all[1], all[3]);
        Assert.False(all[0].GetComponent<Collider>().enabled);
        Wait(0.1f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ASlovo1PieceInTheWrongBoxSendsThePlacedOnesBack()
    {
        GameObject[] all = Words();
        DragOnto(all[0], all[2]);
        DragOnto(all[1], all[2]);
        Wait(1f);
        Assert.True(all[0].GetComponent<Collider>().enabled);
        Assert.Equal(-2f, all[0].transform.position.y, 2);
        Assert.Equal(-2f, all[1].transform.position.y, 2);
        Assert.Equal(0, all[2].transform.parent.Find("Counter").GetComponent<Counter>().counter);
        NoExceptions();
    }

    // Animals for box 1 (zaba, pacov) and box 2 (ptica), each with its shadow, over the box "Kutu".
    AnimalBox[] Animals(GameObject wrong)
    {
        AnimalBox[] all = new AnimalBox[3];
        Build(() =>
        {
            GameObject counter = LevelCounter<CounterBio>();
            GameObject box = Piece("Kutu", 0f, 2f, true);
            string[] names = { "zaba", "Pacov", "ptica" };
            for (int i = 0; i < 3; i++)
            {
                GameObject go = Piece(names[i], i * 1.5f - 1.5f, -2f);
                go.AddComponent<SpriteRenderer>();
                AnimalBox a = all[i] = go.AddComponent<AnimalBox>();
                a.kutija = i < 2 ? 1 : 2;
                a.senka = Make<SpriteRenderer>("Senka" + i, Level.instance.transform).gameObject;
                a.boxPosition = box.transform;
                a.counter = counter;
                a.objectToDisable = box;
                UnityEventTools.AddBoolPersistentListener(a.WrongOne, wrong.SetActive, true);
                Events(go, a.Pressed, a.Move, a.Relesed, a.Clicked);
            }
        });
        return all;
    }

    [Fact]
    public void AnimalBoxAnimalsDroppedInTheirBoxFinishTheLevelWithTheirShadowsHidden()
    {
        AnimalBox[] all = Animals(Make("Wrong"));
        GameObject box = GameObject.Find("Kutu");
        DragOnto(all[0].gameObject, box);
        Wait(0.5f);
        Assert.False(all[0].senka.GetComponent<SpriteRenderer>().enabled);
        DragOnto(all[1].gameObject, box);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AnAnimalInTheWrongBoxSendsTheSortedOnesBack()
    {
        GameObject wrong = Make("Wrong");
        wrong.SetActive(false);
        AnimalBox[] all = Animals(wrong);
        GameObject box = GameObject.Find("Kutu");
        DragOnto(all[0].gameObject, box);
        DragOnto(all[2].gameObject, box);
        Assert.True(wrong.activeSelf);
        Wait(1f);
        Assert.True(all[0].GetComponent<Collider>().enabled);
        Assert.Equal(-2f, all[0].transform.position.y, 2);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ASelectedFishIsDrawnOnTopUntilAnotherAnimalIsPicked()
    {
        AnimalBox[] all = Animals(Make("Wrong"));
        GameObject fish = null;
        Build(() =>
        {
            fish = Piece("ribica", 1.5f, 0f);
            fish.AddComponent<SpriteRenderer>().sprite = MainScene.Blank("ribica7");
            fish.AddComponent<animatBio>().animalSprite = new[] { fish.GetComponent<SpriteRenderer>().sprite };
            fish.AddComponent<Fish>();
            AnimalBox a = fish.AddComponent<AnimalBox>();
            a.objectToDisable = all[0].objectToDisable;
            a.counter = all[0].counter;
            Events(fish, a.Pressed, a.Move, a.Relesed, a.Clicked);
        });
        Click(fish);
        Frames(2);
        Assert.Equal(18, fish.GetComponent<SpriteRenderer>().sortingOrder);
        Click(all[2].gameObject);
        Frames(2);
        Assert.Equal(7, fish.GetComponent<SpriteRenderer>().sortingOrder);
        NoExceptions();
    }
}
