/*
 * Sets a fish sprite's draw order each frame from its current sprite and whether it is held,
 * skipping the fish that is the AnimalBox selection.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

    SpriteRenderer sr;

	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();


    }
	
	// Update is called once per frame
	void Update () {
        // A selected fish is left alone, whatever its sprite.
        if ((sr.sprite.name == "ribica7" || sr.sprite.name == "ribica8" || sr.sprite.name == "ribica9" || sr.sprite.name == "ribica10" ||sr.sprite.name == "ribica11" || sr.sprite.name == "ribica12" || sr.sprite.name == "ribica13" || sr.sprite.name == "ribica14") && AnimalBox.selected != this.gameObject)
        {
            // A held fish (animatBio.hold) draws at order 18, above the rest, in both branches.
            if (GetComponent<animatBio>() && GetComponent<animatBio>().hold)
            {
                sr.sortingOrder = 18;

            }
            else
            {
                // Fish showing one of the listed sprites sit at 7, below the 9 used for all other
                // fish.
                sr.sortingOrder = 7;
            }

        } else if(AnimalBox.selected != this.gameObject)
        {
            if (GetComponent<animatBio>() && GetComponent<animatBio>().hold)
            {
                sr.sortingOrder = 18;

            }
            else
            {
                sr.sortingOrder = 9;
            }
        }


    }


}
