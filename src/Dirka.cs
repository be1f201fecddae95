/*
 * Makes the Dirka objects under one parent act as a single-choice group. Pressing one releases
 * every Dirka under the parent, stops the assigned sound and animator, and shows this object's
 * first child as its highlight. Clicking advances the CounterTrigger only when the static counter
 * value appears in this object's order list; otherwise it resets that counter.
 */
using UnityEngine;

public class Dirka : MonoBehaviour {
	public GameObject counter;
	public int[] order;
	public AudioSource playSound;
	public Animator playAnimator;
	
	GameObject child;

	void Start () {
		// Needs at least one child; it starts hidden with its renderer enabled, so activating it
		// in Pressed is enough to show it.
		child = transform.GetChild (0).gameObject;
		child.SetActive(false);
		child.GetComponent<SpriteRenderer>().enabled=true;
	}
	
	public void Pressed()
	{
		foreach (Dirka dirka in transform.parent.GetComponentsInChildren<Dirka>()) {
			dirka.Relesed();
		}
		playSound.Stop();
		playAnimator.enabled=false;
		child.SetActive(true);
	}

	public void Relesed()
	{
		child.SetActive(false);
	}

	public void Click(){

		for (int i = 0; i < order.Length; i++) {
			if (order [i] == CounterTrigger.counter) {
				counter.GetComponent<CounterTrigger> ().TriggerCounter (order[i]);
				return;
			}
		}

		counter.GetComponent<CounterTrigger> ().ResetCounter ();
	}

	public void ResetujSveDirke()
	{
		foreach (Dirka dirka1 in transform.parent.GetComponentsInChildren<Dirka>()) {
			dirka1.Relesed();
		}
	}

	public void ActivateListenerNextStep(){
		ObjectClickEvents[] objectClickEvents=transform.parent.GetComponentsInChildren<ObjectClickEvents>();
		foreach (ObjectClickEvents item in objectClickEvents) {
			if (item.onClick.GetPersistentEventCount()>1) {
				item.ActivateListenerOnClick(1);
			}
		}
	}
}
