/*
 * Escape clicks this object's Button while the static listenEscape flag, shared by all instances
 * and set by SetBackBtnInteractive, is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{

    public static bool listenEscape = true;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && listenEscape)
        {
            GetComponent<Button>().onClick.Invoke();
        }
    }

    public void SetBackBtnInteractive(bool b)
    {
        listenEscape = b;
    }
}
