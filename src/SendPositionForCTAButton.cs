/*
 * On each enable, waits 0.05 s, then projects two marker transforms through hudKamera. It logs the
 * screen size and the resulting rectangle's corner, width and height; nothing else is done with
 * the values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SendPositionForCTAButton : MonoBehaviour
{
    public Transform pointLeftBottom;
    public Transform pointUpRight;
    public Camera hudKamera;

    private void OnEnable()
    {
        StopCoroutine("SetPositionForCTA");
        StartCoroutine("SetPositionForCTA");
    }

    private void OnDisable()
    {
        
    }

    IEnumerator SetPositionForCTA()
    {
        yield return new WaitForSeconds(0.05f);

        Debug.Log("Screen width: " + Screen.width);
        Debug.Log("Screen height: " + Screen.height);

         float pomX = hudKamera.WorldToScreenPoint(pointLeftBottom.position).x;

        float pomY = hudKamera.WorldToScreenPoint(pointLeftBottom.position).y;

        Debug.Log("Poz X: " + pomX);
        Debug.Log("Poz Y: " + pomY);

        float pomX2 = hudKamera.WorldToScreenPoint(pointUpRight.position).x;
        float pomY2 = hudKamera.WorldToScreenPoint(pointUpRight.position).y;

        // Each coordinate is truncated before subtracting. For example, x from 100.7 to 250.2
        // gives 250 - 100 = 150.
        int width = (int)pomX2 - (int)pomX;
        int height = (int) pomY2 -(int)pomY ;

        Debug.Log("sirina: " + width);
        Debug.Log("visina: " + height);
    }

}
