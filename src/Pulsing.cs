using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pulses the piece's scale while it is selected and returns it to its start scale when it is not.
/// currentPositionId is the board slot that the piece stands in.
/// </summary>
public class Pulsing : MonoBehaviour {

    public bool puls;
    public int currentPositionId;

    Vector3 startScale;
    float phase;

	void Start () {
        startScale = transform.localScale;
	}

	void Update () {
        if (puls)
        {
            phase += Time.deltaTime;
            transform.localScale = startScale * (1f + 0.1f * Mathf.Abs(Mathf.Sin(phase * 4f)));
        }
        else if (phase != 0)
        {
            phase = 0;
            transform.localScale = startScale;
        }
	}
}
