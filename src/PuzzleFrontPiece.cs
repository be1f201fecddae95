/*
 * Keeps one object raised in front. When another object is chosen, the previous one is lowered and
 * the new one raised: by 1 in sortingOrder and by 0.1 in the z size of each non-trigger
 * BoxCollider on it. Choosing the same object again does nothing, so the raise never stacks.
 */
using UnityEngine;

public class PuzzleFrontPiece : MonoBehaviour
{
    GameObject selected;

    public void PieceToFront(GameObject obj)
    {
        if (obj != selected)
        {
            ToBack(selected);
            ToFront(obj);
            selected = obj;
        }
    }
    /// <summary>
    /// Exact reverse of ToFront. A null obj, as on the first call, is ignored; otherwise obj needs
    /// a SpriteRenderer.
    /// </summary>
    void ToBack(GameObject obj)
    {
        if (obj != null)
        {
            BoxCollider[] colliders = obj.GetComponents<BoxCollider>();
            foreach (BoxCollider col in colliders)
            {
                if (!col.isTrigger)
                {
                    col.size = col.size - new Vector3(0, 0, 0.1f);
                }
            }
            SpriteRenderer sp = obj.GetComponent<SpriteRenderer>();
            sp.sortingOrder = sp.sortingOrder - 1;
        }
    }

    void ToFront(GameObject obj)
    {
        if (obj != null)
        {
            BoxCollider[] colliders = obj.GetComponents<BoxCollider>();
            foreach (BoxCollider col in colliders)
            {
                if(!col.isTrigger)
                {
                    col.size = col.size + new Vector3(0, 0, 0.1f);
                }
            }
            SpriteRenderer sp = obj.GetComponent<SpriteRenderer>();
            sp.sortingOrder = sp.sortingOrder + 1;
        }
    }
}
