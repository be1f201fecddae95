/*
 * Tests the code keypads and the padlock by building them inside a level, clicking them as a
 * player would, and checking that the level finishes or does not. Pad<T> builds the pad, points
 * every key at the pad method the test chooses, and hands the shared fields to Fields. It then
 * clicks the pad once so the test can start on the keys. It writes field and dashes, which Fields
 * and the assertions read afterwards, so each test builds one pad before it touches them. Padlock
 * builds a Katanac with four pins and eight stop points, and ClickInStrip waits until the current
 * pin reaches the strip before it clicks.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// Code keypads and the padlock, played by clicks in a level of the main scene.
public class KeypadTests : LevelPuzzleTest
{
    /// <summary>
    /// The pad's code display. Pad sets it during the build, and tests compare its text after key
    /// presses.
    /// </summary>
    TextMesh field;
    GameObject[] dashes;

    // A keypad as a level holds it: the pad, clicked to come to the front; the keys 0-9 and Clear
    // under child 0, each key sending its text; the code field; the dashes of the steampunk layout.
    T Pad<T>(string code, Func<T, UnityAction> toFront, Func<T, UnityAction<string>> key, string keyText, int dashCount, Func<T, UnityAction> clear = null) where T : MonoBehaviour
    {
        // Assigned inside the Build callback; the method returns it after Build and the front
        // click.
        T pad = null;
        Build(() =>
        {
            ObjectClickEvents p = Touchable("Keypad", Root.transform, new Vector3(0f, 0f, 8.2f), 3f);
            p.gameObject.AddComponent<Animator>();
            pad = p.gameObject.AddComponent<T>();
            GameObject keys = Make("Buttons", p.transform);
            // Key i sits in column i % 3 and row i / 3; for example key 7 lands at (0, -0.3) and
            // key 9 at (-0.6, -0.9). keyText formats the digit it sends, so " {0}" makes key 7
            // send " 7", which matches codes written as " 7 3 0 1".
            for (int i = 0; i < 10; i++)
                OnClick(Touchable(i.ToString(), keys.transform, new Vector3(-0.6f + i % 3 * 0.6f, 0.9f - i / 3 * 0.6f, 8f)), key(pad), string.Format(keyText, i));
            // Clear takes the bottom-right slot beside key 9 and exists only when the test passes
            // a clear method.
            if (clear != null) OnClick(Touchable("Clear", keys.transform, new Vector3(0.6f, -0.9f, 8f)), clear(pad));
            field = Make<TextMesh>("Code", p.transform);
            // With dashCount 0 the array is empty, and Fields then leaves crticeZaSteamPunk unset.
            dashes = new GameObject[dashCount];
            for (int i = 0; i < dashCount; i++) dashes[i] = Make("Dash" + i, p.transform);
            OnClick(p, toFront(pad));
            // Runs after the pad, keys, field and dashes exist, because Fields copies field and
            // dashes into the pad.
            Fields(pad, code);
        });
        // This first click brings the pad to the front, so the tests' key clicks come after it.
        Click("Keypad");
        return pad;
    }

    // The Inspector fields that the keypad classes share by name.
    void Fields(dynamic pad, string code)
    {
        // The type of the pad's current passCode value picks the form: a string is assigned as
        // given; anything else gets the code split on commas, so "1111,4682" becomes two codes.
        if (pad.passCode is string) pad.passCode = code; else pad.passCode = code.Split(',');
        pad.codeTxtField = field;
        if (dashes.Length > 0) pad.crticeZaSteamPunk = dashes;
        // The cast is needed because pad is dynamic; completing the code on any pad class then
        // calls FinishLevel.
        UnityEditor.Events.UnityEventTools.AddPersistentListener((UnityEventBase)pad.onCorrect, (UnityAction)Level.instance.FinishLevel);
    }

    [Fact]
    public void KeypadControllerDigitalCodeFinishesTheLevel()
    {
        Pad<KeypadController>("2580", p => p.ToFront, p => p.addTxt, "{0}", 0);
        Clicks("2", "5", "8", "0");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeypadControllerSteamPunkCodeFinishesTheLevel()
    {
        // Two digits, then Clear, then the whole code: the level finishes only if Clear throws
        // away the " 7 3" typed before it.
        Pad<KeypadController>(" 7 3 0 1", p => p.ToFront, p => p.AddTextSteamPunk, " {0}", 4, p => p.SteamPunkClear);
        Clicks("7", "3", "Clear", "7", "3", "0", "1");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeypadControllerSteamPunkTakesANewCodeOfFourPressesAndTheOldOneIsWrong()
    {
        KeypadController pad = Pad<KeypadController>(" 7 3 0 1", p => p.ToFront, p => p.AddTextSteamPunk, " {0}", 4, p => p.SteamPunkClear);
        // A clue in the level sets a new code of four presses
        Build(() => OnClick(Touchable("Clue", Root.transform, new Vector3(2.5f, -2.5f, 8f)), pad.SetPassCode, " 4 2 6 8"));
        Click("Clue");
        Clicks("7", "3", "0", "1");
        // Two seconds let the wrong-code handling of the old code end before the new code is
        // typed.
        Wait(2f);
        Assert.False(LevelFinished);
        Clicks("4", "2", "6", "8");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeypadControllerReverseHidesDigitsAndTheCodeAfterAClearFinishesTheLevel()
    {
        Pad<KeypadControllerReverse>(" 1 3 5 9", p => p.ToFront, p => p.AddTextSteamPunk, " {0}", 4, p => p.SteamPunkClear);
        Clicks("1", "3", "Clear", "1", "3", "5");
        // After Clear and three presses, the display shows the first digit as "?" and the later
        // ones as typed.
        Assert.Equal(" ? 3 5", field.text);
        Click("9");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeypadControllerReverseClearedByTheHintDuringAWrongCodesWaitTakesTheCode()
    {
        // No clear method is passed, so this pad has no Clear key; HintDelete on a separate
        // touchable clears it.
        KeypadControllerReverse pad = Pad<KeypadControllerReverse>(" 1 3 5 9", p => p.ToFront, p => p.AddTextSteamPunk, " {0}", 4);
        Build(() => OnClick(Touchable("HintClear", Root.transform, new Vector3(2.5f, -2.5f, 8f)), pad.HintDelete));
        // The fourth press "8" makes the code wrong, and HintClear is clicked while that wrong
        // code is still being handled.
        Clicks("1", "3", "5", "8", "HintClear");
        Wait(2f);
        Clicks("1", "3", "5", "9");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeypadMorePassTakesAnyOfItsCodes()
    {
        Pad<KeypadMorePass>("1111,4682", p => p.ToFront, p => p.addTxt, "{0}", 0);
        Clicks("4", "6", "8", "2");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeyControlCodeFinishesTheLevel()
    {
        Pad<KeyControl>("907", p => p.ToFront, p => p.addTxt, "{0}", 0);
        Clicks("9", "0", "7");
        AssertLevelFinishes();
    }

    [Fact]
    public void KeyPadActiveShowsTheNumbers()
    {
        GameObject[] numbers = { Make("N1"), Make("N2") };
        Build(() => Touchable("Cover", Root.transform, new Vector3(1.5f, 2f, 8f)).gameObject.AddComponent<KeyPadActive>().keypadNumbers = numbers);
        // The numbers start inactive, so only the click on Cover can make the assertion pass.
        foreach (GameObject n in numbers) n.SetActive(false);
        Click("Cover");
        Assert.All(numbers, n => Assert.True(n.activeSelf));
        NoExceptions();
    }

    [Fact]
    public void AWrongCodePlaysTheWrongSoundAndClearsTheInput()
    {
        Pad<KeypadController>("2580", p => p.ToFront, p => p.addTxt, "{0}", 0);
        Clicks("2", "5", "8", "1");
        // Three seconds let the wrong code's handling run; afterwards the sound still plays and
        // the display is empty.
        Wait(3f);
        Assert.False(LevelFinished);
        Assert.True(Sound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_WRONG_CODE).isPlaying);
        Assert.Equal("", field.text);
        Clicks("2", "5", "8", "0");
        AssertLevelFinishes();
    }

    // The padlock: four pins, each a trigger with a kinematic body, bouncing between its pair of
    // points across the strip; the lock is clicked to stop the pin in the strip.
    Katanac Padlock()
    {
        Katanac k = null;
        Build(() =>
        {
            Transform lockT = Make("Lock", Clickable("Padlock", new Vector3(0f, 0f, 8.6f), Root.transform).transform).transform;
            // The strip is a thin band at height 0.5 that every pin crosses between its stops.
            Solid("Strip", lockT, new Vector3(0f, 0.5f, 8f), new Vector2(3f, 0.3f));
            k = Touchable("Katanac", lockT, new Vector3(0f, 2.5f, 7.5f)).gameObject.AddComponent<Katanac>();
            OnClick(k.GetComponent<ObjectClickEvents>(), k.Click);
            UnityEditor.Events.UnityEventTools.AddPersistentListener(k.onFinish, Level.instance.FinishLevel);
            // speed and defaultSpeed start equal.
            k.speed = k.defaultSpeed = 2f;
            k.anim = k.gameObject.AddComponent<Animator>();
            k.bc = Background;
            k.kutija = Make("Box", Root.transform);
            // The box starts hidden; the finish test expects it shown once all four pins are
            // stopped.
            k.kutija.SetActive(false);
            k.pins = new GameObject[4];
            k.positions = new Transform[8];
            for (int i = 0; i < 8; i++)
            {
                // Pin i / 2 sits at x = -0.9 + 0.6 * (i / 2), so the four pins stand at -0.9,
                // -0.3, 0.3 and 0.9.
                float x = -0.9f + 0.6f * (i / 2);
                // Only even i create a pin, each starting at height -2.36. OnTriggerEnterEvent
                // watches for the object named "Strip", and ClickInStrip reads its otherObj.
                if (i % 2 == 0) (k.pins[i / 2] = Solid("Pin" + i / 2, lockT, new Vector3(x, -2.36f, 8f), Vector2.one * 0.2f, true)).AddComponent<OnTriggerEnterEvent>().otherName = "Strip";
                (k.positions[i] = Make("Stop" + i, lockT).transform).position = new Vector3(x, i % 2 == 0 ? 1f : -2.36f, 8f);
            }
        });
        return k;
    }

    // Waits, as the player does, until the current pin is in the strip, and clicks the lock.
    static void ClickInStrip(Katanac k)
    {
        // Capped at 500 frames so a pin that never reaches the strip cannot hang the test; the
        // click then happens anyway.
        for (int i = 0; i < 500 && k.pins[k.currentPin].GetComponent<OnTriggerEnterEvent>().otherObj == null; i++) Frames(1);
        Click("Katanac");
    }

    [Fact]
    public void KatanacPinsStoppedInTheStripOpenTheBoxAndFinishTheLevel()
    {
        Katanac k = Padlock();
        for (int i = 0; i < 4; i++) ClickInStrip(k);
        AssertLevelFinishes();
        Assert.True(k.kutija.activeSelf);
        Assert.Null(GameObject.Find("Padlock"));
    }

    [Fact]
    public void KatanacAClickOutsideTheStripPutsThePinsBack()
    {
        Katanac k = Padlock();
        ClickInStrip(k);
        // Five frames are expected to carry the next pin out of the strip. The asserts then check
        // that counting restarts at pin 0 and that pin 0 is back at its start height of -2.36.
        Frames(5);
        Click("Katanac");
        Assert.Equal(0, k.currentPin);
        Assert.Equal(-2.36f, k.pins[0].transform.localPosition.y, 3);
        Wait(1f);
        Assert.False(k.kutija.activeSelf);
        NoExceptions();
    }
}
