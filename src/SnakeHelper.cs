/*
 * Shows and ends the snake mini game and draws the eaten-apple count on the TV with two sprite
 * digits. HideSnakeGame and EndGame both end the game through EndSnakeGame and
 * levelScript.FinishLevel. The once flag lets HideSnakeGame do this only once, and EndGame clears
 * that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnakeHelper : MonoBehaviour
{
    public GameObject snakeScreen;

    public GameObject HintObj;

    public Sprite twentyApples, tenApples;
    public Sprite[] secondNumberOfApples;

    public Sprite greenExit, greenBar, redExit, redBar;

    bool once = false;

    public GameObject firstNumber;
    public GameObject secondNumber;
    public GameObject exitHolder;

    public Level levelScript;

    public Animator anim;

    Vector3 secondNumberPosition;

    void Awake()
    {
        // Cached so the units digit can return to its two-digit place after being centered.
        secondNumberPosition = secondNumber.transform.localPosition;
    }

    public void ShowSnakeGame()
    {
        Debug.Log("<color=red>SHOW SNAKE</color>");
        snakeScreen.SetActive(true);
    }

    public void HideSnakeGame()
    {
        Debug.Log("<color=red>HIDE SNAKE</color>");
        // The collider is destroyed on every call, even after the ending has already run.
        Destroy(gameObject.GetComponent<BoxCollider>());
        if(once == false)
        {
            EndSnakeGame();
            HintWithAssets.instance.SetPlayToastMsg(false);
            levelScript.FinishLevel();
            once = true;
        }
    }
    private void EndSnakeGame()
    {
        if (HintObj.activeSelf)
        {
            Debug.Log("FADE OUT HINT BUBBLE");
            HintObj.GetComponent<OnEnableCloud>().FadeOutHintEnd();
        }
        anim.SetBool("Front", false);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }

    public void SetNumberOfApplesOnTv(int numberOfEatenApples)
    {
        // Below 10, the tens digit is hidden and the units digit moves to the center.
        firstNumber.SetActive(numberOfEatenApples > 9);
        secondNumber.transform.localPosition = numberOfEatenApples > 9 ? secondNumberPosition : Vector3.zero;
        // 23 shows twentyApples and units sprite 3; 14 shows tenApples and sprite 4; 7 shows only
        // sprite 7. secondNumberOfApples needs ten entries for 0 to 29, and higher or negative
        // counts go out of range.
        if(numberOfEatenApples > 19)
        {
            firstNumber.GetComponent<SpriteRenderer>().sprite = twentyApples;

            int n = numberOfEatenApples - 20;

            secondNumber.GetComponent<SpriteRenderer>().sprite = secondNumberOfApples[n];
        }
        else if(numberOfEatenApples > 9 && numberOfEatenApples <= 19)
        {
            firstNumber.GetComponent<SpriteRenderer>().sprite = tenApples;

            int n = numberOfEatenApples - 10;

            secondNumber.GetComponent<SpriteRenderer>().sprite = secondNumberOfApples[n];
        }
        else if (numberOfEatenApples < 10)
        {
            secondNumber.GetComponent<SpriteRenderer>().sprite = secondNumberOfApples[numberOfEatenApples];
        }
    }

    public void EndGame()
    {
        once = false;
        Debug.Log("<color=red>CALLED EndGame</color>");
        exitHolder.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sprite = greenExit;
        // The exit turns green at once, and the ending follows 1.3 s later through
        // FinishGameDelay, invoked by name.
        Invoke("FinishGameDelay", 1.3f);
    }
    void FinishGameDelay()
    {
        EndSnakeGame();
        levelScript.FinishLevel();
    }
}
