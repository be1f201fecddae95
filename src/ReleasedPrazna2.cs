/*
 * ReleaseObject moves this object to a hard-coded world point, but only in the frame the left
 * button is released; ResetPosition does it unconditionally.
 */
using UnityEngine;

public class ReleasedPrazna2 : MonoBehaviour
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
		originalPos = new Vector3(1.61f, -2.094f, 8f);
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
