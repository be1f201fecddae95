/*
 * Animates a scene object flying into the asset bar. AddToAssetAnimStart fires onAddToAssetbar,
 * disables the collider, picks which object to animate and starts the animation. Update then
 * drives two phases: a scale-up toward sceneScale plus 0.5, followed by a move and shrink toward
 * objInAssets. When the object comes within 0.3 on both x and y, the scene objects are turned off
 * and the first child of objInAssets is turned on. Start must run first, because it computes
 * scaleUpSize and passes the scales to that child's AssetBarItem.
 */
using UnityEngine;
using UnityEngine.Events;

public class AssetToAssetbar : MonoBehaviour
{

    public GameObject objInAssets;
    public GameObject otherObjectOnScene;
    public GameObject senka;

    public Vector3 startScaleForAssetBarOut;

    public Vector3 sceneScale;
    private Vector3 scaleUpSize;

    private bool scaleUp;
    private bool addAnim;
    private float startTime;
    private float speed;
    private float speedUp;

    public UnityEvent onAddToAssetbar;
    // Use this for initialization

    void Start()
    {
        scaleUpSize = sceneScale + new Vector3(0.5f, 0.5f, 0.5f);
        speedUp = 1.01f;
        speed = 0.2f;
        objInAssets.transform.GetChild(0).GetComponent<AssetBarItem>().SetSceneAndStartScale(sceneScale, startScaleForAssetBarOut);

    }

    // Update is called once per frame
    void Update()
    {
        if (addAnim)
        {
            // Time since the current phase began, times 0.2. For example, after 0.5 s t is 0.1, so
            // the scale phase lerps with factor 0.7. Each lerp starts from the current value,
            // which gives an easing motion.
            float t = (Time.time - startTime) * speed;
            AddingToAssetsAnimation(t);
        }
    }

    void AddingToAssetsAnimation(float lerp)
    {
        if (scaleUp)
        {
            otherObjectOnScene.transform.localScale = Vector3.Lerp(otherObjectOnScene.transform.localScale, scaleUpSize, lerp * 7);
            // The scale phase ends once x is within 0.01 of the target. startTime is reset so the
            // move phase starts again from t = 0.
            if (otherObjectOnScene.transform.localScale.x > scaleUpSize.x - 0.01f)
            {
                scaleUp = false;
                startTime = Time.time;
            }
        }
        else
        {
            if (otherObjectOnScene.transform.position != objInAssets.transform.position)
            {
                otherObjectOnScene.transform.position = Vector3.Lerp(otherObjectOnScene.transform.position, objInAssets.transform.position, lerp * speedUp);
                otherObjectOnScene.transform.localScale = Vector3.Lerp(otherObjectOnScene.transform.localScale, startScaleForAssetBarOut, lerp);
                if (Mathf.Abs(otherObjectOnScene.transform.position.x - objInAssets.transform.position.x) < 0.3f)
                {
                    if (Mathf.Abs(otherObjectOnScene.transform.position.y - objInAssets.transform.position.y) < 0.3f)
                    {
                        // After the snap, addAnim is false and objInAssets is null, so Update
                        // stops calling the animation.
                        otherObjectOnScene.SetActive(false);
                        gameObject.SetActive(false);
                        objInAssets.transform.GetChild(0).gameObject.SetActive(true);
                        addAnim = false;
                        objInAssets = null;
                    }
                }
            }
        }
    }

    public void AddToAssetAnimStart()
    {
        onAddToAssetbar.Invoke();
        DestroyCollider();
        if (senka != null)
        {
            senka.SetActive(false);
        }
        // With no separate object set, this object animates itself. Otherwise its own sprites are
        // hidden and the other object takes its place and position.
        if (otherObjectOnScene == null)
        {
            otherObjectOnScene = gameObject;
        }
        else
        {
            foreach (SpriteRenderer sprite in transform.GetComponentsInChildren<SpriteRenderer>())
                sprite.enabled = false;
            otherObjectOnScene.transform.position = transform.position;
            otherObjectOnScene.SetActive(true);
        }
        scaleUp = true;
        startTime = Time.time;
        // Raises the sorting order so the flying sprite draws above the scene.
        GetComponent<SpriteRenderer>().sortingOrder = 5;
        addAnim = true;
    }

    void DestroyCollider()
    {
        GetComponent<Collider>().enabled = false;
    }
}
