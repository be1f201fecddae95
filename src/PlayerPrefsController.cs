/*
 * Keeps the player's saved progress, points, coins, hints and skips in PlayerPrefs and
 * PlayerPrefsX, and copies them into UI text fields. Start grants a starting bundle on first run.
 * StartScreenLoad schedules StartScreenLoadDelay, which reads progress, picks the level to show,
 * seeds the points array if it is empty and refreshes the point and coin labels.
 * UpdatePointsAndProgress runs after a level ends: it stores the rounded score, adds coins,
 * advances progress and publishes the total. Purchases deduct coins, grant hints or skips through
 * hs, open a shop when coins run short, and feed a spend counter that logs each milestone at most
 * once.
 */
using GoogleMobileAds.Api;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class PlayerPrefsController : MonoBehaviour
{
    public Text spinTxt;
    public Text stopTxt;
    public Text spinAgainTxt;
    public Text numOfPointsField;
    public Text currentLevel;
    public Transform playButtonMainText;
    public Text coins;

    public static string txt;
    /// <summary>
    /// Set in Awake, so the most recently awakened component is the one other scripts reach.
    /// </summary>
    public static PlayerPrefsController instance;
    public GameObject AdMob;
    public SpinTheWheel stw;
    /// <summary>
    /// Saved score per level position; StartScreenLoadDelay fills it with -1 on first run, and
    /// SumOfPoints skips values that are not positive.
    /// </summary>
    public int[] pointsArray;
    /// <summary>
    /// Saved "progress" value; UpdatePointsAndProgress raises it to one past the completed position
    /// and stops changing it once it reaches 99.
    /// </summary>
    public int levelDone;
    public int lastPlayed;
    int wantsToWatchAds;
    /// <summary>
    /// Per-instance flag, so the first StartScreenLoadDelay call picks lastPlayed differently from
    /// later calls.
    /// </summary>
    bool notFirstLoad;
    public HelpScreen hs;
    public GameObject helpScreen;
    public GameObject getSkipScreen;
    public GameObject getHintScreen;
    public GameObject shopScreen;
    public GameObject regularShop;
    public Text coins2;
    public int FirstStart;
    public GameObject PointerSpin;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 when the key is missing, which marks a first run.
        FirstStart = PlayerPrefs.GetInt("start");
        if (FirstStart == 0)
        {
            Debug.Log("UCITAO IZ FIREBASE-a");
            // CoinsPlus also writes the coins label and calls AutoSave, so coins and
            // GPlaySkripta.gPlaySkripta must be set before Start runs.
            CoinsPlus(500);
            AddHints(1);
            AddSkips(1);
            FirstStart = 1;
            PlayerPrefs.SetInt("start", FirstStart);
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep; // setti da se ocuvava screen
        CommunicationController.communicationController.SetPricesAgain();
    }

    public void CheckIfFirstTimeSpinner()
    {
        // A stored 0 (or a missing key) shows the pointer once and stores 1, so it stays hidden
        // afterwards. Any value other than 0 or 1 leaves the pointer as it is.
        int spinValue = PlayerPrefs.GetInt("spin");
        if (spinValue == 1)
        {
            PointerSpin.SetActive(false);
        }
        else if (spinValue == 0)
        {
            PointerSpin.SetActive(true);
            PlayerPrefs.SetInt("spin", 1);
        }
    }


    /// <summary>
    /// Read-add-write on the stored count; a negative i lowers it.
    /// </summary>
    public void AddHints(int i)
    {
        int hintsLeft = PlayerPrefs.GetInt("hintsLeft");

        PlayerPrefs.SetInt("hintsLeft", hintsLeft + i);
    }

    public void AddSkips(int i)
    {
        int skipsLeft = PlayerPrefs.GetInt("skipsLeft");

        PlayerPrefs.SetInt("skipsLeft", skipsLeft + i);
    }

    private void OnApplicationFocus(bool focus)
    {

    }

    public void StartScreenLoadDelay()
    {
        SetCameraFieldOfView();

        // Example: progress 12 gives lastPlayed 12 on first load and the label "txt 13".
        levelDone = PlayerPrefs.GetInt("progress");
        Debug.Log("StartScreenLoadDelay progress=" + levelDone);

        if (!notFirstLoad)
        {
            // Below 99 the first load opens the next unfinished position; from 99 on it reopens
            // the stored "lastPlayed". This method never writes "lastPlayed".
            lastPlayed = levelDone >= 99 ? PlayerPrefs.GetInt("lastPlayed") : levelDone;
            notFirstLoad = true;
        }
        else
        {
            lastPlayed = PlayerPrefs.GetInt("lastPlayed");
        }

       
        // The value returned is stored in LevelController.currentLevelID further down, after
        // ToLevel has run with the position itself.
        int levelID = RasporedNivoa.instance.UzmiIDPoIndexu(lastPlayed);

        GetComponent<LevelController>().ToLevel(lastPlayed);
        // With no progress the level label is emptied and the play text is placed and scaled for
        // that layout.
        if (levelDone == 0)
        {
            currentLevel.text = string.Empty;
            playButtonMainText.localPosition = new Vector3(-33f, -115f, 0f);
            playButtonMainText.localScale = new Vector3(.8f, .8f, 1f);
        }
        else
        {
            currentLevel.text = txt + " " + (lastPlayed + 1);
            playButtonMainText.localPosition = new Vector3(-32f, -93f, 0f);
            playButtonMainText.localScale = new Vector3(.74f, .74f, 1f);
            currentLevel.gameObject.transform.localPosition = new Vector3(-34.3802f, -221f, 0f);
            currentLevel.gameObject.transform.localScale = new Vector3(0.82f, .82f, 1f);
        }

        LevelController.currentLevelID = levelID;      
        // poziva se samo prvi put kad se ucita aplikcija
        if (PlayerPrefsX.GetIntArray("points").Length == 0)
        {
            PlayerPrefsX.SetBool("music", true);
            int[] tempArr = new int[110];
            for (int i = 0; i < tempArr.Length; i++)
            {
                tempArr[i] = -1;
            }
            PlayerPrefsX.SetIntArray("points", tempArr);
        }


        pointsArray = PlayerPrefsX.GetIntArray("points");
        numOfPointsField.text = SumOfPoints().ToString();


        LoadCoins(coins);
    }

    public void StartScreenLoad()
    {
        // Invoke finds the method by its name string, so renaming StartScreenLoadDelay stops this
        // call from working.
        Invoke("StartScreenLoadDelay", 0.02f);
    }

    public void ResetScore()
    {
        // Writes 110 zeros, a non-empty array, so the first-run branch in StartScreenLoadDelay
        // does not refill it. Zeros add nothing to SumOfPoints.
        PlayerPrefsX.SetIntArray("points", new int[110]);
    }

    public void ResetProgress()
    {
        // Only "progress" is reset; "lastPlayed" and points stay as they are.
        PlayerPrefs.SetInt("progress", 0);
    }

    public void UpdatePointsAndProgress(int index, float value, int coinsWon)
    {
        // Mathf.Round sends halves to the even integer, so 2.5 becomes 2 and 3.5 becomes 4.
        int valueInt = (int)Mathf.Round(value);

        CoinsPlus(coinsWon);
        Debug.Log("RASPORED NIVOA UpdatePointsAndProgress currentLevelID=" + index);

        // The result is used as the position in pointsArray and compared with levelDone below.
        var currentProgressID = RasporedNivoa.instance.UzmiIndexPoID(index);

        // The new score replaces the old one even when it is lower.
        pointsArray[currentProgressID] = valueInt;
        PlayerPrefsX.SetIntArray("points", pointsArray);
        numOfPointsField.text = SumOfPoints().ToString();

        if (currentProgressID >= levelDone)
        {
            // Example: levelDone 5 and position 5 completed gives 6. Replaying position 3 does not
            // enter this block. Once levelDone is 99 it stays 99.
            levelDone = levelDone < 99 ? currentProgressID + 1 : levelDone;

            Debug.Log("RASPORED NIVOA UpdatePointsAndProgress usnimava se progress - levelDone=" + levelDone);

            PlayerPrefs.SetInt("progress", levelDone);
            currentLevel.text = "Level " + (levelDone + 1);
        }

        if (GPlaySkripta.gPlaySkripta != null)
        {
            GPlaySkripta.gPlaySkripta.PublishScore(0, SumOfPoints());
        }
    }

    public void LoadCoins(Text field)
    {
        // Shows the stored long coin count in whichever label is passed, so both coins and coins2
        // can be refreshed.
        field.text = PlayerPrefsX.GetLong("coins").ToString();
    }

    public void CoinsPlus(int numOfCoins)
    {
        long tempCoins = PlayerPrefsX.GetLong("coins");
        tempCoins += numOfCoins;

        // Updates only the main coins label; coins2 is not refreshed here.
        coins.text = tempCoins.ToString();
        PlayerPrefsX.SetLong("coins", tempCoins);
        GPlaySkripta.gPlaySkripta.AutoSave();
    }

    /// <summary>
    /// Adds only positive entries, so -1 and 0 both count as nothing. The int total can overflow if
    /// the scores are large enough.
    /// </summary>
    public int SumOfPoints()
    {
        int sumPoints = 0;
        foreach (var item in pointsArray)
        {
            if (item > 0)
            {
                sumPoints += item;
            }
        }
        return sumPoints;
    }

    void SetCameraFieldOfView()
    {
        float height = (float)Screen.height;
        float width = (float)Screen.width;
        // Example: 1920 by 1080 gives a ratio of about 1.778 and a field of view of about 142.06.
        // Taller screens get a larger value.
        float ratio = height / width;
        float fieldValue = 75.960175f * ratio + 7.0198717f;
        gameObject.GetComponent<Camera>().fieldOfView = fieldValue;
    }

    public void GoToUrl(string s)
    {
        Application.OpenURL(s);
    }

    public void SetLevel()
    {
        // Uses the same "txt N" label as StartScreenLoadDelay, for example after txt has changed.
        // It stays empty while there is no progress.
        if (levelDone != 0)
        {
            currentLevel.text = txt + " " + (lastPlayed + 1);
            Debug.Log("TEST TEXT LEVEL " + currentLevel.text);
        }
    }

    public void BuySingleHint()
    {
        // Costs 200 coins for one hint. The spend here is not added to CalculateSpendCoin's total,
        // and the main coins label is not refreshed.
        if (PlayerPrefsX.GetLong("coins") >= 200)
        {
            long tempCoins = PlayerPrefsX.GetLong("coins");
            PlayerPrefsX.SetLong("coins", tempCoins - 200);
            hs.AddHints(1);
            LoadCoins(coins2);
            helpScreen.SetActive(true);
            getHintScreen.SetActive(false);
        }
        else
        {
            Debug.LogWarning("Not enough coins");
            getHintScreen.SetActive(false);
            shopScreen.SetActive(true);
        }
    }

    public void BuySingleSkip()
    {
        // Same flow as BuySingleHint, at 500 coins for one skip.
        if (PlayerPrefsX.GetLong("coins") >= 500)
        {
            long tempCoins = PlayerPrefsX.GetLong("coins");
            PlayerPrefsX.SetLong("coins", tempCoins - 500);
            hs.AddSkips(1);
            LoadCoins(coins2);
            helpScreen.SetActive(true);
            getSkipScreen.SetActive(false);
        }
        else
        {
            Debug.LogWarning("Not enough coins");
            getSkipScreen.SetActive(false);
            shopScreen.SetActive(true);
        }
    }

    void NotEnoughCoins()
    {
        //if we are on level we get NotEnoughCoins from level screen
        SpecialOfferTimer.instance.StartCounting();
        // When the level UI is showing, the in-level shopScreen is used, otherwise regularShop.
        // Both get the same child pattern by sibling index, so reordering those children changes
        // what appears. Children 3 to 8 are left unchanged.
        if (LevelController.instance.LevelUI.activeSelf)
        {
            shopScreen.transform.GetChild(0).gameObject.SetActive(false);
            shopScreen.transform.GetChild(1).gameObject.SetActive(true);
            shopScreen.transform.GetChild(2).gameObject.SetActive(true);
            shopScreen.transform.GetChild(9).gameObject.SetActive(true);
            shopScreen.transform.GetChild(10).gameObject.SetActive(false);
            shopScreen.transform.GetChild(11).gameObject.SetActive(false);

            shopScreen.transform.GetChild(12).gameObject.SetActive(true);
            shopScreen.transform.GetChild(13).gameObject.SetActive(false);
            shopScreen.transform.GetChild(14).gameObject.SetActive(false);
            shopScreen.transform.GetChild(15).gameObject.SetActive(true);
        }
        else
        {
            regularShop.transform.GetChild(0).gameObject.SetActive(false);
            regularShop.transform.GetChild(1).gameObject.SetActive(true);
            regularShop.transform.GetChild(2).gameObject.SetActive(true);
            regularShop.transform.GetChild(9).gameObject.SetActive(true);
            regularShop.transform.GetChild(10).gameObject.SetActive(false);
            regularShop.transform.GetChild(11).gameObject.SetActive(false);

            regularShop.transform.GetChild(12).gameObject.SetActive(true);
            regularShop.transform.GetChild(13).gameObject.SetActive(false);
            regularShop.transform.GetChild(14).gameObject.SetActive(false);
            regularShop.transform.GetChild(15).gameObject.SetActive(true);
        }

    }

    public void BuyFromShop(int ID)
    {
        // Price and reward per ID: 0 costs 500 for 1 skip, 1 costs 1350 for 3, 2 costs 2000 for 5,
        // 3 costs 3500 for 10, 4 costs 7500 for 25 skips; 5 costs 200 for 1 hint, 6 costs 750 for
        // 5, 7 costs 2500 for 25 hints. Any other ID does nothing.
        switch (ID)
        {
            case 0:
                if (PlayerPrefsX.GetLong("coins") >= 500)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 500);
                    // Counts the spend toward the milestones before the reward is given and both
                    // coin labels are refreshed.
                    CalculateSpendCoin(500);
                    Debug.Log(hs);
                    hs.AddSkips(1);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 1:
                if (PlayerPrefsX.GetLong("coins") >= 1350)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 1350);
                    CalculateSpendCoin(1350);
                    hs.AddSkips(3);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 2:
                if (PlayerPrefsX.GetLong("coins") >= 2000)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 2000);
                    CalculateSpendCoin(2000);
                    hs.AddSkips(5);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 3:
                if (PlayerPrefsX.GetLong("coins") >= 3500)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 3500);
                    CalculateSpendCoin(3500);
                    hs.AddSkips(10);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 4:
                if (PlayerPrefsX.GetLong("coins") >= 7500)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 7500);
                    CalculateSpendCoin(7500);
                    hs.AddSkips(25);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 5:
                if (PlayerPrefsX.GetLong("coins") >= 200)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 200);
                    CalculateSpendCoin(200);
                    hs.AddHints(1);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 6:
                if (PlayerPrefsX.GetLong("coins") >= 750)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 750);
                    CalculateSpendCoin(750);
                    hs.AddHints(5);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
            case 7:
                if (PlayerPrefsX.GetLong("coins") >= 2500)
                {
                    long tempCoins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", tempCoins - 2500);
                    CalculateSpendCoin(2500);
                    hs.AddHints(25);
                    LoadCoins(coins2);
                    LoadCoins(coins);
                }
                else
                {
                    Debug.LogWarning("Not enough coins");
                    NotEnoughCoins();
                }
                break;
        }
    }

    void CalculateSpendCoin(int coinsSpended)
    {

        // "coin_spend" is the running total and "coin_spend_log" is the highest milestone already
        // logged.
        int tempRecord = PlayerPrefs.GetInt("coin_spend");
        int coin_spend_log = PlayerPrefs.GetInt("coin_spend_log");
        // After 3000 has been logged, the total stops growing and nothing more is logged.
        if (coin_spend_log == 3000)
        {
            return;
        }
        tempRecord += coinsSpended;
        PlayerPrefs.SetInt("coin_spend", tempRecord);
        string balanceType = "B";
        // Only the highest milestone reached is logged on each call. Example: from 0, spending
        // 2500 logs 2000 only, so 750 and 200 are never logged; a later 500 reaches 3000 and logs
        // it.
        if (tempRecord >= 3000)
        {

            PlayerPrefs.SetInt("coin_spend_log", 3000);
            Debug.Log("coins_spent_balance_" + balanceType + " 3000");
            string logEvent = "coins_spent_balance_" + balanceType;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(logEvent, "3000");
        }
        else if (tempRecord >= 2000 && coin_spend_log < 2000)
        {


            PlayerPrefs.SetInt("coin_spend_log", 2000);
            Debug.Log("coins_spent_balance_" + balanceType + " 2000");
            string logEvent = "coins_spent_balance_" + balanceType;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(logEvent, "2000");

        }
        else if (tempRecord >= 750 && coin_spend_log < 750)
        {
            PlayerPrefs.SetInt("coin_spend_log", 750);
            Debug.Log("coins_spent_balance_" + balanceType + " 750");
            string logEvent = "coins_spent_balance_" + balanceType;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(logEvent, "750");


        }
        else if (tempRecord >= 200 && coin_spend_log < 200)
        {
            PlayerPrefs.SetInt("coin_spend_log", 200);
            Debug.Log("coins_spent_balance_" + balanceType + " 200");
            string logEvent = "coins_spent_balance_" + balanceType;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(logEvent, "200");

        }
    }


}
