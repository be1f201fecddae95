/*
 * Plays a sprite loop with Invoke: Animation shows animalSprite[Count], advances Count and
 * schedules itself after speed seconds. After the last frame, it schedules ShowFirstFrame and,
 * unless delay is 0, the next loop after speed plus a random pause between delay and delay plus 3.
 * While the object is AnimalBox.selected, Update holds frame 0 at sortingOrder 18.
 */
using UnityEngine;

public class animatBio : MonoBehaviour {
    
    public Sprite[] animalSprite;
    private bool MovementControll = true;

    public SpriteRenderer spriteRenderer;
    private float AnimatingTime;
    public int Count;
    public float delay = 1;
    public float speed = 1.0f;

    public bool hold = false;
	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Animation();
    }

    void Update()
    {
        if (AnimalBox.selected == this.gameObject)
        {            
            // With fewer than ten frames, Animation's wrap check returns this Count to 0 on its
            // next call.
            Count = 9;
            if (animalSprite.Length != 0)
            {
                spriteRenderer.sprite = animalSprite[0];
            }

            spriteRenderer.sortingOrder = 18;
        }
    }

    public void Animation()
    {
        // With three frames, Count runs 0, 1, 2. At 3 it resets to 0 and waits for the pause. With
        // no frames, the method reschedules every speed seconds without showing anything.
        if (animalSprite.Length != 0)
        {
            if (Count > animalSprite.Length - 1)
            {
                Count = 0;
            }
           
            spriteRenderer.sprite = animalSprite[Count];
        }

        Count++;
        if (Count == animalSprite.Length)
        {
            Count = 0;
            Invoke("ShowFirstFrame", speed);
            if (delay != 0)
            {
                Invoke("Animation", speed + Random.Range(delay, delay + 3));
            }               
        }
        else
        {
            Invoke("Animation",speed);
        }
        
    }

    private void ShowFirstFrame()
    {
        spriteRenderer.sprite = animalSprite[0];
    }

    public void Test()
    {
        hold = true;
        Count = 9;
        spriteRenderer.sprite = animalSprite[0];
        spriteRenderer.sortingOrder = 18;
    }
    public void Release()
    {
        hold = false;
        Count = 0;
        // CancelInvoke clears pending calls, so the restarted loop is not doubled.
        CancelInvoke();
        Animation();
    }
 }
