/*
 * Each CleanExit call, while lopatica is active, fades one sprite in and this object's own sprite
 * out by a fixed step. Once the own sprite is fully transparent, it selects and hides a bar item,
 * removes colliders and starts a per-frame fade of metla in Update. The level is then finished
 * after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Djubre : MonoBehaviour
{
	public GameObject lopaticaSaHranom;
	public GameObject lopatica;
	public GameObject lopaticaSenka;
	public GameObject metla;
	public GameObject metlaAsset;
	public float speed = 0.15f;
	public Level lvl;

	bool fade;
	bool fadeTwo;

	// Update is called once per frame
	void Update()
	{
		if (fade)
		{
			Color c = metla.GetComponent<SpriteRenderer>().color;
			c.a -= 0.02f;
			metla.GetComponent<SpriteRenderer>().color = c;

			// Alpha drops 0.02 per frame, so from 1 it takes about 50 frames before both objects
			// are destroyed.
			if (c.a <= 0)
			{
				fade = false;
				Debug.Log("Metla FadeOut");
				Destroy(metla);
				Destroy(metlaAsset);


			}
		}

	}

	public void CleanExit()
    {
		
		if (lopatica.activeSelf)
		{
			// The sound starts only when it is not already playing, so repeated calls do not
			// restart it.
			if (!SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.BROOMING].Clip.isPlaying)
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BROOMING);
			//Lopatica sa hranom
			Color l = lopaticaSaHranom.GetComponent<SpriteRenderer>().color;
			// Each call moves alpha by speed, so with 0.15 the own sprite falls from 1 to -0.05 on
			// the seventh call, which triggers the block below.
			l.a += speed;
			lopaticaSaHranom.GetComponent<SpriteRenderer>().color = l;


			//lopatica
			Color o = GetComponent<SpriteRenderer>().color;
			o.a -= speed;
			GetComponent<SpriteRenderer>().color = o;
			

			if (o.a <= 0)
			{
				metlaAsset.GetComponent<AssetBarItem>().Select();
				metlaAsset.SetActive(false);
				Destroy(metla.GetComponent<BoxCollider>());
				Destroy(metlaAsset.GetComponent<BoxCollider>());
				

				fade = true;
				metlaAsset.SetActive(false);
				metlaAsset.transform.parent.GetComponent<Image>().enabled = false;
				StartCoroutine(FinishDelay());
			}
		}

	}

	IEnumerator FinishDelay()
    {
		yield return new WaitForSeconds(0.8f);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
		lvl.FinishLevel();
	}





}
