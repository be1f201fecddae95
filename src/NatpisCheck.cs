/*
 * Checks the SpriteRenderer alpha each frame; at 0.6 or more it invokes OnHalfColor and disables
 * itself, firing once.
 */
using UnityEngine;
using UnityEngine.Events;

public class NatpisCheck : MonoBehaviour
{

    public UnityEvent OnHalfColor;

    void Update()
    {
        if (GetComponent<SpriteRenderer>().color.a >= 0.6f)
        {
            Debug.Log("HintDone");
            // Сюда вызов кнопок, отлов результата
            OnHalfColor.Invoke();
            this.enabled = false;
        }
    }
}
