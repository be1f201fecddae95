using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// Job 30: the snake mini-game on the TV, from the main scene.
public class SnakeTests : MainSceneTest
{
    GameObject tv, screen, first, second, exit, apples;
    SnakeHelper helper;
    Level level;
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
            UnityEventTools.AddPersistentListener(screen.AddComponent<OnStart>().onStart, xml.PromeniJezik);
            screen.SetActive(false);

            helper.snakeScreen = screen;
            helper.HintObj = Make("HintCloud", root.transform);
            helper.HintObj.SetActive(false);
            helper.anim = delay.SnakeAnim.GetComponent<Animator>();
            helper.levelScript = level;
            helper.twentyApples = MainScene.Blank("20");
            helper.tenApples = MainScene.Blank("10");
            helper.secondNumberOfApples = new Sprite[10];
            for (int i = 0; i < 10; i++) helper.secondNumberOfApples[i] = MainScene.Blank(i.ToString());
            helper.greenExit = MainScene.Blank("greenExit");
            first = Make<SpriteRenderer>("FirstNumber", tv.transform).gameObject;
            second = Make<SpriteRenderer>("SecondNumber", tv.transform).gameObject;
            helper.firstNumber = first;
            helper.secondNumber = second;
            helper.exitHolder = Make("ExitHolder", root.transform);
            Make<SpriteRenderer>("Exit", helper.exitHolder.transform);

            // The snake game reports its apples and its end through these, as the Inspector wires them.
            apples = Clickable("Apples", new Vector3(3f, 3f, 8f), screen.transform);
            ObjectClickEventsSnake eat = apples.AddComponent<ObjectClickEventsSnake>();
            eat.clickCamera = Camera.main;
            UnityEventTools.AddIntPersistentListener(eat.onClick, helper.SetNumberOfApplesOnTv, 23);
            exit = Clickable("ExitGame", new Vector3(-3f, 3f, 8f), screen.transform);
            ObjectClickEventsSnake end = exit.AddComponent<ObjectClickEventsSnake>();
            end.clickCamera = Camera.main;
            UnityEventTools.AddPersistentListener(end.onClick, helper.EndGame);
        });
    }

    [Fact]
    public void SnakeShowsCountsApplesAndItsEndFinishesTheLevel()
    {
        BuildSnakeLevel();
        Wait(2.5f);
        Click(tv);
        Assert.True(screen.activeSelf);
        NoExceptions();
        Assert.Equal("SNAKE", texts[8].text);
        Assert.Equal("THE EXIT", texts[2].text);

        Click(apples);
        Assert.Equal("20", first.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("3", second.GetComponent<SpriteRenderer>().sprite.name);

        Click(exit);
        Assert.Equal("greenExit", helper.exitHolder.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Wait(1.5f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void FewerThanTenApplesHideTheTensDigit()
    {
        BuildSnakeLevel();
        helper.SetNumberOfApplesOnTv(7);
        Assert.False(first.activeSelf);
        Assert.Equal("7", second.GetComponent<SpriteRenderer>().sprite.name);
    }
}
