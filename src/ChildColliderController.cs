/*
 * Turns on or off every BoxCollider found under the first child of this object; when the object
 * has no children, nothing happens.
 */
using UnityEngine;

public class ChildColliderController : MonoBehaviour {

    public void DisableChilds()
    {
        if(transform.childCount>0)
        {
            Transform child = transform.GetChild(0);
            // GetComponentsInChildren includes the child itself but skips inactive GameObjects, so
            // colliders under inactive objects keep their state.
            BoxCollider[] childs = child.transform.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider b in childs)
            {
                b.enabled = false;
            }
        }
    }
    public void EnableChilds()
    {
        if (transform.childCount > 0)
        {
            Transform child = transform.GetChild(0);
            BoxCollider[] childs = child.transform.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider b in childs)
            {
                b.enabled = true;
            }
        }
    }
}
