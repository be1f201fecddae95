using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Job 14: the scene event helpers, wired as a level wires them in the Inspector.
public class SceneEventTests : MainSceneTest
{
    [Fact]
    public void AClickRelayRunsADelayedHelperAndATriggerRelayFiresOnTheNamedObjectOnly()
    {
        GameObject lever = null, key = null, lamp = null;
        Build(() =>
        {
            lever = Clickable("Lever", new Vector3(0f, 1.5f, 8f));
            ObjectFunctions fn = lever.AddComponent<ObjectFunctions>();
            fn.delay = 0.5f;
            UnityEventTools.AddObjectPersistentListener(lever.AddComponent<ObjectClickEvents>().onClick, fn.ActivateObjectDelay, key = Clickable("Key", new Vector3(0f, -1.5f, 8f)));
            key.SetActive(false);
            Clickable("Stone", new Vector3(0f, -1.5f, 8f));
            GameObject zone = Clickable("Zone", new Vector3(0f, -1.5f, 8f));
            zone.GetComponent<BoxCollider>().isTrigger = true;
            OnTriggerEnterEvent relay = zone.AddComponent<OnTriggerEnterEvent>();
            relay.otherName = "Key";
            UnityEventTools.AddBoolPersistentListener(relay.onOtherEnter, (lamp = Make("Lamp")).SetActive, true);
            lamp.SetActive(false);
        });

        Click(lever);
        Frames(5);
        Assert.False(key.activeSelf);
        Assert.False(lamp.activeSelf);
        Wait(0.5f);
        Assert.True(key.activeSelf);
        Assert.True(lamp.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void DelayedHelpersActHideDestroyAndRepeatAfterTheirDelays()
    {
        GameObject kept = null, hidden = null, gone = null, animated = null, selfOff = null, selfOn = null;
        GameObject[] effects = null;
        AudioSource beforePlay = null;
        Build(() =>
        {
            OnStart start = Make<OnStart>("Starter");
            DestroyAndDeactivateDelay dd = start.gameObject.AddComponent<DestroyAndDeactivateDelay>();
            dd.delay = 0.5f;
            UnityEventTools.AddObjectPersistentListener(start.onStart, dd.DeactivateWithDelay, hidden = Make("Hidden"));
            UnityEventTools.AddObjectPersistentListener(start.onStart, dd.DestroyWithDelay, gone = Make("Gone"));
            SetActiveAndFasleDelay sa = start.gameObject.AddComponent<SetActiveAndFasleDelay>();
            sa.delayTime = 0.25f;
            sa.nameOfTheAnimation = "Open";
            (sa.gObject = animated = Make("Animated")).AddComponent<Animator>();
            UnityEventTools.AddPersistentListener(start.onStart, sa.AnimationDisableObject);
            EffectActivator fx = start.gameObject.AddComponent<EffectActivator>();
            fx.effects = effects = new[] { Make("Spark"), Make("Smoke") };
            fx.turnOnDeley = new[] { 0.1f, 0.2f };
            UnityEventTools.AddPersistentListener(start.onStart, fx.StartEffects);
            ObjectFunctions off = Make<ObjectFunctions>("SelfOff"), on = Make<ObjectFunctions>("SelfOn");
            UnityEventTools.AddFloatPersistentListener(start.onStart, off.DectivateSelfAfter, 0.5f);
            UnityEventTools.AddFloatPersistentListener(start.onStart, on.ActivateSelfAfter, 0.5f);
            selfOff = off.gameObject; selfOn = on.gameObject; kept = Make("Kept");
            DoAfter idle = Make<DoAfter>("IdleTimer");
            idle.secounds = 0.2f;
            UnityEventTools.AddPersistentListener(idle.Event, (beforePlay = Make<AudioSource>("BeforePlay")).Play);
        });

        Wait(0.35f);
        Assert.Equal("Open", animated.GetComponent<Animator>().currentState);
        Assert.True(animated.activeSelf && hidden.activeSelf && effects[0].activeSelf && effects[1].activeSelf);
        Wait(0.25f);
        Assert.False(animated.activeSelf || hidden.activeSelf || selfOff.activeSelf);
        Assert.True(gone == null);
        Assert.True(selfOn.activeSelf && kept.activeSelf);
        Wait(1f);
        Assert.False(effects[0].activeSelf || effects[1].activeSelf);
        Assert.Equal(0, beforePlay.playCount);

        // A timer started while the level is on screen fires, and again each period when looping.
        Tap("PlayButton");
        AudioSource ticks = null;
        Build(() =>
        {
            DoAfter timer = Make<DoAfter>("LevelTimer");
            timer.secounds = 0.2f;
            timer.looping = true;
            UnityEventTools.AddPersistentListener(timer.Event, (ticks = Make<AudioSource>("Ticks")).Play);
        });
        Wait(0.65f);
        Assert.Equal(3, ticks.playCount);
        NoExceptions();
    }
}
