/*
 * On start, activates the point light's game object and deactivates the directional light's, so
 * the scene begins lit by the point light.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddShader: MonoBehaviour {
        /* 点光源对象 */
        public Light pointLight;
        /* 平行光对象 */
        public Light directLight;

        Material artRoom;

        private void Start()
        {
            pointLight.gameObject.SetActive(true);
            directLight.gameObject.SetActive(false);
        }



}
