/*
 * Counts down a timer that replays a bubble particle effect at random intervals. Every frame it
 * pins the object to a fixed local height and clamps its local x into a range. It also offers two
 * sound triggers: one plays at most once per instance, and the other does not restart a sound that
 * is already playing.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Aparat : MonoBehaviour
{
	public ParticleSystem bubble;
	bool once;
	public float timeBubbles = 5f;
	// Start is called before the first frame update
	void Start()
	{
		once = false;
	}

	// Update is called once per frame
	void Update()
	{
		// After each burst the next one waits 10 to 15 seconds.
		timeBubbles -= Time.deltaTime;
		if(timeBubbles <= 0)
        {
			bubble.Play();
			timeBubbles = Random.Range(10f, 15f);
        }

		if (transform.localPosition.y != -0.74f)
        {
			Vector3 v = transform.localPosition;
			v.y = -0.74f;
			transform.localPosition = v;
        }
		
		// The local x is clamped into [0, 1.11], so 1.4 becomes 1.11 and -0.2 becomes 0.
		if(transform.localPosition.x > 1.11f)
        {
			Vector3 s = transform.localPosition;
			s.x = 1.11f;
			transform.localPosition = s;
		}
		if(transform.localPosition.x < 0)
        {
			Vector3 s = transform.localPosition;
			s.x = 0f;
			transform.localPosition = s;
		}

	}

	public void PlayOnce()
    {
		if (!once)
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.RAT_SQUEAK);
			once = true;
		}
	}

	public void Press()
    {
		// The sound is not restarted while it is already playing.
		if (!SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.MOVING_WATERCOOLER].Clip.isPlaying)
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MOVING_WATERCOOLER);
	}


}
