/*
 * Builds a Manager2P board in code and plays two-player games by clicking its cells. It then
 * checks marks, line markers, the message and the tallies in PlayerPrefs. The constructor runs
 * before each test: it seeds Random, builds the board and runs one frame. Which side moves first
 * is read from TurnZnakX rather than assumed, so the asserts pick their tally keys from it.
 */
using UnityEngine;
using Xunit;

// Tic-tac-toe for two players, played by taps on the board in a level of the main scene.
public class TicTacToeTests : LevelPuzzleTest
{
    Manager2P game;

    // The board as a level holds it: nine cells Polje0-8 with colliders, their X and O marks, the
    // eight line markers, the turn signs, the tallies and the result message with its OK button.
    public TicTacToeTests()
    {
        // Seeded before the build so any random draws the game makes repeat on each run.
        Random.InitState(3);
        Build(() =>
        {
            game = Make<Manager2P>("TicTacToe", Root.transform);
            Transform t = game.transform;
            game.PoljaXPolja = new GameObject[9];
            game.PoljaYPolja = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                // Cells are 0.7 apart in a 3 by 3 grid: cell 0 is at (-0.7, 0.7), cell 4 at (0, 0)
                // and cell 8 at (0.7, -0.7). BrojPolja is the cell's index.
                Touchable("Polje" + i, t, new Vector3(-0.7f + 0.7f * (i % 3), 0.7f - 0.7f * (i / 3), 8f), 0.6f).gameObject.AddComponent<Polje>().BrojPolja = i;
                game.PoljaXPolja[i] = Make("X" + i, t);
                game.PoljaYPolja[i] = Make("O" + i, t);
            }
            game.Linije = new GameObject[8];
            for (int i = 0; i < 8; i++) game.Linije[i] = Make("Line" + i, t);
            game.Rezultati = new[] { Make<TextMesh>("WinsX", t), Make<TextMesh>("WinsO", t), Make<TextMesh>("Draws", t) };
            game.Poruka = Make("Message", t);
            Touchable("OKDugme", game.Poruka.transform, new Vector3(0f, -2f, 7.5f));
            // Set by name through reflection: GetField returns null for a name that is not a
            // public field, and SetValue then throws.
            foreach (string n in new[] { "PobedioText", "NereshenoText", "PorukaX", "PorukaY", "GornjiMulti", "TurnZnakX", "TurnZnakY", "SingleGornji", "Singleplayer", "loader" })
                typeof(Manager2P).GetField(n).SetValue(game, Make(n, t));
            game.zvukPotez = game.gameObject.AddComponent<AudioSource>();
            game.DugmeZvuk = Make<AudioSource>("ButtonSound", t);
            game.Poruka.SetActive(false);
        });
        Frames(1);
    }

    // Taps the cells in turn; the player whose sign shows moves first.
    GameObject[] Play(params int[] cells)
    {
        // Read before clicking, because the turn sign changes after every move.
        GameObject[] first = game.TurnZnakX.activeSelf ? game.PoljaXPolja : game.PoljaYPolja;
        foreach (int c in cells) Click("Polje" + c);
        return first;
    }

    [Fact]
    public void TicTacToeThreeInARowWinsIsTalliedAndANewGameClearsTheBoard()
    {
        bool xFirst = game.TurnZnakX.activeSelf;
        // The first player takes 0, 1 and 2, the top row; Linije[0] is the marker expected for it.
        // The second player takes 3 and 4.
        GameObject[] first = Play(0, 3, 1, 4, 2);
        Assert.True(first[0].activeSelf && first[1].activeSelf && first[2].activeSelf);
        Assert.True(game.Linije[0].activeSelf && game.PobedioText.activeSelf && game.Poruka.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(xFirst ? "brojPobedaXMulti" : "brojPobedaOMulti"));
        Assert.Equal(0, PlayerPrefs.GetInt(xFirst ? "brojPobedaOMulti" : "brojPobedaXMulti"));
        Click("OKDugme");
        Assert.False(game.Poruka.activeSelf || game.Linije[0].activeSelf || first[0].activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TicTacToeAFullBoardWithoutALineIsADraw()
    {
        // Trace: the first player holds 0, 2, 5, 6 and 7, the second 1, 3, 4 and 8. None of the
        // eight lines is complete, so after the ninth move it is a draw.
        Play(0, 1, 2, 4, 7, 3, 5, 8, 6);
        Assert.True(game.NereshenoText.activeSelf && game.Poruka.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("brojNeresenoMulti"));
        Assert.Equal("1", game.Rezultati[2].text);
        NoExceptions();
    }

    [Fact]
    public void TicTacToeATakenCellOrAMoveAfterTheWinCountsNothing()
    {
        bool xFirst = game.TurnZnakX.activeSelf;
        // The second click on cell 0 is ignored and the turn stays with the second player. Then 3,
        // 1, 4, 2 gives the first player the top row, and the click on 5 after the win changes no
        // tally.
        GameObject[] first = Play(0, 0);
        Assert.Equal(xFirst, game.TurnZnakY.activeSelf);
        Play(3, 1, 4, 2, 5);
        Assert.Equal(1, PlayerPrefs.GetInt(xFirst ? "brojPobedaXMulti" : "brojPobedaOMulti"));
        NoExceptions();
    }
}
