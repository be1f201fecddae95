/*
 * Hides an object and remembers it so that OpenLastObj can show it again. OpenLastObj needs
 * SetForLater to have run first, because lastOpened is null until then.
 */
using UnityEngine;

public class LastOpenedHelper : MonoBehaviour
{
    private GameObject lastOpened;
    public void SetForLater(GameObject lastObj)
    {
        lastOpened = lastObj;
        lastObj.SetActive(false);
    }
    public void OpenLastObj()
    {
        lastOpened.SetActive(true);
    }
}
