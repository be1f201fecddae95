/*
 * Each test builds one kind of puzzle under Level, Game and Board, and wires its handlers to
 * ObjectClickEvents and OnTriggerEnterEvent through persistent listeners. It then taps and drags
 * through Host and checks positions, turns, sorting orders and Level.doorOpened. Slot adds a
 * trigger place that reacts to one named piece. DragTo turns a world point on the z 8 plane into a
 * screen drag. Jigsaw and NewPiece set up a piece and its place, and each piece placed adds one to
 * a Counter that finishes the level at 2.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Tile swaps and jigsaws, under the level's root: Level / Game / Board / puzzle / pieces.
public class TileSwapTests : LevelPieceTest
{
    /// <summary>
    /// Set by every Board() call, so after a restart it refers to the newest board.
    /// </summary>
    GameObject board;

    Transform Board()
    {
        // Each call makes a new Game and Board under LevelRoot; the Animator is what the
        // XGamePuzzle test reads.
        board = Make("Board", Make("Game", LevelRoot).transform);
        board.AddComponent<Animator>();
        return board.transform;
    }

    static Vector2 Screen(GameObject go) { return Host.ScreenPointOf(go); }

    // A slot for a named piece: a trigger just behind the pieces' plane.
    static OnTriggerEnterEvent Slot(string name, string piece, Transform parent, float x, float y)
    {
        GameObject go = Piece(name, parent, x, y);
        // Moves the slot 0.05 behind the piece's plane and makes its collider a trigger, so a
        // piece resting over it can enter it.
        go.transform.position += new Vector3(0f, 0f, 0.05f);
        go.GetComponent<BoxCollider>().isTrigger = true;
        OnTriggerEnterEvent e = go.AddComponent<OnTriggerEnterEvent>();
        e.otherName = piece;
        return e;
    }

    // Puzzle3_3 and PuzzleLevel4: three tiles in a ring of wrong places; each two taps swap a pair,
    // and the places report the tiles that reach them.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SwappingTilesByTwoTapsPutsThemInPlaceAndFinishesTheLevel(bool level4)
    {
        // Tile i starts at x (i + 1) % 3 - 1 and its place is at x i - 1, so tiles 0, 1 and 2
        // stand at 0, 1 and -1 while their places are at -1, 0 and 1.
        GameObject[] tiles = new GameObject[3];
        Build(() =>
        {
            Transform b = Make("Puzzle", Board()).transform;
            Puzzle3_3 p = level4 ? null : b.gameObject.AddComponent<Puzzle3_3>();
            PuzzleLevel4 p4 = level4 ? b.gameObject.AddComponent<PuzzleLevel4>() : null;
            // PuzzleLevel4 only needs a piece count and also listens to exits. Puzzle3_3 needs its
            // places, colliders, old positions and the two extra colliders.
            if (level4) p4.numOfPieces = 3;
            else
            {
                p.places = new GameObject[3];
                p.colliders = new BoxCollider[3];
                p.oldPlaces = new Vector3[3];
                p.potrait = Piece("Portrait", LevelRoot, 0f, -3f).GetComponent<BoxCollider>();
                p.background = Piece("Background", LevelRoot, 1f, -3f).GetComponent<BoxCollider>();
            }
            for (int i = 0; i < 3; i++)
            {
                OnTriggerEnterEvent slot = Slot("Place" + i, "Tile" + i, b, i - 1f, 0f);
                tiles[i] = Piece("Tile" + i, b, (i + 1) % 3 - 1f, 0f);
                tiles[i].AddComponent<SpriteRenderer>();
                Make("Blink", tiles[i].transform).SetActive(false);
                if (level4)
                {
                    UnityEventTools.AddPersistentListener(slot.onOtherEnter, p4.onCorrectPosition);
                    UnityEventTools.AddPersistentListener(slot.onOtherExit, p4.onIncorrectPosition);
                    // The object listener passes the tile itself as SelectPiece's argument.
                    UnityEventTools.AddObjectPersistentListener(Events(tiles[i]).onClick, p4.SelectPiece, tiles[i]);
                    continue;
                }
                UnityEventTools.AddPersistentListener(slot.onOtherEnter, p.onCorrectPosition);
                UnityEventTools.AddObjectPersistentListener(Events(tiles[i]).onClick, p.SelectPiece, tiles[i]);
                p.places[i] = slot.gameObject;
                p.colliders[i] = tiles[i].GetComponent<BoxCollider>();
            }
        });
        // Swapping tiles 0 and 2 puts tile 0 on its place at -1 and tile 2 at 0. With one tile
        // still wrong, the door stays shut.
        Tap(tiles[0], tiles[2]);
        Assert.Equal(-1f, tiles[0].transform.position.x, 3);
        Wait(1.5f);
        Assert.False(Level.doorOpened);
        // Swapping tiles 2 and 1 puts tile 1 at 0 and tile 2 at 1, so all three places are filled.
        Tap(tiles[2], tiles[1]);
        Wait(1.5f);
        Assert.Equal(0f, tiles[1].transform.position.x, 3);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    /// <summary>
    /// Reuses an existing component, so several wiring calls on one object share a single
    /// ObjectClickEvents.
    /// </summary>
    static ObjectClickEvents Events(GameObject go) { return go.GetComponent<ObjectClickEvents>() ?? go.AddComponent<ObjectClickEvents>(); }

    // XGameMovePeaces: a tap turns a piece by 90 degrees, a drag onto its place locks it unturned.
    GameObject[] XPieces()
    {
        // Two pieces at y -1.5 (x -1 and 1), each with a slot of its own name straight above at y
        // 1.5. MouseDown gets the piece's index through an int listener.
        GameObject[] pieces = new GameObject[2];
        Build(() =>
        {
            Transform b = Board();
            Piece("Open", b, 0f, -3f).AddComponent<XGamePuzzle>().background = board;
            for (int i = 0; i < 2; i++)
            {
                pieces[i] = Piece("X" + i, b, i * 2f - 1f, -1.5f);
                pieces[i].AddComponent<SpriteRenderer>();
                pieces[i].AddComponent<OnTriggerEnterEvent>().otherName = pieces[i].name;
                Slot("X" + i, "X" + i, b, i * 2f - 1f, 1.5f);
            }
            for (int i = 0; i < 2; i++)
            {
                XGameMovePeaces x = pieces[i].AddComponent<XGameMovePeaces>();
                x.pieces = pieces;
                x.peaces = 2;
                x.finish = LevelRoot.gameObject;
                x.puzzleBackground = board;
                ObjectClickEvents e = Events(pieces[i]);
                UnityEventTools.AddIntPersistentListener(e.onPressedEvent, x.MouseDown, i);
                UnityEventTools.AddPersistentListener(e.onRelesedEvent, x.MouseUp);
                UnityEventTools.AddPersistentListener(e.onDrag, x.MouseDrag);
            }
        });
        return pieces;
    }

    [Fact]
    public void PiecesTurnedRightAndDraggedOntoTheirPlacesFinishTheLevel()
    {
        GameObject[] pieces = XPieces();
        // Tapping Open is expected to put the board's Animator into XPazzleAnimation.
        Tap(board.transform.Find("Open").gameObject);
        Assert.Equal("XPazzleAnimation", board.GetComponent<Animator>().currentState);
        Tap(pieces[0]);
        Assert.Equal(90f, pieces[0].transform.eulerAngles.z, 1);
        // Three more taps make four turns of 90 degrees, 360 in all, so the piece is unturned
        // again before the drag that locks it at y 1.5.
        Tap(pieces[0], pieces[0], pieces[0]);
        DragTo(pieces[0], -1f, 1.5f);
        Assert.Equal(1.5f, pieces[0].transform.position.y, 3);
        Assert.False(Level.doorOpened);
        DragTo(pieces[1], 1f, 1.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ATurnedPieceIsNotLockedAndARestartCountsAgain()
    {
        GameObject[] pieces = XPieces();
        Tap(pieces[1]);
        DragTo(pieces[1], 1f, 1.5f);
        // A turned piece dropped on its place is not locked and does not reach sorting order 3,
        // while the unturned piece does.
        Assert.NotEqual(3, pieces[1].GetComponent<SpriteRenderer>().sortingOrder);
        DragTo(pieces[0], -1f, 1.5f);
        Assert.Equal(3, pieces[0].GetComponent<SpriteRenderer>().sortingOrder);
        // After the restart the level is rebuilt. Placing one piece, which was already placed
        // before the restart, does not open the door, so the count started over.
        Tap("RestartButton");
        Frames(2);
        pieces = XPieces();
        DragTo(pieces[0], -1f, 1.5f);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    // PuzzleBio: six pieces (Pulsing keeps the slot each stands in) swapped by two taps, or by a
    // drag onto another piece (newDrag). Start scrambles them: piece i stands in slot 0 2 4 5 3 1.
    [Fact]
    public void SwappingPiecesByTapsAndADragSolvesTheBoardAndFinishesTheLevel()
    {
        GameObject[] pieces = new GameObject[6];
        // slots[i] is piece i's starting slot. Slot s is at (s % 3 - 1, 0.5 - s / 3) with integer
        // division, e.g. slot 4 at (0, -0.5).
        int[] slots = { 0, 2, 4, 5, 3, 1 };
        Build(() =>
        {
            PuzzleBio bio = Make<PuzzleBio>("Puzzle", Board());
            bio.transform.position = new Vector3(0f, 0f, 8f);
            bio.bc = Piece("Frame", LevelRoot, -1f, -3f).GetComponent<BoxCollider>();
            bio.bc2 = Piece("Cover", LevelRoot, 0f, -3f);
            bio.bc2.AddComponent<ObjectClickEvents>();
            bio.background = Piece("Background", LevelRoot, 1f, -3f).GetComponent<BoxCollider>();
            bio.pieces = pieces;
            bio.positions = new Vector3[6];
            for (int i = 0; i < 6; i++)
            {
                bio.positions[i] = new Vector3(i % 3 - 1f, 0.5f - i / 3, 0f);
                pieces[i] = Piece("Piece" + i, bio.transform, 0f, 0f);
                pieces[i].GetComponent<BoxCollider>().isTrigger = true;
                pieces[i].AddComponent<Pulsing>().currentPositionId = slots[i];
                newDrag drag = pieces[i].AddComponent<newDrag>();
                drag.selected = pieces[i];
                drag.xMin = drag.yMin = -3f;
                drag.xMax = drag.yMax = 3f;
                ObjectClickEvents e = Events(pieces[i]);
                UnityEventTools.AddObjectPersistentListener(e.onClick, bio.SelectPiece, pieces[i]);
                UnityEventTools.AddPersistentListener(e.onPressedEvent, drag.Pressed);
                UnityEventTools.AddPersistentListener(e.onDrag, drag.draging);
                UnityEventTools.AddPersistentListener(e.onRelesedEvent, drag.Relese);
            }
        });
        Frames(1);
        // Trace of the three tap swaps from slots 0 2 4 5 3 1: 1 with 5 gives 0 1 4 5 3 2, then 2
        // with 5 gives 0 1 2 5 3 4, then 3 with 4 gives 0 1 2 3 5 4. Piece 1 stands in slot 1 at
        // (0, 0.5), with z 8 from the puzzle's position.
        Tap(pieces[1], pieces[5], pieces[2], pieces[5], pieces[3], pieces[4]);
        Assert.Equal(new Vector3(0f, 0.5f, 8f), pieces[1].transform.position);
        Vector3 from = pieces[4].transform.position;
        // A drag that ends on no piece sends the piece back to where it started.
        Host.Drag(Screen(pieces[4]), Camera.main.WorldToScreenPoint(new Vector3(0f, 2f, 8f)), 10);
        Assert.Equal(from, pieces[4].transform.position);
        Wait(1.8f);
        Assert.False(Level.doorOpened);
        // Dragging piece 4 onto piece 5 swaps the last pair, so piece 4 takes slot 4 at (0, -0.5)
        // and the board is solved.
        Host.Drag(Screen(pieces[4]), Screen(pieces[5]), 10);
        Assert.Equal(new Vector3(0f, -0.5f, 8f), pieces[4].transform.position);
        Wait(1.8f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // Replace: sixteen tiles, each locked for good on the place of its own name; two swapped.
    [Fact]
    public void SixteenTilesLockedOnTheirPlacesFinishTheLevelAndALockedTileIsNotPicked()
    {
        GameObject[] tiles = new GameObject[16];
        Build(() =>
        {
            Transform row = Make("Row", Board()).transform;
            for (int i = 0; i < 16; i++)
            {
                // A 4 by 4 grid from (-1.5, 1.5) to (1.5, -1.5). tiles[0] is named T1 and tiles[1]
                // T0, so only these two stand on the wrong places.
                float x = i % 4 - 1.5f, y = 1.5f - i / 4;
                Slot("T" + i, "T" + i, row, x, y);
                tiles[i] = Piece("T" + (i < 2 ? 1 - i : i), row, x, y);
                OnClick(tiles[i], tiles[i].AddComponent<Replace>().ChangePlace);
            }
        });
        // tiles[2] is already locked on its place, so this pair does not swap and tiles[0] stays
        // at -1.5. The next tap on tiles[1] swaps it with tiles[0], which moves to -0.5, the place
        // of T1.
        Tap(tiles[2], tiles[0]);
        Assert.Equal(-1.5f, tiles[0].transform.position.x, 3);
        Tap(tiles[1]);
        Assert.Equal(-0.5f, tiles[0].transform.position.x, 3);
        Wait(1.1f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // PuzzlePiece: two jigsaw pieces; a tap turns one by 90 degrees, a turned piece does not join,
    // and A dragged against B joins it and moves with it. Both on their places finish the level.
    // The piece pressed last is drawn in front (PuzzleFrontPiece).
    static PuzzlePiece Jigsaw(string name, Transform parent, float x, float placeX, Counter counter)
    {
        // Each piece can turn on a tap, within a 0.1 move limit, and can move up to 3 in each
        // local direction. Its place sits at (placeX, -2).
        GameObject go = Piece(name, parent, x, 0f);
        go.AddComponent<SpriteRenderer>();
        Make("Holder", go.transform);
        PuzzlePiece p = go.AddComponent<PuzzlePiece>();
        p.order = -1;
        p.rotateOnClick = true;
        p.maxMoveForRotation = 0.1f;
        p.maxLocalRightMove = p.maxLocalUpMove = 3f;
        p.maxLocalLeftMove = p.maxLocalDownMove = -3f;
        p.counter = counter.gameObject;
        p.correctPlace = Slot("Place" + name, "", parent, placeX, -2f).gameObject;
        UnityEventTools.AddPersistentListener(p.onCorrectPlace, counter.IncriseCounter);
        ObjectClickEvents e = Events(go);
        UnityEventTools.AddPersistentListener(e.onPressedEvent, p.OnPressed);
        // The parent must carry PuzzleFrontPiece, as the Puzzle object in the test does; otherwise
        // building the listener throws.
        UnityEventTools.AddObjectPersistentListener(e.onPressedEvent, parent.GetComponent<PuzzleFrontPiece>().PieceToFront, go);
        UnityEventTools.AddPersistentListener(e.onRelesedEvent, p.OnRelesed);
        UnityEventTools.AddPersistentListener(e.onDrag, p.OnDragging);
        return p;
    }

    static void DragTo(GameObject piece, float x, float y)
    {
        // The drag takes 10 steps, and x and y are world units like the positions the tests
        // assert.
        Host.Drag(Screen(piece), Camera.main.WorldToScreenPoint(new Vector3(x, y, 8f)), 10);
    }

    [Fact]
    public void JigsawPiecesJoinMoveAsOneAndPlacedFinishTheLevel()
    {
        PuzzlePiece a = null, b = null;
        Build(() =>
        {
            Counter counter = Make<Counter>("Counter", LevelRoot);
            counter.finishCounter = 2;
            // The counter finishes the level once both pieces have reached their places.
            UnityEventTools.AddPersistentListener(counter.onFinishCounter, Level.instance.FinishLevel);
            Transform puzzle = Make<PuzzleFrontPiece>("Puzzle", LevelRoot).transform;
            a = Jigsaw("A", puzzle, -1.5f, -0.5f, counter);
            b = Jigsaw("B", puzzle, 1.5f, 0.5f, counter);
            UnityEventTools.AddPersistentListener(b.onCorrectPlace, b.ConnectChild);
            a.otherPieces = new[] { b.gameObject };
            a.otherPiecesLocalPositionInThisObj = new[] { new Vector3(-1f, 0f, 0f) };
            OnTriggerEnterEvent edge = Piece("RightEdge", a.transform.GetChild(0), -1f, 0f, 0.2f).AddComponent<OnTriggerEnterEvent>();
            edge.GetComponent<BoxCollider>().isTrigger = true;
            edge.otherName = "B";
            UnityEventTools.AddObjectPersistentListener(edge.onOtherEnter, a.EnteredToOtherPiece, b.gameObject);
        });
        // B is turned by 90 degrees, so A dragged against it does not join. A, pressed last, is
        // drawn in front with order 1 and B gets 0.
        Tap(b.gameObject);
        Assert.Equal(90f, b.transform.eulerAngles.z, 1);
        DragTo(a.gameObject, 0.6f, 0f);
        Assert.Equal(new[] { 1, 0 }, new[] { a.GetComponent<SpriteRenderer>().sortingOrder, b.GetComponent<SpriteRenderer>().sortingOrder });
        Assert.Null(a.transform.parent.GetComponent<PuzzlePiece>());
        // A is moved back and B gets three more taps, four turns in all, so B is unturned and the
        // next drag joins A under B.
        DragTo(a.gameObject, -1.5f, 0f);
        Tap(b.gameObject, b.gameObject, b.gameObject);
        DragTo(a.gameObject, 0.6f, 0f);
        Assert.Equal(b.transform, a.transform.parent);
        // A released again does not join again: B stays under the puzzle and still drags
        Tap(a.gameObject);
        Assert.Equal("Puzzle", b.transform.parent.name);
        // Dragging B onto its place carries A with it to y -2. After one frame both places are
        // counted and the door opens.
        DragTo(b.gameObject, 0.5f, -2f);
        Assert.Equal(-2f, a.transform.position.y, 3);
        Frames(1);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // PuzzlePieceNew with OtherPieceConnector: A's right edge meeting B's left edge while A is held
    // joins A into B's group at its place in the final picture.
    static PuzzlePieceNew NewPiece(string name, Transform parent, float x, float placeX, Counter counter)
    {
        GameObject go = Piece(name, parent, x, 0f);
        go.AddComponent<SpriteRenderer>();
        Make("Holder", go.transform);
        PuzzlePieceNew p = go.AddComponent<PuzzlePieceNew>();
        p.order = -1;
        p.rotateOnClick = true;
        p.maxMoveForRotation = 0.1f;
        p.xMin = p.yMin = -3f;
        p.xMax = p.yMax = 3f;
        p.counter = counter.gameObject;
        p.correctPlace = Slot("Place" + name, "", parent, placeX, -2f).gameObject;
        // The level's listeners; the fifth is the one a join plays.
        UnityEventTools.AddPersistentListener(p.onCorrectPlace, counter.IncriseCounter);
        // Once on its place a piece stops turning on taps, disables its colliders and plays two
        // sounds, besides adding to the counter.
        UnityEventTools.AddBoolPersistentListener(p.onCorrectPlace, p.SetRotateOnClick, false);
        UnityEventTools.AddPersistentListener(p.onCorrectPlace, p.DisableAllColliders);
        UnityEventTools.AddIntPersistentListener(p.onCorrectPlace, SoundsController.soundsController.PlaySoundID, (int)SoundsController.SOUND_IDS.ACHIEVEMENT);
        UnityEventTools.AddIntPersistentListener(p.onCorrectPlace, SoundsController.soundsController.PlaySoundID, (int)SoundsController.SOUND_IDS.COMBINE_ITEMS);
        ObjectClickEvents e = Events(go);
        UnityEventTools.AddPersistentListener(e.onPressedEvent, p.Pressed);
        UnityEventTools.AddPersistentListener(e.onRelesedEvent, p.Relese);
        UnityEventTools.AddPersistentListener(e.onDrag, p.Draging);
        return p;
    }

    [Fact]
    public void NewJigsawPiecesJoinAtTheirFinalPlacesAndPlacedFinishTheLevel()
    {
        PuzzlePieceNew a = null, b = null;
        Build(() =>
        {
            Counter counter = Make<Counter>("Counter", LevelRoot);
            counter.finishCounter = 2;
            UnityEventTools.AddPersistentListener(counter.onFinishCounter, Level.instance.FinishLevel);
            Transform puzzle = Make("Jigsaw", LevelRoot).transform;
            puzzle.gameObject.AddComponent<ObjectFunctions>();
            a = NewPiece("A", puzzle, -1.5f, -0.5f, counter);
            b = NewPiece("B", puzzle, 1.5f, 0.5f, counter);
            GameObject right = Piece("RightT", a.transform.GetChild(0), -1f, 0f, 0.2f);
            GameObject left = Piece("LeftT", b.transform.GetChild(0), 1f, 0f, 0.2f);
            right.GetComponent<BoxCollider>().isTrigger = left.GetComponent<BoxCollider>().isTrigger = true;
            OnTriggerEnterEvent edge = right.AddComponent<OnTriggerEnterEvent>();
            edge.otherName = "LeftT";
            OtherPieceConnector c = right.AddComponent<OtherPieceConnector>();
            // The final pieces place A at the origin and B at x 1, so A joined into B sits at
            // local (-1, 0, 0).
            c.FinalPieces = new[] { Make("A", LevelRoot), Make("B", LevelRoot) };
            c.FinalPieces[1].transform.position = Vector3.right;
            UnityEventTools.AddPersistentListener(edge.onOtherEnter, c.ConnectToOtherPiece);
        });
        // One tap gives rotation 1. While A is turned, the edge meeting leaves it under Jigsaw.
        Tap(a.gameObject);
        Assert.Equal(1, a.rotation);
        DragTo(a.gameObject, 0.3f, 0f);
        Assert.Equal(LevelRoot.Find("Jigsaw"), a.transform.parent);
        DragTo(a.gameObject, -1.5f, 0f);
        // Three more taps bring A back to its start rotation, so this drag joins A into B at its
        // place in the final picture.
        Tap(a.gameObject, a.gameObject, a.gameObject);
        DragTo(a.gameObject, 0.3f, 0f);
        Assert.Equal(b.transform, a.transform.parent);
        Assert.Equal(new Vector3(-1f, 0f, 0f), a.transform.localPosition);
        // B carried to its place brings A along at the same height. With both counted, the door
        // opens after a frame.
        DragTo(b.gameObject, 0.5f, -2f);
        Assert.Equal(b.transform.position.y, a.transform.position.y, 3);
        Frames(1);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // AustralijaPuzzle: seven map pieces; piece 0's right edge released on piece 1's left edge joins
    // them into one group that moves as one, and a wall (PuzzleWalls) stops the group.
    [Fact]
    public void MapPiecesReleasedEdgeToEdgeMoveAsOneUntilAWall()
    {
        AustralijaPuzzle[] map = new AustralijaPuzzle[7];
        Build(() =>
        {
            Hints(9);
            Transform puzzle = Make("Jigsaw", LevelRoot).transform;
            GameObject[] sr = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                // Pieces 0 and 1 start at x -2 and 0 on y 0; pieces 2 to 6 lie below at y -2.5 and
                // x -2 to 2.
                sr[i] = Piece("Piece" + i, puzzle, i < 2 ? i * 2f - 2f : i - 4f, i < 2 ? 0f : -2.5f);
                sr[i].AddComponent<SpriteRenderer>();
                map[i] = sr[i].AddComponent<AustralijaPuzzle>();
                map[i].sr = sr;
                map[i].triggers = new OnTriggerEnterEvent[1];
                ObjectClickEvents e = Events(sr[i]);
                UnityEventTools.AddPersistentListener(e.onPressedEvent, map[i].OnPress);
                UnityEventTools.AddPersistentListener(e.onDrag, map[i].OnDragAllConnected);
                UnityEventTools.AddPersistentListener(e.onRelesedEvent, map[i].OnReleaseCheckOthers);
                // Both release handlers run in the order they were added: OnReleaseCheckOthers
                // first, then OnRelease.
                UnityEventTools.AddPersistentListener(e.onRelesedEvent, map[i].OnRelease);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject edge = Piece("Edge" + i, sr[i].transform, i == 0 ? -1.5f : -0.5f, 0f, 0.2f);
                edge.GetComponent<BoxCollider>().isTrigger = true;
                map[i].triggers[0] = edge.AddComponent<OnTriggerEnterEvent>();
                map[i].triggers[0].otherName = "Edge" + (1 - i);
            }
            GameObject wall = Piece("Wall", puzzle, 2.6f, 0f, 0.4f);
            wall.GetComponent<BoxCollider>().isTrigger = true;
            wall.AddComponent<PuzzleWalls>().strana = "desna";
        });
        // Releasing piece 0 at x -1.1 brings the two edges together, and piece 1 is listed in
        // piece 0's connected pieces.
        DragTo(map[0].gameObject, -1.1f, 0f);
        Assert.Contains(map[1].gameObject, map[0].connected);
        // The group keeps its gap of 1.1: piece 0 at -0.1 brings piece 1 to 1.0.
        DragTo(map[0].gameObject, -0.1f, 0f);
        Assert.Equal(1f, map[1].transform.position.x, 1);
        // The wall at x 2.6 stops the group short, so piece 1 stays below 2.4 and still keeps the
        // 1.1 gap.
        DragTo(map[0].gameObject, 3f, 0f);
        Assert.True(map[1].transform.position.x < 2.4f);
        Assert.Equal(map[0].transform.position.x + 1.1f, map[1].transform.position.x, 3);
        NoExceptions();
    }
}
