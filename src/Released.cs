/*
 * ReleaseObject, when run in the frame the left button goes up, snaps this object to a fixed world
 * position.
 */
using UnityEngine;

public class Released : MonoBehaviour
{
	public Vector3 originalPos;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	private void ResetPosition()
	{
		originalPos = new Vector3(-4.36f, -1.06f, 8f);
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
