using UnityEngine;
using UnityEngine.Events;

public class AssetBarClickDestinationLvl1 : MonoBehaviour
{
    public GameObject[] items;
    public UnityEvent onCorrectClick;

    Vector3 boxColliderSize;

    // Use this for initialization
    void Start()
    {
        boxColliderSize = GetComponent<BoxCollider>().size;
    }

    //if any of the the items destinetion (items) ex is in collider compare with the selected item and their connected items
    public void Click()
    {
        // A selected item that matches one of this destination's items counts as a correct drop;
        // on no match the selection is dropped.
        for (int i = 0; i < items.Length; i++)
        {
            if (AssetBarMuzickoLvl1.selected != null && AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().item == items[i])
            {
                onCorrectClick.Invoke();
                items[i].GetComponent<AssetItemMouseControllerLvl1>().ClicOnDestination();
                return;
            }
        }

        if (AssetBarMuzickoLvl1.selected != null)
        {
            AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        }
    }


    //Dummy betwean destination item to handle events for certain items. E.g. KARTA just on Pressed happens. 
    public void ClickSelfTrigerEvents()
    {
        for (int i = 0; i < items.Length; i++)
        {
            Debug.Log(AssetBarMuzickoLvl1.selected);
            // Unlike Click, no match here leaves the current selection unchanged.
            if (AssetBarMuzickoLvl1.selected != null && AssetBarMuzickoLvl1.selected.GetComponent<AssetBarItemMuzickoLvl1>().item == items[i])
            {
                Debug.Log(items[i]);
                onCorrectClick.Invoke();
                GetComponent<OnTriggerEnterEvenLvl1>().onOtherEnter.Invoke();
                return;
            }
        }
    }
}
