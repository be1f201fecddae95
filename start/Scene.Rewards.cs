using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Rewards: the free spin on the start screen (or, in its cooldown, more rewards with the time left),
// the wheel screen with its prizes and pointer, the spin's win dialog, and the gift screen's icons.
public static partial class MainScene
{
    public static GameObject SpinScreen;
    static readonly string[] Prizes = { "40Coins", "50Coins", "60Coins", "500Coins", "1000Coins", "1xHint", "x3Hint", "1xSkip" };

    static partial void BuildRewards(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        // The start screen: the free spin with its badge, or more rewards while the cooldown runs.
        Button freeSpin = Button("FreeSpin", StartScreen.transform, null);
        GameObject badge = Image("SpinBadge", freeSpin.transform).gameObject;
        Text("SpinBadgeText", badge.transform, "!");
        NotifHelper notif = badge.AddComponent<NotifHelper>();
        notif.btn = freeSpin;
        // onPressButton reads three parents up, and keeps the button pressable only while a video is ready.
        Button moreRewardsButton = Button("ButtonMoreRewards", Panel("MoreRewardsPanel", StartScreen.transform).transform, null);
        GameObject moreRewards = moreRewardsButton.gameObject;
        moreRewards.AddComponent<onPressButton>();
        ppc.PointerSpin = Panel("SpinPointer", freeSpin.transform);

        Timer timer = new GameObject("SpinTimer").AddComponent<Timer>();
        timer.hoursBetweenSpins = 24;
        timer.spin = freeSpin.gameObject;
        timer.moreRewards = moreRewards;
        timer.notification = badge;
        timer.timeLeftText = Text("SpinTimeLeft", moreRewards.transform, "");

        // The wheel: eight prizes round its rim, the pointer (Stoper) over the top one.
        SpinScreen = Panel("SpinScreen", MainCanvas);
        GameObject wheel = Panel("Wheel", SpinScreen.transform);
        wheel.transform.position = new Vector3(540f, 960f, 0f);
        SpinTheWheel stw = wheel.AddComponent<SpinTheWheel>();
        stw.speed = 300f;
        stw.delay = 0.5f;
        for (int i = 0; i < Prizes.Length; i++)
        {
            GameObject prize = Panel(Prizes[i], wheel.transform);
            float a = i * 45f * Mathf.Deg2Rad;
            prize.transform.localPosition = new Vector3(150f * Mathf.Sin(a), 150f * Mathf.Cos(a), 0f);
            BoxCollider box = prize.AddComponent<BoxCollider>();
            box.size = new Vector3(50f, 50f, 10f);
            box.isTrigger = true;
        }
        GameObject pointer = Panel("Stoper", SpinScreen.transform);
        pointer.transform.position = new Vector3(540f, 1110f, 0f);
        pointer.AddComponent<BoxCollider>().size = new Vector3(20f, 20f, 10f);
        Stoper stoper = pointer.AddComponent<Stoper>();
        stoper.stw = stw;
        stw.stop = stoper;
        stw.timer = timer;
        ppc.stw = stw;

        // Buttons: 0 spin, 1 spin again, 2 stop (its inner button carries the press icons). The free
        // spin is taken once: its button hides itself. A watched video gives one spin again, which
        // leaves the cooldown as it is.
        GameObject buttons = Panel("SpinButtons", SpinScreen.transform);
        Button spin = Button("SpinStart", buttons.transform, stw.StartSpinning);
        Listen(spin, spin.gameObject.SetActive, false);
        Button spinAgain = Button("SpinAgain", buttons.transform, stw.StartSpinningWithoutResetTime);
        Listen(spinAgain, spinAgain.gameObject.SetActive, false);
        stw.spinAgainButton = spinAgain.gameObject;
        Button stop = Button("SpinStop", buttons.transform, null);
        Button stopInner = Button("SpinStopInner", stop.transform, null);
        stopInner.gameObject.AddComponent<onPressButton>();
        Listen(stopInner, stw.StopSpinning);
        stop.interactable = stopInner.interactable = false;
        stw.spinButton = buttons;
        VideoController video = VideoController.videoController;
        Button watch = Button("SpinWatchVideo", SpinScreen.transform, null);
        Listen(watch, video.PlayVideoAdsAccepted, "SPIN");
        Listen(watch, watch.gameObject.SetActive, false);
        stw.watchVideoButton = watch.gameObject;
        UnityEventTools.AddBoolPersistentListener(video.onSpinVideoWatched, stw.spinAgainButton.SetActive, true);
        UnityEventTools.AddBoolPersistentListener(video.onSpinVideoClosed, stw.watchVideoButton.SetActive, true);
        UnityEventTools.AddBoolPersistentListener(video.onNoSpinVideo, stw.watchVideoButton.SetActive, true);
        Button back = Button("SpinBack", SpinScreen.transform, null);
        Listen(back, SpinScreen.SetActive, false);
        stw.backBtn = back.gameObject;

        // The win dialog, its prize parts: 0 and 4 the big coin prize, 1 hints, 2 skips, 5 and 6 the count, 7 and 9 coins.
        GameObject winDialog = Panel("SpinWinDialog", SpinScreen.transform);
        GameObject win = Panel("SpinWin", winDialog.transform);
        for (int i = 0; i < 10; i++) Panel("SpinWinPart" + i, win.transform);
        stoper.winDialog = win;
        stoper.txt = Text("SpinWinBigCoins", win.transform.GetChild(4), "");
        stoper.txt2 = Text("SpinWinCount", win.transform.GetChild(6), "");
        stoper.txt3 = Text("SpinWinCoins", win.transform.GetChild(9), "");
        timer.timeLeftYouWin = Text("SpinWinTimeLeft", winDialog.transform, "");
        UnityEventTools.AddBoolPersistentListener(stoper.onFinished, winDialog.SetActive, true);
        UnityEventTools.AddBoolPersistentListener(stoper.onFinished, back.gameObject.SetActive, true);
        UnityEventTools.AddBoolPersistentListener(stoper.onFinished, stw.watchVideoButton.SetActive, true);
        Listen(Button("CloseSpinWin", winDialog.transform, null), winDialog.SetActive, false);
        winDialog.SetActive(false);

        Listen(freeSpin, SpinScreen.SetActive, true);
        Listen(freeSpin, ppc.CheckIfFirstTimeSpinner);
        Listen(freeSpin, spin.gameObject.SetActive, true);
        Listen(freeSpin, stw.spinAgainButton.SetActive, false);
        Listen(freeSpin, stw.watchVideoButton.SetActive, false);
        // More rewards: the wheel with its video button, whose watched video gives a spin again.
        Listen(moreRewardsButton, SpinScreen.SetActive, true);
        Listen(moreRewardsButton, spin.gameObject.SetActive, false);
        Listen(moreRewardsButton, stw.spinAgainButton.SetActive, false);
        Listen(moreRewardsButton, stw.watchVideoButton.SetActive, true);
        SpinScreen.SetActive(false);

        // The gift screen lays out its coin and hint icons by what GiftScreenOnStart granted. It stays
        // with the communication controller, so its parts are built with the first load.
        if (!FirstLoad) return;
        GameObject gift = comm.giftScreenOnStart.gameObject;
        GiftScreenHelper giftHelper = gift.AddComponent<GiftScreenHelper>();
        giftHelper.coins = Image("GiftCoinsIcon", gift.transform).gameObject;
        giftHelper.hints = Image("GiftHintsIcon", gift.transform).gameObject;
        giftHelper.onlyHintPos = Panel("OnlyHintPos", gift.transform).transform;
        giftHelper.onlyGoldPos = Panel("OnlyGoldPos", gift.transform).transform;
        giftHelper.goldBothPos = Panel("GoldBothPos", gift.transform).transform;
        giftHelper.hintBothPos = Panel("HintBothPos", gift.transform).transform;
        giftHelper.onlyHintPos.position = new Vector3(540f, 900f, 0f);
        giftHelper.onlyGoldPos.position = new Vector3(540f, 1000f, 0f);
        giftHelper.goldBothPos.position = new Vector3(440f, 950f, 0f);
        giftHelper.hintBothPos.position = new Vector3(640f, 950f, 0f);
        UnityEventTools.AddPersistentListener(comm.onChurnNoifEnter, giftHelper.CheckWhatToSet);
    }
}
