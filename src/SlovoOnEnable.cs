/*
 * Deactivates its own object on enable whenever the linked collider is disabled.
 */
using UnityEngine;

public class SlovoOnEnable : MonoBehaviour
{
    public BoxCollider slovo;

    private void OnEnable()
    {
        if (slovo.enabled)
        {

        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
