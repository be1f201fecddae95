using UnityEngine;

/// <summary>
/// Every frame forces alpha and the active state onto objectForFade, so values set elsewhere are
/// overwritten.
/// </summary>
public class ZoomAnimation : MonoBehaviour
{
    public float alpha;
    public GameObject objectForFade;
    SpriteRenderer[] sprites;
    Renderer[] materials;

    public bool isActive;

    // Start is called before the first frame update
    void Start()
    {
        this.sprites = this.objectForFade.transform.GetComponentsInChildren<SpriteRenderer>();
        // SpriteRenderer is also a Renderer, so sprites receive the alpha through both color and
        // material.
        this.materials = this.objectForFade.transform.GetComponentsInChildren<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        //set alpha for all Sprites from child
        foreach (var item in this.sprites)
        {
            Color color = item.color;
            color.a = alpha;
            item.color = color;
        }
        
        //set alpha for all Objects from child
        foreach (var item in this.materials)
        {
            Color color = item.material.color;
            color.a = alpha;
            item.material.color = color;
            
        }
        //set active and dective this child
        objectForFade.SetActive(isActive);
    }

    //get new references to child sprites for alpha action
    public void GetNewSpritesForFadeOut()
    {
        // Both sprites and materials are refreshed.
        this.sprites = this.objectForFade.transform.GetComponentsInChildren<SpriteRenderer>();
        this.materials = this.objectForFade.transform.GetComponentsInChildren<Renderer>();
    }
}
