/*
 * Exposes the most recently awakened instance through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenHelper : MonoBehaviour {
	public static LoadingScreenHelper instance;
	void Awake()
	{
		instance = this;
	}
}
