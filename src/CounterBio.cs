/*
 * Counts placed items. When the count reaches finishCounter, it raises onFinishCounter and sets
 * AnimalBox.disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class CounterBio : MonoBehaviour {

    public int counter;
    public int finishCounter;
    public UnityEvent onFinishCounter;
	
	// Use this for initialization
	void Start () {
        counter = 0;
	}
	
	public void IncriseCounter()
    {
        counter++;
        // Exact equality: the event fires only on the step that lands on finishCounter, not again
        // if more increments follow.
        if (finishCounter == counter)
        {
            onFinishCounter.Invoke();
            AnimalBox.disabled = true;
        }
    }

    public void DecriseCounter()
    {
        counter--;
    }

    public void ResetCounter()
    {
        // Sets counter to zero.
        counter -= counter;
    }
}
