/*
 * Tests several memory-card puzzles on a board of 16 cards built as Game / Board / Row under the
 * level root. Cards<T> makes the cards and names card i "Card" + i / 2, so cards 2k and 2k+1 share
 * a name and form a pair. It adds the puzzle component to each card and calls the variant's setup
 * with card, component and index. board is written by Cards and used by the later Build steps of
 * each variant helper, so Cards must run first. The helpers wait two frames before the tests
 * click, and Pairs clicks the cards in index order, so every two clicks make a pair.
 */
using System;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;
using static PuzzleParts;

// Memory cards and pairs, on a board of 16 cards (two in a row make a pair) under the
// level's root: Level / Game / Board / Row / card, as the cards' lookups expect.
public class MemoryCardsTests : LevelPieceTest
{
    /// <summary>
    /// Set by Cards; later builds attach Blocks, ZoomAnimation, BlocksIstorija or
    /// SelectionController to it, and one test destroys its parent.
    /// </summary>
    GameObject board;

    GameObject[] Cards<T>(Action<GameObject, T, int> setup) where T : Component
    {
        GameObject[] cards = new GameObject[16];
        Build(() =>
        {
            board = Make("Board", Make("Game", LevelRoot).transform);
            board.AddComponent<Animator>();
            Transform row = Make("Row", board.transform).transform;
            for (int i = 0; i < 16; i++)
            {
                // Card i goes to column i % 4 and row i / 4; for example card 5 is named Card2 and
                // sits at (-0.5, 0.5).
                cards[i] = Piece("Card" + i / 2, row, -1.5f + i % 4, 1.5f - i / 4);
                cards[i].tag = "MemoryGameCube";
                cards[i].AddComponent<Animator>();
                setup(cards[i], cards[i].AddComponent<T>(), i);
            }
        });
        return cards;
    }

    GameObject[] Cubes(bool resetAllOnMistake)
    {
        Build(() => Background());
        // Only card 0 is the main piece, and every card calls MemoryGame on click.
        GameObject[] cards = Cards<MemoryGameCube>((go, c, i) => { c.mainPiece = i == 0; c.resetAllOnMistake = resetAllOnMistake; OnClick(go, c.MemoryGame); });
        // ZoomAnimation is added once all cards exist, with isActive already true.
        Build(() => { ZoomAnimation z = board.AddComponent<ZoomAnimation>(); z.objectForFade = Make("Fade", board.transform); z.isActive = true; });
        Frames(2);
        return cards;
    }

    /// <summary>
    /// Returns the state name read from the card's Animator, which the asserts compare to
    /// MemoryGameCube (face up) and MemoryGameCubeBack.
    /// </summary>
    static string State(GameObject card) { return card.GetComponent<Animator>().currentState; }

    static void Pairs(GameObject[] cards, int from)
    {
        // Starts at card from * 2, so Pairs(cards, 1) skips pair 0 and matches the other seven
        // pairs.
        for (int i = from * 2; i < 16; i++) Click(cards[i]);
    }

