using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;

// The ads area of the main scene: the win screen's free-hint button plays a rewarded video, and
// the video's answer grants the hint or gives the continue button back. A watched coins video pays
// coins (the shop's FreeCoins button plays it); the wheel's video is wired in Scene.Rewards.cs.
public static partial class MainScene
{
    static partial void BuildAds(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        VideoController video = VideoController.videoController;
        YouWinHelper win = YouWinScreen.GetComponent<YouWinHelper>();
        Listen(win.freeHint.GetComponent<UnityEngine.UI.Button>(), video.PlayVideoAdsAccepted, "HINT");
        UnityEventTools.AddIntPersistentListener(video.onHintVideoWatched, ppc.AddHints, 1);
        // The shop's free coins video pays 100 coins, shown on both coin labels.
        UnityEventTools.AddIntPersistentListener(video.onCoinsVideoWatched, ppc.CoinsPlus, 100);
        UnityEventTools.AddObjectPersistentListener(video.onCoinsVideoWatched, ppc.LoadCoins, ppc.coins2);
        foreach (UnityEvent done in new[] { video.onHintVideoWatched, video.onHintVideoClosed })
        {
            UnityEventTools.AddBoolPersistentListener(done, win.freeHint.SetActive, false);
            UnityEventTools.AddBoolPersistentListener(done, win.continueBtn.SetActive, true);
        }
    }
}
