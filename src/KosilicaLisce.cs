using UnityEngine;

public class KosilicaLisce : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // The object removes itself once its particle system has stopped playing.
        if(!GetComponent<ParticleSystem>().isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
