/*
 * Exposes a Text field for the inspector; its Start, OnEnable and Update bodies are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour {
	public Text numOfPoints;
	void Start () {
	}
	void OnEnable () {

	}
	void Update () {
	}
}
