/*
 * Snaps this object back to a fixed world position, either directly through ResetPosition or
 * through ReleaseObject during a left-button release frame.
 */
using UnityEngine;

public class ReleasedPrazna3 : MonoBehaviour
{
	public Vector3 originalPos;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public void ResetPosition()
	{
		originalPos = new Vector3(-1.361f, -2.749f, 8f);
		transform.position = originalPos;
	}

	public void ReleaseObject()
	{
		if(Input.GetMouseButtonUp(0))
		{
			this.ResetPosition();
		}
	}
}
