/*
 * Moves the selected ball by hover: while enable is on and a ball is selected, OnMouseOver calls
 * the linked point's Click, then turns enable off so one press gives one move.
 */
using UnityEngine;

public class BiologyLvl3Direction : MonoBehaviour {
    public BiologyLvl3_Point point;
    public static bool enable;
    private void OnMouseOver()
    {
        Debug.Log(gameObject.name+" mouse over enabled="+enable);
        if (enable && BilogyLvl3_ballMove1.selected != null) {
            
            Debug.Log("Test");
            point.Click();
            enable = false;
        }
    }
}
