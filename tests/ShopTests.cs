using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Job 6: shop and purchases, from the program's start; the billing stand-in never pays.
public class ShopTests : MainSceneTest
{
    [Fact]
    public void AShopBuyReachesTheActivityAndOnlyTheStoresBoughtMessageGrantsTheCoins()
    {
        Android.UnitySendMessage("Komunikacija", "VideoAdsChecked", "false");
        Tap("ShopButton");
        Assert.Equal(1, PlayerPrefs.GetInt("shop_opened_times"));
        Assert.False(Find("CoinRow").transform.GetChild(0).gameObject.activeSelf);
        Android.UnitySendMessage("Komunikacija", "Paket1Cena", "1,99 €");
        Assert.Equal("1,99 €", Find("Pricepaket1").GetComponent<Text>().text);

        Tap("Buypaket1");
        Wait(1f);
        Assert.Contains("BuyCoins(paket1)", Host.ActivityCalls);
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));

        Android.UnitySendMessage("Komunikacija", "ConsumableInAppBought", "paket1");
        Frames(1);
        Assert.Equal(3500, PlayerPrefsX.GetLong("coins"));
        Assert.Contains("LogPurchasedToFirebase(paket1, System.String[])", Host.ActivityCalls);
        Assert.False(MainScene.ShopScreen.activeSelf);
        Tap("CloseAfterBuy");
        Assert.True(MainScene.ShopScreen.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void WithNoConnectionABuyOpensTheNoConnectionDialogWhichHidesAndRestoresTheShop()
    {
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
