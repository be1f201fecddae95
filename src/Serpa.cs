/*
 * Opens a pot when it is clicked with the "Rukavica" asset selected. Update detects the release of
 * the left mouse button over the pot. Press then spawns steam and plays the lid sound once, and
 * Check disables the colliders and starts a per-frame alpha fade. Once the alpha falls low enough,
 * a second phase moves Kljuc toward KljucPos by speed each frame and enables its collider on
 * arrival.
 */
using UnityEngine;

public class Serpa : MonoBehaviour
{
    bool once = false;
    bool fade = false;
    bool lerp = false;

    public GameObject steamParticle;
    public float speed;
    public GameObject Kljuc;
    public BoxCollider SerpaCol;
    public Transform KljucPos;
    Vector3 startPos;
    public GameObject rukavicaUAssetBaru;
    // Start is called before the first frame update
    void Start()
    {
        startPos = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (lerp)
        {
            // The step is speed per frame, not scaled by time. The exact equality check works
            // because MoveTowards returns the target itself once the target is within one step.
            Kljuc.transform.position = Vector3.MoveTowards(Kljuc.transform.position, KljucPos.position, speed);
            if(Kljuc.transform.position == KljucPos.transform.position)
            {
                Kljuc.GetComponent<BoxCollider>().enabled = true;
                lerp = false;
            }
        }
        if(fade)
        {
            
            Color c = GetComponent<SpriteRenderer>().color;
            // From full alpha, 0.035 per frame reaches the 20/255 threshold after 27 frames and
            // zero after 29.
            c.a -= 0.035f;
            GetComponent<SpriteRenderer>().color = c;
            // The key starts moving once the lid is nearly clear (alpha 20 of 255).
            if(c.a <= 20f / 255f)
            {
                lerp = true;
            }
            if(c.a <= 0f)
            {
                // Stopping the fade does not stop the key movement, which ends on its own when the
                // key arrives.
                fade = false;
            }
        }
        // mouseIsOver comes from OnMouseOver and OnMouseExit, so the pot's collider has to be
        // enabled for this test to become true.
        if (mouseIsOver == true && AssetBar.selected != null && AssetBar.selected.name.Equals("Rukavica") && Input.GetMouseButtonUp(0))
        {
            Press();
            Check();
            // Select is called twice on the asset bar item in the same frame.
            rukavicaUAssetBaru.GetComponent<AssetBarItem>().Select();
            rukavicaUAssetBaru.GetComponent<AssetBarItem>().Select();
        }
    }
    public void Press()
    {
        Vector3 pos = SerpaCol.gameObject.transform.position;
        pos.y += 0.6f;
        // Steam spawns 0.6 units above SerpaCol and is parented under the first child of this
        // object's parent.
        Instantiate(steamParticle, pos, Quaternion.identity, this.transform.parent.transform.GetChild(0));
        if(once == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.POT_LID_OPENED);
            once = true;
        }
    }
    public void Check()
    {

        // The key's z is set to 8 before the fade starts.
        Kljuc.transform.position = new Vector3(Kljuc.transform.position.x, Kljuc.transform.position.y, 8);
        GetComponent<BoxCollider>().enabled = false; 
        SerpaCol.enabled = false;
        fade = true;
    }

    bool mouseIsOver = false;
    void OnMouseOver()
    {
        mouseIsOver = true;
    }
    void OnMouseExit()
    {
        mouseIsOver = false;
    }
}
