using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The shop: the main screen's shop and the level's shop (ShopUIScreen, over the level's dialogs),
// laid out the same: child 1 the coin row, child 2 the hint row, child 3 the skip row, child 15 the
// free coins banner. The after-buy screen hides the open shop and brings it back; the no-connection
// dialog hides the screen it was opened from.
public static partial class MainScene
{
    public static GameObject ShopUIScreen;

    static partial void BuildShop(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        HelpScreen help = HelpScreenDialog.GetComponent<HelpScreen>();
        ShopUIScreen = Panel("ShopUIScreen", LevelUIDialogs.transform);
        for (int i = 0; i < 16; i++) Panel("ShopUIPart" + i, ShopUIScreen.transform);
        ppc.shopScreen = help.ShopScreen = ShopUIScreen;

        // The no-connection and after-buy screens stay with the communication controller: their parts
        // are built with the first load, and each load hands them this scene's screens.
        NoConnectionShop noConn = comm.noConnectionScreen.GetComponent<NoConnectionShop>();
        if (FirstLoad)
        {
            noConn = comm.noConnectionScreen.AddComponent<NoConnectionShop>();
            UnityEventTools.AddPersistentListener(comm.noConnectionScreen.AddComponent<OnEnableOnDisable>().onEnableEvent, noConn.OnEnableDialog);
            Listen(Button("CloseNoConnection", comm.noConnectionScreen.transform, null), comm.noConnectionScreen.SetActive, false);
        }

        GameObject special = new GameObject("SpecialOffer");
        SpecialOfferTimer offer = special.AddComponent<SpecialOfferTimer>();
        offer.hoursBetweenSpins = 24;
        ShopRows(ShopScreen, "", offer, comm, ppc, noConn, "shop");
        ShopRows(ShopUIScreen, "UI", offer, comm, ppc, noConn, "shopUI");

        // The main screen's shop button, and the help screen's, which leads back to help on close.
        Button open = Button("ShopButton", StartScreen.transform, null);
        Listen(open, ShopScreen.SetActive, true);
        Listen(open, comm.CountShopOpened, "main_screen");
        Listen(Button("CloseShop", ShopScreen.transform, null), ShopScreen.SetActive, false);
        Listen(Button("HelpShopButton", HelpScreenDialog.transform, null), help.ActivateShopFromHere, "level");
        Button close = Button("CloseShopUI", ShopUIScreen.transform, null);
        Listen(close, LevelUIDialogs.SetActive, false);
        Listen(close, ShopUIScreen.SetActive, false);
        UnityEventTools.AddIntPersistentListener(close.onClick, SoundsController.soundsController.PlaySoundID, (int)SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        Listen(close, HelpScreenDialog.SetActive, true);
        Listen(close, help.ReturnShop);
        close.onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
        close.onClick.SetPersistentListenerState(4, UnityEventCallState.Off);
        help.close = close.gameObject;

        // After a purchase: the open shop is hidden while the screen shows, then restored.
        ShopHelper shops = comm.AfterBuy.GetComponent<ShopHelper>();
        if (FirstLoad)
        {
            shops = comm.AfterBuy.AddComponent<ShopHelper>();
            UnityEventTools.AddPersistentListener(comm.AfterBuy.AddComponent<OnEnableOnDisable>().onEnableEvent, shops.CheckShop);
            Button afterBuyClose = Button("CloseAfterBuy", comm.AfterBuy.transform, null);
            Listen(afterBuyClose, comm.AfterBuy.SetActive, false);
            Listen(afterBuyClose, shops.CheckOpenShop);
        }
        shops.Shop = ShopScreen;
        shops.levelUIShop = ShopUIScreen;

        // 0 start screen, 1 shop, 2 level shop, 3 win screen, 4 rate dialog, 5 and 6 the settings
        // rate dialogs, 7 the start screen's settings button, 8 the level shop's settings button, 9 coins.
        noConn.screens = new[] { StartScreen, ShopScreen, ShopUIScreen, YouWinScreen, comm.rateYesNo, Panel("SettingsRate", MainCanvas),
            Panel("SettingsUIRate", LevelUIDialogs.transform), Panel("SettingsButton", StartScreen.transform), Panel("SettingsButtonShopUI", ShopUIScreen.transform), ppc.coins2.transform.parent.gameObject };
        noConn.screens[5].SetActive(false);
        noConn.screens[6].SetActive(false);
        ShopUIScreen.SetActive(false);
    }

    // A shop's coin row (free coins for a video, three packs and the special offer), hint row and skip row.
    static void ShopRows(GameObject shop, string ui, SpecialOfferTimer offer, CommunicationController comm, PlayerPrefsController ppc, NoConnectionShop noConn, string from)
    {
        GameObject coinRow = Row(shop.transform.GetChild(1), "Coin" + ui);
        coinRow.AddComponent<CoinHelper>();
        Listen(Button("FreeCoins" + ui, coinRow.transform, null), VideoController.videoController.PlayVideoAdsAccepted, "COINS");
        string[] packs = { "paket1", "paket2", "paket3", "paketSpecial" };
        Text[] prices = new Text[4];
        GameObject[] packObjs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Button buy = Button("Buy" + packs[i] + ui, coinRow.transform, null);
            Listen(buy, noConn.CheckFromWhere, from);
            Listen(buy, comm.Buy_Consumable_InApp, packs[i]);
            prices[i] = Text("Price" + packs[i] + ui, buy.transform, "");
            packObjs[i] = buy.gameObject;
        }
        Text oldPrice = Text("OldPrice" + ui, packObjs[3].transform, ""), special = Text("SpecialCoins" + ui, packObjs[3].transform, "");
        Text left = Text("SpecialOfferLeft" + ui, packObjs[3].transform, "");
        GameObject banner = Panel("Banner" + ui, shop.transform.GetChild(1));
        comm.paket1cenaText = Add(comm.paket1cenaText, prices[0]);
        comm.paket2cenaText = Add(comm.paket2cenaText, prices[1]);
        comm.paket3cenaText = Add(comm.paket3cenaText, prices[2]);
        comm.paketSpecialCenaText = Add(comm.paketSpecialCenaText, prices[3]);
        comm.paketSpecialStaraCenaText = Add(comm.paketSpecialStaraCenaText, oldPrice);
        comm.paketSpecialBrojCoinaText = Add(comm.paketSpecialBrojCoinaText, special);
        if (ui == "")
        {
            offer.specialOfferObj = packObjs[3]; offer.offer8500 = packObjs[1]; offer.offer20000 = packObjs[2]; offer.traka = banner; offer.SpecialOfferTxt = left;
        }
        else
        {
            offer.specialOfferObj2 = packObjs[3]; offer.offer8500_2 = packObjs[1]; offer.offer20000_2 = packObjs[2]; offer.traka2 = banner; offer.SpecialOfferTxt2 = left;
        }

        HintViewHelper hints = Panel("HintView" + ui, shop.transform.GetChild(2)).AddComponent<HintViewHelper>();
        GameObject hintRow = Row(hints.transform, "Hint" + ui);
        hints.rewardSlot = Panel("RewardSlot" + ui, hintRow.transform);
        hints.dividers = Panel("Dividers" + ui, hints.transform);
        UnityEventTools.AddPersistentListener(hints.gameObject.AddComponent<OnEnableOnDisable>().onEnableEvent, hints.SetOnEnable);
        for (int id = 5; id < 8; id++) Listen(Button("BuyHints" + id + ui, hintRow.transform, null), ppc.BuyFromShop, id);
        GameObject skipRow = Panel("SkipRow" + ui, shop.transform.GetChild(3));
        for (int id = 0; id < 5; id++) Listen(Button("BuySkips" + id + ui, skipRow.transform, null), ppc.BuyFromShop, id);
    }

    // A scrolling row: view (ScrollRect) / viewport / row (layout group), as the shop helpers walk it.
    static GameObject Row(Transform parent, string name)
    {
        GameObject view = Panel(name + "Scroll", parent);
        view.AddComponent<ScrollRect>();
        GameObject row = Panel(name + "Row", Panel(name + "Viewport", view.transform).transform);
        row.AddComponent<HorizontalLayoutGroup>();
        row.AddComponent<OnEnableOnDisable>();
        return row;
    }

    static Text[] Add(Text[] texts, Text t)
    {
        texts = System.Array.FindAll(texts, x => x != null); // a reload's shop replaces the destroyed one's texts
        Text[] n = new Text[texts.Length + 1];
        texts.CopyTo(n, 0);
        n[texts.Length] = t;
        return n;
    }
}
