/*
 * Animates a scene object flying into its asset bar slot. AddToAssetAnimStart fires the event,
 * disables the collider, and chooses what to animate: either itself, or another object that is
 * moved here and shown while this object's sprites are hidden. Update then runs two phases. In the
 * first, the object grows to sceneScale plus 0.5. In the second, it moves toward objInAssets and
 * shrinks; once it is within 0.3 on x, both objects are hidden and the slot's first child is
 * shown.
 */
using UnityEngine;
using UnityEngine.Events;

public class AssetToAssetBarMuzickoLvl1 : MonoBehaviour
{
    public GameObject objInAssets;
    public GameObject otherObjectOnScene;
    public Vector3 startScaleForAssetBarOut;
    public Vector3 sceneScale;

    public UnityEvent onAddingToAsset;

    bool scaleUp;

    bool addAnim;

    private float startTime;
    float speed;
    float speedUp;
    private Vector3 scaleUpSize;

    private void Start()
    {
        // E.g. a sceneScale of (1,1,1) gives a peak size of (1.5,1.5,1.5).
        scaleUpSize = sceneScale + new Vector3(0.5f, 0.5f, 0.5f);
        speedUp = 1.005f;
        speed = 0.2f;
        objInAssets.transform.GetChild(0).GetComponent<AssetBarItemMuzickoLvl1>().SetSceneAndStartScale(sceneScale, startScaleForAssetBarOut);
    }



    void Update()
    {
        if (addAnim)
        {

            // Grows with the time since the current phase began; startTime is reset between
            // phases, so the move phase starts at 0.
            float lerp = (Time.time - startTime) * speed;
            AddingToAssetsAnimation(lerp);
        }

    }

    private void AddingToAssetsAnimation(float lerp)
    {
        if (scaleUp)
        {
            // Each frame lerps from the current scale; Vector3.Lerp clamps t at 1, so the target
            // is reached once lerp * 3 hits 1.
            otherObjectOnScene.transform.localScale = Vector3.Lerp(otherObjectOnScene.transform.localScale, scaleUpSize, lerp * 3);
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
                // Only the x distance ends the flight; then this object is disabled, so Update
                // stops running.
                if (Mathf.Abs(otherObjectOnScene.transform.position.x - objInAssets.transform.position.x) < 0.3f)
                {
                    otherObjectOnScene.SetActive(false);
                    gameObject.SetActive(false);
                    objInAssets.transform.GetChild(0).gameObject.SetActive(true);
                    addAnim = false;
                    objInAssets = null;
                }
            }

        }
    }

    public void AddToAssetAnimStart()
    {
        onAddingToAsset.Invoke();
        DestroyCollider();
        if(otherObjectOnScene == null)
        {
            otherObjectOnScene = gameObject;
        }
        else
        {
            SpriteRenderer[] sprites = transform.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer item in sprites)
            {
                item.enabled = false;

            }
            otherObjectOnScene.transform.position = transform.position;
            otherObjectOnScene.SetActive(true);
        }


        scaleUp = true;
        startTime = Time.time;

        // Raises this renderer's sorting order for the animation.
        transform.GetComponent<SpriteRenderer>().sortingOrder = 5;

        addAnim = true;
    }

    private void DestroyCollider()
    {
        GetComponent<Collider>().enabled = false;
    }

}
