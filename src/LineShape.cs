/*
 * Counts how much of a shape has been traced. Each Enter adds one, and when the count reaches
 * colliders.Length, Finish hides the objects that the colliders' OnTriggerEnterEvent recorded and
 * shows slika. A static count of finished shapes sets the "zoomOut" trigger on the object tagged
 * "level" once it reaches pieces.
 */
using UnityEngine;

public class LineShape : MonoBehaviour
{

	public GameObject slika;
	public GameObject[] colliders;
	private int localCounter;
	public static int allPiecesCounter;
	public int pieces;
	// Use this for initialization
    void Start()
    {
		localCounter = 0;
		// The count is shared across shapes, and each shape's Start sets it back to 0.
		allPiecesCounter = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void Enter()
	{
		localCounter++;

		// With three colliders, the third Enter finishes the shape.
		if (colliders.Length <= localCounter)
		{
			Finish();
			allPiecesCounter++;
			Debug.Log(allPiecesCounter);
			if(allPiecesCounter >= pieces)
			{
				Debug.Log("GOTOVO");
				GameObject.FindGameObjectWithTag("level").GetComponent<Animator>().SetTrigger("zoomOut");
			}
		}
	}

	public void Finish()
	{
		foreach (GameObject collider1 in colliders)
		{
			if(collider1.GetComponent<OnTriggerEnterEvent>().otherObj != null)
				collider1.GetComponent<OnTriggerEnterEvent>().otherObj.SetActive(false);
		}
		slika.SetActive(true);
	}

	public void DeleteTrails()
	{
		// Hides the recorded objects and restarts the count without showing slika.
		localCounter = 0;
		foreach (GameObject collider1 in colliders)
		{
			if(collider1.GetComponent<OnTriggerEnterEvent>().otherObj != null)
				collider1.GetComponent<OnTriggerEnterEvent>().otherObj.SetActive(false);
		}
	}

	public void EnableColliders()
	{
		Collider[] list = GetComponentsInChildren<Collider>();
		foreach (Collider c in list)
		{
			c.enabled = true;
		}
	}
}
