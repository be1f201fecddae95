/*
 * Spins a wheel by rotating its transform about z each frame while spin is set. It then
 * decelerates by subtracting slowDownSpeed every frame until speed reaches zero, at which point
 * the Stoper checks the prize. The public spinning and returnStoper flags are polled by Stoper.
 * Starting re-enables the spin button's child controls and hides the back button; stopping
 * disables those controls and may start the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpinTheWheel : MonoBehaviour {

	public float delay;
	private float x;
	private float y;
	private float z = 1f;
	public float slowDownSpeed;
	public float speed;
	private float originalSpeed;
	private bool spin;
	private bool slowDown;

	public bool spinning;
	public bool returnStoper;

	public Timer timer;
	public GameObject spinButton;
	public GameObject spinAgainButton;
	public GameObject watchVideoButton;
	public GameObject backBtn;
	public Stoper stop;
	bool freeSkip;

	// Use this for initialization
	void Start () {
		originalSpeed = speed;

	}
	private void OnEnable () {

	}

	// Update is called once per frame
	void Update () {
		if (spin == true) {
			transform.Rotate (x, y, z * speed * Time.deltaTime);
		}
		if (slowDown == true) {
			// Deceleration is per frame, not per second, so stopping time depends on frame rate.
			// For example, speed 500 minus 1.5 per frame reaches zero after 334 frames.
			speed -= slowDownSpeed;
			if (speed <= 0) {
				slowDown = false;

				// slowDown is cleared first, so CheckPrize runs once per stop.
				stop.CheckPrize ();
			}

		}
		if (speed < 0) {
			speed = 0;

		}
	}

	public void StartSpinning () {

		// Starts only when the wheel is at rest or still at its original speed, so a call during
		// deceleration is ignored.
		if (speed <= 0 || speed == originalSpeed) {
			spinning = true;
			spin = true;
			speed = originalSpeed;
			spinButton.transform.GetChild (2).gameObject.transform.GetChild (0).GetComponent<Button> ().interactable = true;
			spinButton.transform.GetChild (2).GetComponent<Button> ().interactable = true;
			spinButton.transform.GetChild (2).gameObject.transform.GetChild (0).GetComponent<onPressButton> ().enabled = true;
			freeSkip = true;
			backBtn.SetActive (false);
		}
	}
	public void StartspinningDeley (float deley) {
		Invoke ("StartSpinning", deley);
	}

	public void StartSpinningWithoutResetTime () {
		// Deferred by 0.02 s. freeSkip stays false, so StopSpinning will not start the timer.
		Invoke ("StartSpinningWithoutResetTimeDeley", 0.02f);
	}

	public void StartSpinningWithoutResetTimeDeley () {

		if (speed <= 0 || speed == originalSpeed) {
			spinning = true;
			spin = true;
			speed = originalSpeed;
			spinButton.transform.GetChild (2).gameObject.transform.GetChild (0).GetComponent<Button> ().interactable = true;
			spinButton.transform.GetChild (2).GetComponent<Button> ().interactable = true;
			spinButton.transform.GetChild (2).gameObject.transform.GetChild (0).GetComponent<onPressButton> ().enabled = true;
			freeSkip = false;
			backBtn.SetActive (false);
		}
	}
	public void StopSpinning () {

		// After delay seconds, Delay clears spinning and raises returnStoper for Stoper.
		Invoke ("Delay", delay);
		if (freeSkip == true) {
			timer.StartCounting ();
		}
		slowDown = true;
		// Float Random.Range includes both ends, giving between 1 and 1.7 per frame.
		slowDownSpeed = Random.Range (1f, 1.7f);

		spinButton.transform.GetChild (2).gameObject.transform.GetChild (0).GetComponent<Button> ().interactable = false;
		spinButton.transform.GetChild (2).GetComponent<Button> ().interactable = false;
		spinButton.transform.GetChild (2).gameObject.transform.GetChild (0).GetComponent<onPressButton> ().enabled = false;
	}

	void Delay () {

		spinning = false;
		returnStoper = true;


	}

}
