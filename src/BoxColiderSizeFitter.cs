/*
 * Fits a BoxCollider's width to its RectTransform's width, caching both components on enable and
 * then copying the width in a coroutine that waits until the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxColiderSizeFitter : MonoBehaviour {

    // Use this for initialization
    void OnEnable () {
        rect = gameObject.GetComponent<RectTransform>();
        boxColider = gameObject.GetComponent<BoxCollider>();
        // The string must match the coroutine's method name, FindWidth.
        StartCoroutine("FindWidth");
    }

    RectTransform rect;
    BoxCollider boxColider;

    IEnumerator FindWidth()
    {
        yield return new WaitForEndOfFrame();
        if (rect != null && boxColider != null)
        {
           // Only x changes and y keeps the current height; the Vector2 becomes a Vector3 with z
           // set to 0.
           boxColider.size = new Vector2(rect.rect.width,boxColider.size.y);
        }
    }
}
