/*
 * Toggles an atlas. A click on this object enables the background's 2D collider, plays the atlas
 * opening animation and hides the object; Close reverses all three steps.
 */
using UnityEngine;

public class AtlasAnimationCall : MonoBehaviour
{
    public GameObject atlas;
    public GameObject background;

    public void OnMouseDown()
    {
        background.GetComponent<BoxCollider2D>().enabled = true;
        atlas.GetComponent<Animator>().Play("OpenAtlas");
        this.gameObject.SetActive(false);
    }

    public void Close()
    {
        background.GetComponent<BoxCollider2D>().enabled = false;
        atlas.GetComponent<Animator>().Play("OpenAtlasBack");
        this.gameObject.SetActive(true);
    }
}
