/*
 * Each frame, writes false to the shared TouchController zoom flag when it already reads false.
 */
using UnityEngine;

public class StartScreenZoom : MonoBehaviour {

	
    void Update()
    {
        if(TouchController.zoomEnabled == false)
        {
            TouchController.zoomEnabled = false;
        }
    }
}