    [Fact]
    public void MatchingAllEightPairsFinishesTheLevel()
    {
        GameObject[] cards = Cubes(false);
        Pairs(cards, 0);
        // The last card is up at once, but the door opens only after the 2.5-second wait.
        Assert.Equal("MemoryGameCube", State(cards[15]));
        Assert.False(Level.doorOpened);
        Wait(2.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ANonMatchingPairFlipsBack()
    {
        GameObject[] cards = Cubes(false);
        // Cards 0 and 1 match; cards 3 (Card1) and 4 (Card2) do not.
        Tap(cards[0], cards[1], cards[3], cards[4]);
        Wait(2.1f);
        Assert.Equal("MemoryGameCube", State(cards[0]));
        Assert.Equal("MemoryGameCubeBack", State(cards[3]));
        Assert.Equal("MemoryGameCubeBack", State(cards[4]));
        // Card 4's collider is enabled again, so the turned-back card can be tapped later.
        Assert.True(cards[4].GetComponent<BoxCollider>().enabled);
        NoExceptions();
    }

    [Fact]
    public void AMistakeThatResetsAllStartsTheCountAgainWithAPairMatchedDuringItsWait()
    {
        GameObject[] cards = Cubes(true);
        Tap(cards[0], cards[1], cards[3], cards[4]);
        // A pair matched before the cards turn back is turned back too and counts no more.
        Tap(cards[6], cards[7]);
        Wait(2.1f);
        Assert.Equal("MemoryGameCubeBack", State(cards[0]));
        Assert.Equal("MemoryGameCubeBack", State(cards[6]));
        // Seven pairs are matched again; the door stays shut because the reset also undid pair 0,
        // and tapping 0 and 1 then finishes the level.
        Pairs(cards, 1);
        Wait(2.5f);
        Assert.False(Level.doorOpened);
        Tap(cards[0], cards[1]);
        Wait(2.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // MemoryGameCube1: the board's tap turns the cards on (Blocks), a third tap turns a wrong pair back.
    GameObject[] CardsOne()
    {
        // match1 is the card's own name, so cards pair by name.
        GameObject[] cards = Cards<MemoryGameCube1>((go, c, i) => { c.match1 = go.name; OnClick(go, c.MemoryGame); });
        Build(() =>
        {
            BoxCollider bc = board.AddComponent<BoxCollider>();
            // The board's collider is offset to (0, -3, 1), below the cards, and clicking it calls
            // EnableButtons.
            bc.center = new Vector3(0f, -3f, 1f);
            OnClick(board, board.AddComponent<Blocks>().EnableButtons);
        });
        Frames(2);
        // This click turns the cards on, so the cards are ready when the helper returns.
        Click(board);
        return cards;
    }

    [Fact]
    public void BoardCardsMatchedByNameFinishTheLevel()
    {
        GameObject[] cards = CardsOne();
        Pairs(cards, 0);
        Assert.Equal("toBack", board.GetComponent<Animator>().currentState);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AWrongPairTurnsBackAndAMatchedPairCountsOnce()
    {
        GameObject[] cards = CardsOne();
        // Cards 0 and 3 do not match, and the third tap, on card 4, turns both back.
        Tap(cards[0], cards[3], cards[4]);
        Assert.Equal("MemoryGameCubeBack", State(cards[0]));
        Assert.Equal("MemoryGameCubeBack", State(cards[3]));
        Tap(cards[5]);
        // Card 5 already matched card 4; seven more matches of the same pair still leave the door
        // shut.
        for (int i = 0; i < 7; i++) Tap(cards[4], cards[5]);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    // Blocks shows the unmatched cubes for two seconds and turns them back.
    [Fact]
    public void ShowAndHideShowsTheUnmatchedCardsAndTurnsThemBack()
    {
        GameObject[] cards = Cubes(false);
        Tap(cards[0], cards[1]);
        GameObject show = null;
        // The Show piece sits below the board at (0, -3) and calls ShowAndHide on a Blocks added
        // to the board.
        Build(() => { show = Piece("Show", LevelRoot, 0f, -3f); OnClick(show, board.AddComponent<Blocks>().ShowAndHide); });
        Tap(show);
        Wait(1.3f);
        Assert.Equal("MemoryGameCube", State(cards[2]));
        Wait(2f);
        Assert.Equal("MemoryGameCubeBack", State(cards[2]));
        // After 3.3 seconds in all, unmatched card 2 is back, while matched card 0 stays up.
        Assert.Equal("MemoryGameCube", State(cards[0]));
        NoExceptions();
    }

    // The history room's cubes: the first tap shows the board (BlocksIstorija), then pairs are picked.
    GameObject[] HistoryCubes()
    {
        GameObject[] cards = Cards<MemoryGameCubeIstorija>((go, c, i) => { Make("Face", go.transform); OnClick(go, c.MemoryGame); });
        Build(() =>
        {
            BlocksIstorija bl = board.AddComponent<BlocksIstorija>();
            bl.background = Piece("Background", LevelRoot, 0f, -3f).GetComponent<BoxCollider>();
            bl.tabla = Piece("Tabla", LevelRoot, 1f, -3f).GetComponent<BoxCollider>();
            // The cubes and BlocksIstorija all get this same array of card colliders.
            BoxCollider[] bc = Array.ConvertAll(cards, c => c.GetComponent<BoxCollider>());
            bl.colliders = bc;
            foreach (GameObject go in cards)
            {
                MemoryGameCubeIstorija c = go.GetComponent<MemoryGameCubeIstorija>();
                c.bl = bl; c.bc = bc; c.background = bl.background; c.tabla = bl.tabla;
                // Every card gets a Tablica piece of its own.
                c.tablica = Piece("Tablica", LevelRoot, -1f, -3f).GetComponent<BoxCollider>();
            }
        });
        Frames(2);
        // The first click shows the whole board; card 9 is up at once and turned back after 4.3
        // seconds, so every card is down when the helper returns.
        Click(cards[0]);
        Assert.Equal("MemoryGameCube", State(cards[9]));
        Wait(4.3f);
        Assert.Equal("MemoryGameCubeBack", State(cards[9]));
        return cards;
    }

    [Fact]
    public void HistoryCubesShowTheBoardThenEightPairsFinishTheLevel()
    {
        GameObject[] cards = HistoryCubes();
        Pairs(cards, 0);
        Wait(2.6f);
        Assert.True(Level.doorOpened);
        Assert.Equal(1, Played(SoundsController.SOUND_IDS.ACHIEVEMENT));
        NoExceptions();
    }

    [Fact]
    public void AHistoryBoardLeftWithOneCubeUpDoesNotCarryItIntoTheNextBoard()
    {
        GameObject[] cards = HistoryCubes();
        Tap(cards[2]);
        // Destroying Game removes the old board with its one card up before a fresh board is
        // built.
        UnityEngine.Object.Destroy(board.transform.parent.gameObject);
        cards = HistoryCubes();
        Tap(cards[2]);
        Wait(2.6f);
        Tap(cards[3]);
        Assert.Equal("MemoryGameCube", State(cards[2]));
        // Cards 2 and 3 are pair Card1, so both stay up only if the first tap on the new board was
        // not paired with the card left on the old one.
        Assert.Equal("MemoryGameCube", State(cards[3]));
        NoExceptions();
    }

    [Fact]
    public void AWrongHistoryPairTurnsBackShowsTheBoardAgainAndKeepsTheFoundPairs()
    {
        GameObject[] cards = HistoryCubes();
        // Pair 0 is found, then cards 2 (Card1) and 4 (Card2) make a wrong pair.
        Tap(cards[0], cards[1], cards[2], cards[4]);
        Wait(2.6f);
        Assert.Equal("MemoryGameCubeBack", State(cards[2]));
        Tap(cards[5]);
        // The next tap shows the board again: card 2 is up, and so is found card 0.
        Assert.Equal("MemoryGameCube", State(cards[2]));
        Assert.Equal("MemoryGameCube", State(cards[0]));
        Wait(4.3f);
        Pairs(cards, 1);
        Wait(2.6f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    // MemoryGameDelay: digit blocks shown by their sprite; a wrong pair hides every found pair again.
    GameObject[] Digits()
    {
        // Each sprite starts disabled, and the asserts treat an enabled sprite as a shown card.
        // match1 is the card's name.
        GameObject[] cards = Cards<MemoryGameDelay>((go, c, i) => { go.AddComponent<SpriteRenderer>().enabled = false; c.match1 = go.name; OnClick(go, c.MemoryGame); });
        Build(() => Background());
        Frames(2);
        return cards;
    }

    [Fact]
    public void DigitBlocksMatchingEightPairsFinishTheLevel()
    {
        GameObject[] cards = Digits();
        Pairs(cards, 0);
        Assert.True(cards[15].GetComponent<SpriteRenderer>().enabled);
        Wait(1.4f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AWrongDigitPairHidesTheFoundPairsAndASecondTapDeselects()
    {
        GameObject[] cards = Digits();
        Tap(cards[0], cards[1], cards[2], cards[4]);
        Wait(1.1f);
        // After the wrong pair 2 and 4, found card 0 is hidden again as well.
        Assert.False(cards[0].GetComponent<SpriteRenderer>().enabled);
        Assert.False(cards[4].GetComponent<SpriteRenderer>().enabled);
        // Tapping card 6 twice deselects it, and it can then pair with card 7.
        Tap(cards[6], cards[6]);
        Assert.False(cards[6].GetComponent<SpriteRenderer>().enabled);
        Tap(cards[6], cards[7]);
        Assert.True(cards[7].GetComponent<SpriteRenderer>().enabled);
        NoExceptions();
    }

    // MatchPair tiles with the SelectionController: matched pairs are counted, all of them finish.
    GameObject[] Tiles()
    {
        GameObject[] tiles = Cards<MatchPair>((go, c, i) => { go.tag = "pair"; go.AddComponent<SpriteRenderer>(); OnClick(go, c.Select); });
        Build(() =>
        {
            // i ^ 1 names the partner by flipping the lowest bit: 0 with 1, 2 with 3, 5 with 4.
            for (int i = 0; i < 16; i++) tiles[i].GetComponent<MatchPair>().matchPairObject = tiles[i ^ 1];
            Hints(1);
            SelectionController sc = board.AddComponent<SelectionController>();
            // Eight pairs match the 16 tiles; onAllCorrect then finishes the level.
            sc.numOfPairs = 8;
            UnityEditor.Events.UnityEventTools.AddPersistentListener(sc.onAllCorrect, Level.instance.FinishLevel);
        });
        Frames(2);
        return tiles;
    }

    [Fact]
    public void MatchingAllTilePairsFinishesTheLevel()
    {
        GameObject[] tiles = Tiles();
        Pairs(tiles, 0);
        Assert.Equal(8, SelectionController.Instance.connectedPairs);
        Assert.False(tiles[15].GetComponent<BoxCollider>().enabled);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AWrongTileResetsEveryPair()
    {
        GameObject[] tiles = Tiles();
        Tap(tiles[0], tiles[1], tiles[2], tiles[4]);
        // The wrong tile 4 after tile 2 sets the count back to 0, even though pair 0 had matched,
        // and frees tile 0 again.
        Assert.Equal(0, SelectionController.Instance.connectedPairs);
        Assert.True(tiles[0].GetComponent<BoxCollider>().enabled);
        Assert.Equal(Color.white, tiles[2].GetComponent<SpriteRenderer>().color);
        NoExceptions();
    }
}
