/*
 * Moves its object straight down by speed world units every frame, so the fall rate depends on
 * frame rate; Awake forces speed to 0.08 whatever the Inspector holds.
 */
using UnityEngine;
using UnityEngine.Events;

public class BallFallingBox : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float spaceing;
    public float speed;
    private Vector3 oldPosition;

    void Awake()
    {
        speed = 0.08f;
    }
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y - speed, transform.position.z);
    }
}
