/*
 * Opens the case when clicked with nothing selected in the asset bar; with an item selected, that
 * item's Select runs instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kuciste : MonoBehaviour
{
    public SetAnimationBool tablaAnim;
    public BackgroundController background;
    public Kljesta trigger;

    public BoxCollider kljesta;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Click()
    {
        if (AssetBar.selected != null)
        {
            AssetBar.selected.GetComponent<AssetBarItem>().Select();
            return;
        }
        GetComponent<BoxCollider>().enabled = false;
        tablaAnim.setBoolTrue("Front");
        background.OpenObject(gameObject);
        // Already cut wires lose their colliders.
        trigger.CheckCollider();
        if(kljesta != null)
        {
            kljesta.enabled = false;
        }
    }
}
