/*
 * Wanders the object in its local plane. It picks a random target within range of its current
 * position, moves toward it at speed, picks a new target on arrival and flips its x scale to face
 * the direction of travel.
 */
using UnityEngine;

public class Muva : MonoBehaviour
{
	public float speed;
	public float range;

	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	private Vector3 nextPos;
	// Start is called before the first frame update
	void Start()
	{
		nextPos = new Vector3(transform.localPosition.x + UnityEngine.Random.Range(-range, range), transform.localPosition.y + UnityEngine.Random.Range(-range, range), 0);
		// A target at or past a bound is redrawn 0.25 to 0.5 inside it; for example, maxY 2 with
		// nextPos.y 2.3 becomes a value in [1.5, 1.75].
		if (nextPos.y >= maxY)
			nextPos.y = UnityEngine.Random.Range(maxY - 0.5f, maxY - 0.25f);
		if (nextPos.y <= minY)
			nextPos.y = UnityEngine.Random.Range(minY + 0.5f, minY + 0.25f);
		if (nextPos.x >= maxX)
			nextPos.x = UnityEngine.Random.Range(maxX - 0.5f, maxX - 0.25f);
		if (nextPos.x <= minX)
			nextPos.x = UnityEngine.Random.Range(minX + 0.5f, minX + 0.25f);
	}

	// Update is called once per frame
	void Update()
	{
		// Z is forced to 0 each frame so that the exact equality with nextPos, whose z is 0, can
		// succeed.
		if (transform.localPosition.z != 0)
		{
			Vector3 v = transform.localPosition;
			v.z = 0;
			transform.localPosition = v;
		}
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, nextPos, speed * Time.deltaTime);
		if (transform.localPosition == nextPos)
		{
			nextPos = new Vector3(transform.localPosition.x + UnityEngine.Random.Range(-range, range), transform.localPosition.y + UnityEngine.Random.Range(-range, range), 0);
			if (nextPos.y >= maxY)
				nextPos.y = UnityEngine.Random.Range(maxY - 0.5f, maxY - 0.25f);
			if (nextPos.y <= minY)
				nextPos.y = UnityEngine.Random.Range(minY + 0.5f, minY + 0.25f);
			if (nextPos.x >= maxX)
				nextPos.x = UnityEngine.Random.Range(maxX - 0.5f, maxX - 0.25f);
			if (nextPos.x <= minX)
				nextPos.x = UnityEngine.Random.Range(minX + 0.5f, minX + 0.25f);
		}

		// Scale sign follows the target's side: positive when the target is to the right, negative
		// when it is to the left, unchanged when equal.
		if (nextPos.x > transform.localPosition.x)
			transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
		else if (nextPos.x < transform.localPosition.x)
			transform.localScale = new Vector3(-0.55f, 0.55f, 0.55f);

	}

}
