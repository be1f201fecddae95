/*
 * Two-tap colour picker driven by counter. The first ColorFlask tap is stored and previewed by the
 * same-named vial child. A tap on a different flask hands both ids to EmptyFlask.ChangeSprite, and
 * counter then stays at 2, ignoring taps, until EmptyFlask.ResetFlask sets it to 0.
 */
using UnityEngine;

public class ColorsMixer : MonoBehaviour
{
    public static GameObject selectedColor;
    public GameObject vial;
    public int counter;

    void Start()
    {
        selectedColor = null;
    }

    public void SelectColor(GameObject obj, string colorId)
    {
        if(counter == 1 && selectedColor != obj)
        {
            Debug.Log("spaja boje");
            counter++;
            vial.GetComponent<EmptyFlask>().ChangeSprite(colorId, selectedColor.GetComponent<ColorFlask>().colorID);
            selectedColor = null;
            
            return;
        }

        if(counter == 0)
        {
            Debug.Log("selektovana jedna boja");
            counter++;
            selectedColor = obj;
            
            // The preview is skipped if any vial child is already showing.
            for(int i = 0; i < vial.transform.childCount; i++)
            {
                if(vial.transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            vial.transform.Find(obj.name).gameObject.SetActive(true);


        }

    }

}
