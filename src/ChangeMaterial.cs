/*
 * Applies mat to the sprite renderer after a delay given in seconds.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour {

	public Material mat;
	public SpriteRenderer sr;

	public void Change (float delay) {
		Invoke ("ApplyMaterial", delay);
	}

	void ApplyMaterial () {
		sr.material = mat;
	}	
}
