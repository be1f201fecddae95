/*
 * Slides one item of a looping row left or right by a fixed step, easing toward the target in
 * Update, and jumps from one end of the row to the other instead of easing.
 */
using UnityEngine;

public class LineObject : MonoBehaviour
{
    /// <summary>
    /// Step and speed are static, so every item shares them and each Start resets them.
    /// </summary>
    public static float pomeraj;
	public static float speed;

	private Vector3 newPosition;
	private bool move;
	void Start()
    {
		newPosition = transform.localPosition;
		pomeraj = 2f;
		speed = 0.1f;
	}

	void Update()
    {
		if (move) {
			transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, speed);
			// Vector3 == compares approximately, so the lerp, which covers 10% of the remaining
			// gap per frame, eventually counts as arrived.
			if (transform.localPosition == newPosition) {
				move = false;
			}
		}
    }

	public void ToLeft() {
		newPosition.x -= pomeraj;
		// e.g. target -4 minus 2 gives -6, so the item jumps to 2. ToRight turns 2 into 4 and
		// jumps to -4, so the positions -4, -2, 0 and 2 form a loop.
		if (newPosition.x <= -6f) {
			transform.localPosition = new Vector3(2f, transform.localPosition.y, transform.localPosition.z);
			newPosition.x = 2f;
		} else {
			move = true;
		}
	}

	public void ToRight() {
		newPosition.x += pomeraj;
		if (newPosition.x == 4f) {
			transform.localPosition = new Vector3(-4f, transform.localPosition.y, transform.localPosition.z);
			newPosition.x = -4f;
		} else {
			move = true;
		}
	}
}
