/*
 * Builds a snake level in code and plays its TV mini-game. BuildSnakeLevel wires the clicks, the
 * TablaExpert board of 48 cells and the helper's apple-count sprites. The tests read the game back
 * from which child of each cell is active and which sprite names the TV shows. One test steers
 * with arrow keys along a fixed round until 30 apples open the door. The other swipes the snake
 * into the top wall, then restarts it with PLAY. BuildSnakeLevel fills the fields that Head, Tv
 * and the tests use, so it must run first.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// The snake mini-game on the TV, from the main scene.
public class SnakeTests : MainSceneTest
{
    /// <summary>
    /// Set by BuildSnakeLevel and null before it; the tests click and inspect these objects.
    /// </summary>
    GameObject tv, screen, first, second, controls, play;
    TablaExpert game;
    /// <summary>
    /// Cell i sits at column i % Columns and row i / Columns. For example, cell 13 is column 1, row
    /// 2. game.brojKolona is set from Columns, so the board and these helpers agree on the row
    /// width.
    /// </summary>
    const int Columns = 6, Rows = 8;
    SnakeHelper helper;
    Level level;
    /// <summary>
    /// xmlSnake fills these. texts[8] and texts[2] are checked on opening; texts[5] is moved under
    /// PLAY and texts[9] under GameOver.
    /// </summary>
    TextMesh[] texts = new TextMesh[10];

    void BuildSnakeLevel()
    {
        Build(() =>
        {
            GameObject root = Make("SnakeLevel");
            level = root.AddComponent<Level>();
            level.room = "Informatika";
            level.door = Make("Door", root.transform);
            level.door.AddComponent<Animator>();
            level.toNextLvl = Make("ToNext", root.transform);
            level.toNextLvl.SetActive(false);
            root.AddComponent<HintWithAssets>();

            GameObject background = Clickable("Background", new Vector3(0f, 0f, 9f), root.transform);
            background.transform.localScale = new Vector3(30f, 30f, 1f);
            background.AddComponent<ObjectClickEvents>();
            BackgroundController bc = background.AddComponent<BackgroundController>();
            SnakeDelay delay = background.AddComponent<SnakeDelay>();

            tv = Clickable("Tv", new Vector3(0f, 0f, 8f), root.transform);
            tv.AddComponent<MiniGameContrloller>();
            helper = tv.AddComponent<SnakeHelper>();
            ObjectClickEventsSnake click = tv.AddComponent<ObjectClickEventsSnake>();
            click.clickCamera = Camera.main;
            // A click on the TV calls helper.ShowSnakeGame through a persistent listener.
            UnityEventTools.AddPersistentListener(click.onClick, helper.ShowSnakeGame);
            bc.miniGames = new[] { tv };

            delay.Snake = tv;
            delay.SnakeAnim = Make("SnakeAnim", root.transform);
            delay.SnakeAnim.AddComponent<Animator>();
            delay.SnakeCam = Make("SnakeCam", root.transform);
            delay.sound = Make("SnakeSound", root.transform);

            screen = Make("SnakeScreen", root.transform);
            xmlSnake xml = screen.AddComponent<xmlSnake>();
            for (int i = 0; i < texts.Length; i++) texts[i] = Make<TextMesh>("Text" + i, screen.transform);
            xml.Tekstovi = texts;
            // OnStart calls xml.PromeniJezik, which the asserts on SNAKE and THE EXIT rely on. The
            // screen stays inactive until the game shows it.
            UnityEventTools.AddPersistentListener(screen.AddComponent<OnStart>().onStart, xml.PromeniJezik);
            screen.SetActive(false);

            helper.snakeScreen = screen;
            helper.HintObj = Make("HintCloud", root.transform);
            helper.HintObj.SetActive(false);
            helper.anim = delay.SnakeAnim.GetComponent<Animator>();
            helper.levelScript = level;
            // Tv() reads sprite names, so the apple asserts compare against these names: "20",
            // "10", the digits and "greenExit".
            helper.twentyApples = MainScene.Blank("20");
            helper.tenApples = MainScene.Blank("10");
            helper.secondNumberOfApples = new Sprite[10];
            for (int i = 0; i < 10; i++) helper.secondNumberOfApples[i] = MainScene.Blank(i.ToString());
            helper.greenExit = MainScene.Blank("greenExit");
            // The two number renderers start 0.6 apart. Tv() reports "centred" when the second is
            // at x 0.
            first = Make<SpriteRenderer>("FirstNumber", tv.transform).gameObject;
            second = Make<SpriteRenderer>("SecondNumber", tv.transform).gameObject;
            first.transform.localPosition = new Vector3(-0.3f, 0f, 0f);
            second.transform.localPosition = new Vector3(0.3f, 0f, 0f);
            helper.firstNumber = first;
            helper.secondNumber = second;
            helper.exitHolder = Make("ExitHolder", root.transform);
            Make<SpriteRenderer>("Exit", helper.exitHolder.transform);

            // The snake game on the screen: a board of 6 by 8 cells, each with the 29 pieces it shows.
            game = screen.AddComponent<TablaExpert>();
            // 48 cells, each with 29 inactive piece children. Shown takes the first active child
            // as the cell's piece.
            game.polja = new ParceTableExpert[Columns * Rows];
            for (int i = 0; i < game.polja.Length; i++)
            {
                game.polja[i] = Make<ParceTableExpert>("Cell" + i, screen.transform);
                game.polja[i].bojeSve = new[] { Color.green };
                game.polja[i].Deca = new GameObject[29];
                for (int k = 0; k < 29; k++)
                {
                    game.polja[i].Deca[k] = Make<SpriteRenderer>("Part" + k, game.polja[i].transform).gameObject;
                    game.polja[i].Deca[k].SetActive(false);
                }
            }
            game.brojKolona = Columns;
            game.snakeHelper = helper;
            game.zvuci = screen.AddComponent<ZvuciSveZmija>();
            // Index 0 is counted as the eat sound and index 1 as the game-over sound by the
            // playCount asserts.
            game.zvuci.zvuciSvi = new[] { Make<AudioSource>("EatSound", screen.transform), Make<AudioSource>("GameOverSound", screen.transform) };
            // The area in front of the TV that takes the swipes.
            controls = Clickable("Controls", new Vector3(0f, -2f, 7f), screen.transform);
            controls.transform.localScale = new Vector3(10f, 4f, 1f);
            game.krajIgre = Make("GameOver", screen.transform);
            // Parenting texts[9] under krajIgre makes it visible only when the game-over object is
            // active.
            texts[9].transform.SetParent(game.krajIgre.transform, false);
            play = Clickable("Play", new Vector3(0f, 3f, 6f), game.krajIgre.transform);
            texts[5].transform.SetParent(play.transform, false);
            ObjectClickEventsSnake playClick = play.AddComponent<ObjectClickEventsSnake>();
            playClick.clickCamera = Camera.main;
            UnityEventTools.AddPersistentListener(playClick.onClick, game.NovaIgra);
        });
    }

    // The piece a cell shows: the index of its one active child, or -1.
    static int Shown(ParceTableExpert cell)
    {
        // An empty cell, with no active child, gives -1.
        for (int k = 0; k < cell.Deca.Length; k++) if (cell.Deca[k].activeSelf) return k;
        return -1;
    }

    // The head's cell and the way it faces, as the board shows them (pieces 16 to 19: right, left, up, down).
    int Head(out SmerKretanja facing)
    {
        for (int i = 0; i < game.polja.Length; i++)
        {
            int k = Shown(game.polja[i]);
            // The cast assumes SmerKretanja lists its values in the same order as pieces 16 to 19.
            // With no head on the board, the method returns -1 and Desno.
            if (k >= 16 && k <= 19) { facing = (SmerKretanja)(k - 16); return i; }
        }
        facing = SmerKretanja.Desno;
        return -1;
    }

    string Tv()
    {
        // Examples: below 10 apples only the second renderer shows, e.g. "7 centred". From 10 on,
        // the tens sprite shows beside it, e.g. "10 6".
        return (first.activeSelf ? first.GetComponent<SpriteRenderer>().sprite.name + " " : "") + second.GetComponent<SpriteRenderer>().sprite.name
            + (second.transform.localPosition.x == 0f ? " centred" : "");
    }

    /// <summary>
    /// Indexed by (int)SmerKretanja, so each direction maps to its arrow key.
    /// </summary>
    static readonly KeyCode[] Arrows = { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.DownArrow };

    // A round that passes every cell: right along the bottom row, up and down the rows in turn
    // (the left column kept free), then down the left column.
    static SmerKretanja Round(int x, int y)
    {
        // Trace on the 6 by 8 board: row 0 runs right to x 5, then up. Odd rows run left to x 1,
        // then up; even rows run right to x 5, then up. The top row, row 7, runs on to x 0, and
        // column 0 runs down back to row 0, so all 48 cells form one loop.
        if (x == 0 && y > 0) return SmerKretanja.Dole;
        if (y % 2 == 1) return x > 1 || y == Rows - 1 ? SmerKretanja.Levo : SmerKretanja.Gore;
        return x < Columns - 1 ? SmerKretanja.Desno : SmerKretanja.Gore;
    }

    [Fact]
    public void SnakeEatsThirtyApplesAndItsEndFinishesTheLevel()
    {
        BuildSnakeLevel();
        // A short step time and a fixed seed make the apple placement, and so the reading indices
        // below, repeat from run to run.
        game.vremeKoraka = 0.04f;
        Random.InitState(30);
        Wait(2.5f);
        Click(tv);
        Assert.True(screen.activeSelf);
        NoExceptions();
        Assert.Equal("SNAKE", texts[8].text);
        Assert.Equal("THE EXIT", texts[2].text);
        Assert.False(game.krajIgre.activeSelf);

        // The player steers round the board with the arrow keys, reading the head from the board.
        var readings = new System.Collections.Generic.List<string> { Tv() };
        // Bounded at 5000 frames. An arrow is pressed only when the round's direction differs from
        // the facing, and a reading is kept only when the TV changes.
        for (int frame = 0; frame < 5000 && !Level.doorOpened; frame++)
        {
            SmerKretanja facing;
            int head = Head(out facing);
            SmerKretanja way = Round(head % Columns, head / Columns);
            if (way != facing) Host.Key(Arrows[(int)way]);
            Frames(1);
            if (Tv() != readings[readings.Count - 1]) readings.Add(Tv());
        }
        Assert.True(Level.doorOpened);
        Assert.False(game.krajIgre.activeSelf);
        Assert.Equal("greenExit", helper.exitHolder.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);

        // Each apple is counted on the TV, the tens digit beside the units from 10 on.
        Assert.Equal(30, readings.Count);
        Assert.Equal("7 centred", readings[7]);
        Assert.Equal("10 6", readings[16]);
        Assert.Equal("20 9", readings[29]);
        Assert.Equal(30, game.zvuci.zvuciSvi[0].playCount);
        Assert.Equal(0, game.zvuci.zvuciSvi[1].playCount);

        // The snake grew from 3 cells by one an apple: a head, a tail, corners and straight pieces.
        int[] pieces = new int[29];
        // 33 visible pieces are 3 starting cells plus 30 apples. There is exactly one head (16 to
        // 19), exactly one tail (24 to 27), and at least one piece from each of 0 to 3 and 4 to 7.
        foreach (ParceTableExpert cell in game.polja) if (Shown(cell) >= 0) pieces[Shown(cell)]++;
        Assert.Equal(33, System.Linq.Enumerable.Sum(pieces));
        Assert.Equal(1, pieces[16] + pieces[17] + pieces[18] + pieces[19]);
        Assert.Equal(1, pieces[24] + pieces[25] + pieces[26] + pieces[27]);
        Assert.True(pieces[4] + pieces[5] + pieces[6] + pieces[7] > 0);
        Assert.True(pieces[0] + pieces[1] + pieces[2] + pieces[3] > 0);
        NoExceptions();
    }

    [Fact]
    public void SnakeHittingTheWallIsGameOverAndPlayStartsAgain()
    {
        BuildSnakeLevel();
        Wait(2.5f);
        Click(tv);
        SmerKretanja facing;
        // vremeKoraka is left unset here, so the game's own step time gives two steps in 0.45 s
        // and one in 0.2 s.
        int start = Head(out facing);
        Assert.Equal(SmerKretanja.Desno, facing);
        // The tap that opened the screen is no swipe: the first steps go right.
        Wait(0.45f);
        Assert.Equal(start + 2, Head(out facing));
        Assert.Equal(SmerKretanja.Desno, facing);

        // A swipe up turns the snake into the top wall.
        Vector2 from = Host.ScreenPointOf(controls);
        // A drag of 200 pixels up from the control area's screen point. The loop then waits at
        // most 100 frames for game over.
        Host.Drag(from, from + new Vector2(0f, 200f));
        for (int frame = 0; frame < 100 && !game.krajIgre.activeSelf; frame++) Frames(1);
        Assert.True(game.krajIgre.activeSelf);
        Assert.Equal("GAME OVER", texts[9].text);
        Assert.True(texts[9].gameObject.activeInHierarchy);
        Assert.Equal(1, game.zvuci.zvuciSvi[1].playCount);
        int end = Head(out facing);
        Assert.Equal(SmerKretanja.Gore, facing);
        // end / Columns is 7, the top row. After one more second the head has not moved, so the
        // snake stops at game over.
        Assert.Equal(Rows - 1, end / Columns);
        Wait(1f);
        Assert.Equal(end, Head(out facing));
        Assert.False(Level.doorOpened);

        // PLAY: a new snake in the middle, no apples on the TV, and it moves again.
        Click(play);
        Assert.False(game.krajIgre.activeSelf);
        Assert.Equal("PLAY", texts[5].text);
        // After PLAY the head is back on the start cell, the TV is reset to "0 centred", and one
        // step follows after 0.2 s.
        Assert.Equal(start, Head(out facing));
        Assert.Equal("0 centred", Tv());
        Wait(0.2f);
        Assert.Equal(start + 1, Head(out facing));
        Assert.Equal(SmerKretanja.Desno, facing);
        NoExceptions();
    }
}
