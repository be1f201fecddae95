using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using App = CheckExternalApps.appList;

// The sharing area of the main scene: the social apps that the game offers (with their Android
// packages and the orders for Russia and for Korea and Japan), the like/share offer on the get-hint
// and get-skip screens, and the share, rate, more-games, privacy and ask-us buttons.
public static partial class MainScene
{
    static partial void BuildSharing(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        // The apps stay with the country helper, which sets them up once: they are listed with the first load.
        CheckExternalApps apps = CheckExternalApps._instanca;
        App[] names = { App.FacebookKompanija, App.Facebook, App.TwitterKompanija, App.Twitter, App.InstagramKompanija, App.Instagram, App.Viber, App.VK, App.Telegram, App.Line, App.Google, App.DefaultShare };
        string[] bundles = { "com.facebook.katana", "com.facebook.katana", "com.twitter.android", "com.twitter.android", "com.instagram.android", "com.instagram.android", "com.viber.voip", "com.vkontakte.android", "org.telegram.messenger", "jp.naver.line.android", "", "" };
        if (FirstLoad)
            for (int i = 0; i < names.Length; i++)
                apps.extApps.Add(new CheckExternalApps.ExternalApps { appName = names[i], appBundle = bundles[i], appBundle2 = new string[0], defaultHas = bundles[i] == "" });
        apps.RusiaExternalAppsOrder = new[] { App.VK, App.Telegram };
        apps.KoreaJapanExternalAppsOrder = new[] { App.Line };

        // The offer: its button, then its text at child 2 and its icon at child 3 (hints) or 4 (skips).
        CheckExternalAppsHalper helper = new GameObject("ExternalAppsHelper").AddComponent<CheckExternalAppsHalper>();
        helper.texts = new[] { "Like on Facebook", "Share on Facebook", "Follow on Twitter", "Share on Twitter", "Like on Instagram", "Share on Instagram", "Invite friends", "Visit Viber", "Visit VK", "Visit Telegram", "Visit Line", "Share" };
        for (int i = 0; i < helper.texts.Length; i++) helper.socialImage.Add(Blank("Social" + i));
        helper.btnForHints = LikeOffer("LikeForHint", ppc.getHintScreen.transform, 3, helper);
        helper.btnForSkips = LikeOffer("LikeForSkip", ppc.getSkipScreen.transform, 4, helper);

        Listen(Button("ShareButton", StartScreen.transform, null), comm.DefaultShare);
        Listen(Button("RateButton", StartScreen.transform, null), comm.RateApp);
        Listen(Button("MoreGamesButton", StartScreen.transform, null), comm.MoreApps);
        Listen(Button("PrivacyPolicyButton", StartScreen.transform, null), comm.PrivacyPolicy);
        Listen(Button("AskUsButton", LevelUI.transform, null), GeoLocationHelper.geoLocationHelper.AskUs);
    }

    // An offer panel: it loads the first offer when it shows, and its button takes it.
    static Button LikeOffer(string name, Transform screen, int iconAt, CheckExternalAppsHalper helper)
    {
        GameObject offer = Panel(name, screen);
        UnityEventTools.AddPersistentListener(offer.AddComponent<OnStart>().onEnable, helper.CheckInternetAndLoad);
        Button b = Button(name + "Button", offer.transform, helper.GoToLike);
        Panel(name + "Part", offer.transform);
        Text(name + "Text", offer.transform, "");
        for (int i = 3; i < iconAt; i++) Panel(name + "Part" + i, offer.transform);
        Image(name + "Icon", offer.transform);
        return b;
    }
}
