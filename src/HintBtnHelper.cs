/*
 * Keeps a UI element over a world object and plays a shrink animation. Each frame it maps the
 * target's world position onto the canvas. After PointTo resets the scale to startScale, x and y
 * shrink by speed each frame until they reach minValue.
 */
using UnityEngine;

public class HintBtnHelper : MonoBehaviour
{
    public float speed;

    public GameObject target;
    public Canvas canvas;

    public Vector3 startScale;
    public float minValue;
    private bool scaleDown;

    void Start()
    {
        PointTo();
    }

    void Update()
    {
        transform.position = worldToUISpace(canvas, target.transform.position);
        ScaleDown();
    }

    public Vector3 worldToUISpace(Canvas parentCanvas, Vector3 worldPos)
    {

        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 movePos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, screenPos, parentCanvas.worldCamera, out movePos);
        // Converts the canvas-local point back to world space so it can be assigned to
        // transform.position.
        return parentCanvas.transform.TransformPoint(movePos);
    }

    public void PointTo()
    {
        Debug.Log("Scaling UP");
        transform.localScale = startScale;
        scaleDown = true;
    }

    private void ScaleDown()
    {
        if (scaleDown)
        {
            Debug.Log("Scaling Down");
            Vector3 vec = transform.localScale;
            vec.x -= speed;
            vec.y -= speed;
            transform.localScale = vec;
            // Checked after subtracting, so the last step overshoots and is clamped. For example,
            // startScale 1, speed 0.3 and minValue 0.2 give 0.7, 0.4 and 0.1, then the scale snaps
            // to 0.2 with z set to 0.
            if (transform.localScale.x <= minValue)
            {
                scaleDown = false;
                transform.localScale = new Vector3(minValue, minValue, 0);
            }
        }
    }

}
