/*
 * Tests drag-and-drop sorting puzzles inside the loaded level. They cover Slovo1 words into boxes,
 * AnimalBox animals into a box, Book5_3 books between Plocice5_3 shelves, Znakovi signs into
 * CombinationMini places, and OnTriggerDestination zones. Each helper builds its pieces with the
 * statically imported Piece and Trigger and wires their pointer handlers with Events. Counters,
 * the main shelf or the combination lead to Level.instance.FinishLevel, so success shows as
 * Level.doorOpened. Pieces are moved with Host.Drag between screen points, or selected and placed
 * by clicks.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;
using static PuzzleParts;

// Drag onto a slot and sorting, in the loaded level of the main scene (pieces at z = 8).
public class SortingTests : MainSceneTest
{
    /// <summary>
    /// A Piece whose box collider is a trigger, used for boxes, slots and zones.
    /// </summary>
    static GameObject Trigger(string name, float x, float y)
    {
        GameObject go = Piece(name, x, y);
        go.GetComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static void DragOnto(GameObject piece, GameObject box)
    {
        Host.Drag(Host.ScreenPointOf(piece), Screen(box.transform.position), 10);
    }

    // A counter that finishes the level when it reaches two.
    static GameObject LevelCounter<T>() where T : Component
    {
        GameObject go = Make("Counter", Level.instance.transform);
        // Both counter types get a finish count of 2 wired to FinishLevel. T only picks which type
        // is added.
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
            all[2] = Trigger("kutijaGrcka", -1.5f, 2f);
            all[3] = Trigger("kutijaRim", 1.5f, 2f);
            for (int i = 0; i < 2; i++)
            {
                GameObject w = all[i] = Piece("Word" + i, i * 3f - 1.5f, -2f);
                w.AddComponent<SpriteRenderer>();
                Slovo1 s = w.AddComponent<Slovo1>();
                // Word 0 belongs in box 1 (Grcka) and word 1 in box 2 (Rim). boxPosition and
                // finishPosition are taken from the matching box.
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
        // A word placed in its own box has its collider turned off.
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
        // The second word goes into the first word's box, which is the wrong one.
        DragOnto(all[1], all[2]);
        Wait(1f);
        Assert.True(all[0].GetComponent<Collider>().enabled);
        // Both words are back at their start height.
        Assert.Equal(-2f, all[0].transform.position.y, 2);
        Assert.Equal(-2f, all[1].transform.position.y, 2);
        // The counter is found as a sibling of the box and is back to zero after the wrong drop.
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
            GameObject box = Trigger("Kutu", 0f, 2f);
            string[] names = { "zaba", "Pacov", "ptica" };
            for (int i = 0; i < 3; i++)
            {
                GameObject go = Piece(names[i], i * 1.5f - 1.5f, -2f);
                go.AddComponent<SpriteRenderer>();
                AnimalBox a = all[i] = go.AddComponent<AnimalBox>();
                // The first two animals belong in box 1 and the third in box 2, but all share the
                // one box "Kutu". A box-1 animal is right there, and the third one is wrong.
                a.kutija = i < 2 ? 1 : 2;
                a.senka = Make<SpriteRenderer>("Senka" + i, Level.instance.transform).gameObject;
                a.boxPosition = box.transform;
                a.counter = counter;
                a.objectToDisable = box;
                // WrongOne is expected to switch the given object on.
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
        // Once the animal is in the box, its shadow's renderer is turned off.
        Assert.False(all[0].senka.GetComponent<SpriteRenderer>().enabled);
        // The second box-1 animal brings the counter to two, which finishes the level.
        DragOnto(all[1].gameObject, box);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AnAnimalInTheWrongBoxSendsTheSortedOnesBack()
    {
        GameObject wrong = Make("Wrong");
        // The object starts inactive, so activeSelf below shows that WrongOne fired.
        wrong.SetActive(false);
        AnimalBox[] all = Animals(wrong);
        GameObject box = GameObject.Find("Kutu");
        DragOnto(all[0].gameObject, box);
        // The third animal belongs in box 2, so dropping it in "Kutu" sends the sorted animal
        // back.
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
        // The selected fish is expected to have sorting order 18.
        Assert.Equal(18, fish.GetComponent<SpriteRenderer>().sortingOrder);
        Click(all[2].gameObject);
        Frames(2);
        // Picking another animal is expected to drop the fish's sorting order to 7.
        Assert.Equal(7, fish.GetComponent<SpriteRenderer>().sortingOrder);
        NoExceptions();
    }

    // Three shelves; the main one holds books 1 to 5 from the bottom, book 6 lies on shelf 2.
    Book5_3[] Books()
    {
        // Indexed by velicina 1 to 6. Index 0 stays empty.
        Book5_3[] books = new Book5_3[7];
        Build(() =>
        {
            Transform bookcase = Make("Bookcase", Make("Front", Level.instance.transform).transform).transform;
            bookcase.position = new Vector3(0f, 1f, 8f);
            Plocice5_3[] shelves = new Plocice5_3[3];
            for (int i = 0; i < 3; i++)
            {
                shelves[i] = Make<Plocice5_3>("Shelf" + i, bookcase);
                // The shelves stand at local x -2, 0 and 2.
                shelves[i].positionXForLocalBooks = i * 2f - 2f;
            }
            shelves[0].glavnaPloca = true;
            UnityEventTools.AddPersistentListener(shelves[0].onFinish, Level.instance.FinishLevel);
            for (int v = 1; v <= 6; v++)
            {
                // Books 1 to 5 fill slots 0 to 4 of the main shelf, and book 6 takes slot 0 of
                // shelf 1.
                Plocice5_3 shelf = shelves[v < 6 ? 0 : 1];
                int slot = v < 6 ? v - 1 : 0;
                GameObject go = Make("Book" + v, bookcase);
                go.transform.localPosition = new Vector3(shelf.positionXForLocalBooks, Plocice5_3.positionsY[slot], 0f);
                go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.3f, 0.3f);
                go.AddComponent<SpriteRenderer>();
                Book5_3 b = books[v] = go.AddComponent<Book5_3>();
                b.velicina = v;
                b.ploca1 = shelves[0].gameObject; b.ploca2 = shelves[1].gameObject; b.ploca3 = shelves[2].gameObject;
                b.currnetPloca = shelf.gameObject;
                // Marks the slot as taken by this book.
                shelf.positionsTaken[slot] = go;
                // Press handles both the press and the click.
                Events(go, b.Press, b.Drag, b.MouseUp, b.Press);
            }
        });
        return books;
    }

    static void DragToShelf(Book5_3 book, int shelf)
    {
        // Aims at the shelf's x in bookcase coordinates, at local y 0.
        Vector3 to = book.transform.parent.TransformPoint(new Vector3(shelf * 2f - 2f, 0f, 0f));
        Host.Drag(Host.ScreenPointOf(book.gameObject), Screen(to), 10);
    }

    [Fact]
    public void Book5_3TheLastBookOnTheMainShelfFinishesTheLevel()
    {
        Book5_3[] books = Books();
        DragToShelf(books[6], 0);
        // Book 6 lands in slot 5, above the five books already on the main shelf.
        Assert.Equal(Plocice5_3.positionsY[5], books[6].transform.localPosition.y, 3);
        // The book's current shelf is now the main shelf, which every book holds as ploca1.
        Assert.Equal(books[1].ploca1, books[6].currnetPloca);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ABook5_3OntoAShelfWithABookThatMayNotCarryItGoesBack()
    {
        Book5_3[] books = Books();
        Vector3 from = books[5].transform.localPosition;
        // Book 5 is dragged onto shelf 1, where book 6 lies. The test expects the placing sound
        // once and the book returned to the main shelf.
        DragToShelf(books[5], 1);
        Assert.Equal(1, Played(SoundsController.SOUND_IDS.POZICIONIRANJE_KNJIGE));
        Assert.Equal(from.x, books[5].transform.localPosition.x, 3);
        Assert.Equal(books[1].ploca1, books[5].currnetPloca);
        NoExceptions();
    }

    // Three sign pieces (minus, plus, jednako) and the three slots that must read plus, jednako, minus.
    GameObject[] Signs()
    {
        GameObject[] all = new GameObject[6];
        Build(() =>
        {
            Level.instance.gameObject.AddComponent<Animator>();
            CombinationMini comb = Make<CombinationMini>("Combination", Level.instance.transform);
            comb.lvl = Level.instance;
            comb.tabla = Piece("Tabla", 3f, 3f);
            comb.places = new GameObject[3];
            comb.colliders = new BoxCollider[3];
            string[] signs = { "minus", "plus", "jednako" };
            for (int i = 0; i < 3; i++)
            {
                // Piece i carries a child named minus, plus or jednako, in that order.
                GameObject piece = all[i] = Piece("Znak" + i, i * 1.5f - 1.5f, -2f);
                piece.AddComponent<Animator>();
                piece.AddComponent<OnTriggerEnterEvent>();
                Make(signs[i], piece.transform);
                Znakovi z = piece.AddComponent<Znakovi>();
                z.comb = comb;
                // oldPlace records the start position the piece returns to.
                z.oldPlace = Make("Old" + i, Level.instance.transform).transform;
                z.oldPlace.position = piece.transform.position;
                UnityEventTools.AddPersistentListener(piece.AddComponent<ObjectClickEvents>().onClick, z.Click);
                comb.colliders[i] = piece.GetComponent<BoxCollider>();
                // The places stand above the pieces at y = 1 and are also the combination's
                // places.
                GameObject place = all[3 + i] = comb.places[i] = Trigger("Place" + i, i * 1.5f - 1.5f, 1f);
                place.AddComponent<TriggerEvent>();
                Znakovi slot = place.AddComponent<Znakovi>();
                slot.comb = comb;
                UnityEventTools.AddPersistentListener(place.AddComponent<ObjectClickEvents>().onClick, slot.placeClicked);
            }
        });
        return all;
    }

    [Fact]
    public void AnObjectLeftInADestinationWithStayOnFiresItsEnterOnce()
    {
        int entered = 0, poured = 0;
        Build(() =>
        {
            // Both zones take an object that starts inside them, with the stay check and the
            // release flag on.
            OnTriggerDestination zone = Trigger("Zone", 2f, 0f).AddComponent<OnTriggerDestination>();
            zone.otherName1 = "Key";
            zone.onRelese = zone.useOnTriggerStay = true;
            zone.onOtherEnter1.AddListener(() => entered++);
            OnTriggerDestinationAllBottles mix = Trigger("Mix", -2f, 0f).AddComponent<OnTriggerDestinationAllBottles>();
            mix.plava = "Blue";
            mix.onRelese = mix.useOnTriggerStay = true;
            mix.onPlavaEnter.AddListener(() => poured++);
            Piece("Key", 2f, 0f).AddComponent<Rigidbody>().isKinematic = true;
            Piece("Blue", -2f, 0f).AddComponent<Rigidbody>().isKinematic = true;
        });
        Frames(10);
        // After ten frames, each enter event has fired exactly once.
        Assert.Equal(1, entered);
        Assert.Equal(1, poured);
        NoExceptions();
    }

    [Fact]
    public void ZnakoviSignsPlacedInTheCheckedOrderFinishTheLevel()
    {
        GameObject[] all = Signs();
        // Piece i goes to place (i + 2) % 3: plus to place 0, jednako to place 1 and minus to
        // place 2, which matches plus, jednako, minus.
        foreach (int i in new[] { 1, 2, 0 }) { Click(all[i]); Click(all[3 + (i + 2) % 3]); }
        // The minus piece sits exactly on the last place.
        Assert.Equal(all[5].transform.position, all[0].transform.position);
        Wait(1.4f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ZnakoviSignsInAnotherOrderGoBackToTheirPlaces()
    {
        GameObject[] all = Signs();
        // Piece i goes to place i, giving minus, plus, jednako, an order other than the checked
        // one.
        for (int i = 0; i < 3; i++) { Click(all[i]); Click(all[3 + i]); }
        Wait(0.9f);
        Assert.Equal(-2f, all[0].transform.position.y, 3);
        // The first place's TriggerEvent no longer holds a piece.
        Assert.Null(all[3].GetComponent<TriggerEvent>().otherObj);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }
}
