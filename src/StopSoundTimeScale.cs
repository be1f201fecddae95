using UnityEngine;

/// <summary>
/// Pauses this AudioSource while Time.timeScale is 0 and resumes it once time runs again.
/// </summary>
public class StopSoundTimeScale : MonoBehaviour
{
    // Start is called before the first frame update
    bool paused;
    void Start()
    {
        // Starts paused.
        GetComponent<AudioSource>().Pause();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Time.timeScale == 0)
        {
            paused = true;
            GetComponent<AudioSource>().Pause();
        }
        else if(paused)
        {
            paused = false;
            GetComponent<AudioSource>().UnPause();
        }


    }
}
