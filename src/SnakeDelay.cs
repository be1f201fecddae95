/*
 * On start, turns off sound, camera and both colliders, plays the snake's front animation and
 * registers it as opened. After one second it closes the snake and re-enables its collider; after
 * another second it restores its own collider, camera and sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnakeDelay : MonoBehaviour
{
    public GameObject Snake, SnakeAnim, SnakeCam, sound;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Delay());
    }
    System.Collections.IEnumerator Delay() {
        sound.SetActive(false);
        SnakeCam.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;
        Snake.GetComponent<BoxCollider>().enabled = false;
        SnakeAnim.GetComponent<Animator>().SetBool("Front", true);
        GetComponent<BackgroundController>().opened = Snake;
        yield return new WaitForSeconds(1f);
        GetComponent<BackgroundController>().CloseOpenedObject();
        Snake.GetComponent<BoxCollider>().enabled = true;
        yield return new WaitForSeconds(1f);
        GetComponent<BoxCollider>().enabled = true;
        SnakeCam.SetActive(true);
        sound.SetActive(true);
    }
}
