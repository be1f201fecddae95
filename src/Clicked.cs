using UnityEngine;

/// <summary>
/// Button-order puzzle. The required sequence is Left, Right×3, Left, Right, Left×2, Right, and
/// nine correct presses finish the level.
/// </summary>
public class Clicked : MonoBehaviour
{

    /// <summary>
    /// The counter is static, so it is shared by both buttons; each Start resets it. A wrong press
    /// is ignored rather than resetting it.
    /// </summary>
    private static int counter = 0;

    void Start()
    {
        counter = 0;
    }

    public void ClickGame()
    {
        if (counter == 0 && gameObject.name == "ButtonLeft")
        {
            counter++;
            Debug.Log(1);
        }

        if (counter >= 1 && counter <= 3&& gameObject.name == "ButtonRight")
        {
            counter++;
            Debug.Log(2);
        }

        if (counter == 4 && gameObject.name == "ButtonLeft")
        {
            counter++;
            Debug.Log(3);
        }

        if (counter == 5 && gameObject.name == "ButtonRight")
        {
            counter++;
            Debug.Log(4);
        }

        if (counter >= 6 && counter < 8 && gameObject.name == "ButtonLeft")
        {
            counter++;
            Debug.Log(5);
        }

        if (counter == 8 && gameObject.name == "ButtonRight")
        {
            counter++;
            Debug.Log(6);
        }

        // Reaching 9 calls FinishLevel on every later click of this level too.
        if (counter == 9)
        {
            gameObject.transform.parent.GetComponent<Level>().FinishLevel();
        }

    }
}
