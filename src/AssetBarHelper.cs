/*
 * Every frame, sets the first child of LevelCanvas.instance to scale x, unless the canvas name
 * contains "TutorialUI".
 */
using System;
using System.Linq;
using UnityEngine;

public class AssetBarHelper : MonoBehaviour
{
	public Vector3 x;

	void Update()
	{
		if (LevelCanvas.instance != null && !LevelCanvas.instance.gameObject.name.Contains("TutorialUI"))
			LevelCanvas.instance.transform.GetChild (0).transform.localScale = x;
	}
}
