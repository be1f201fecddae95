/*
 * Drives the shop by tapping named buttons and sending messages to "Komunikacija", then checks
 * PlayerPrefs, UI text and the calls recorded in Host.ActivityCalls. A buy only records a BuyCoins
 * call. Coins change only when ConsumableInAppBought arrives, and the after-buy screen then hides
 * the shop until CloseAfterBuy is tapped. One test runs Program.Main instead, feeding it console
 * commands. Another turns reachability off, so the buy never reaches the activity.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Shop and purchases, from the program's start; the billing stand-in never pays.
public class ShopTests : MainSceneTest
{
    [Fact]
    public void AShopBuyReachesTheActivityAndOnlyTheStoresBoughtMessageGrantsTheCoins()
    {
        // VideoAdsChecked is sent before the shop opens; with "false", the first child of CoinRow
        // is expected to stay inactive.
        Android.UnitySendMessage("Komunikacija", "VideoAdsChecked", "false");
        Tap("ShopButton");
        Assert.Equal(1, PlayerPrefs.GetInt("shop_opened_times"));
        Assert.False(Find("CoinRow").transform.GetChild(0).gameObject.activeSelf);
        Android.UnitySendMessage("Komunikacija", "Paket1Cena", "1,99 €");
        Assert.Equal("1,99 €", Find("Pricepaket1").GetComponent<Text>().text);

        // Tapping the buy and waiting a full second only records the call: the balance stays at
        // its starting 500.
        Tap("Buypaket1");
        Wait(1f);
        Assert.Contains("BuyCoins(paket1)", Host.ActivityCalls);
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));

        // The pack lands only with this message: 500 + 3000 = 3500. The logged call shows the
        // array's type name, not its contents.
        Android.UnitySendMessage("Komunikacija", "ConsumableInAppBought", "paket1");
        Frames(1);
        Assert.Equal(3500, PlayerPrefsX.GetLong("coins"));
        Assert.Contains("LogPurchasedToFirebase(paket1, System.String[])", Host.ActivityCalls);
        // The after-buy screen replaces the shop, and CloseAfterBuy brings the shop back.
        Assert.False(MainScene.ShopScreen.activeSelf);
        Tap("CloseAfterBuy");
        Assert.True(MainScene.ShopScreen.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void BuyingSkipsAndHintsWithCoinsInEitherShopUpdatesTheCountsAndTheCoinLabels()
    {
        // Trace of the prices: 2000 - 500 for the skips leaves 1500, and 1500 - 200 for the hints
        // leaves 1300. The two shops update different labels, Coins and LevelCoins.
        PlayerPrefsX.SetLong("coins", 2000);
        Tap("ShopButton");
        Tap("BuySkips0");
        Assert.Equal("1500", Find("Coins").GetComponent<Text>().text);
        Tap("CloseShop");
        Tap("PlayButton");
        Tap("HelpButton");
        // The count label is the second child of the button's eighth child; both counts read 2
        // after a buy.
        Assert.Equal("2", Find("UseSkipButton").transform.GetChild(7).GetChild(1).GetComponent<Text>().text);
        Tap("HelpShopButton");
        Tap("BuyHints5UI");
        Assert.Equal("1300", Find("LevelCoins").GetComponent<Text>().text);
        Tap("CloseShopUI");
        Assert.Equal("2", Find("UseHintButton").transform.GetChild(7).GetChild(1).GetComponent<Text>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("hintsLeft"));
        NoExceptions();
    }

    [Fact]
    public void TheStartRefusesThePurchaseCallback()
    {
        // Console in and out are saved so the finally block restores them even if Main throws.
        // GAME_DATA_PATH points the program at the test's DataPath.
        TextReader stdin = Console.In;
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        try
        {
            // One command per line. quit ends the run, and Main must then return 0.
            Console.SetIn(new StringReader("wait 2\ntap ShopButton\ntap Buypaket1\nsend Komunikacija ConsumableInAppBought paket1\nquit\n"));
            Console.SetOut(log);
            Assert.Equal(0, Program.Main(new string[0]));
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
        }
        Assert.Contains("BuyCoins(paket1)", Host.ActivityCalls);
        // The host prints a refusal instead of delivering the message, so the coins stay 500 and
        // no AfterBuy object is active.
        Assert.Contains("[host] refused: ConsumableInAppBought", log.ToString());
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
        Assert.Null(GameObject.Find("AfterBuy"));
    }

    [Fact]
    public void WithNoConnectionABuyOpensTheNoConnectionDialogWhichHidesAndRestoresTheShop()
    {
        // With no network the buy is stopped before any BuyCoins call, and the NoConnection dialog
        // takes the shop's place until it is closed.
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap("ShopButton");
        Tap("Buypaket1");
        Frames(1);
        Assert.DoesNotContain("BuyCoins(paket1)", Host.ActivityCalls);
        Assert.True(Find("NoConnection").activeSelf);
        Assert.False(MainScene.ShopScreen.activeSelf);
        Tap("CloseNoConnection");
        Assert.True(MainScene.ShopScreen.activeSelf);
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
        NoExceptions();
    }
}
