/*
 * Drives a pointer sprite that fades in, plays a press by swapping sprites, then moves back and
 * forth between StartPosition and Destination. Drawing uses the first child's SpriteRenderer if
 * there is a child, else this object's own. OnEnable zeroes alpha and starts ReturnDelay, which
 * holds speed at zero before setting currentDestination. Update moves by speed units per frame
 * with MoveTowards and switches target on arrival, optionally slowing the return. FadeOutDelay
 * ends the cycle by fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointerMove : MonoBehaviour
{
    public Transform StartPosition;
    public Transform Destination;
    /// <summary>
    /// Distance in world units per frame, not per second, since MoveTowards is called in Update
    /// without deltaTime.
    /// </summary>
    public float speed = 0.07f;
    /// <summary>
    /// Zero means the return trip uses startSpeed. For example, with speed 0.07 and 0.5 here, the
    /// return moves 0.035 per frame.
    /// </summary>
    public float lessSpeedMultiply;
    public Sprite sr1;
    public Sprite sr2;
    float rightSpeed;
    bool FadeIn;
    bool FadeOut;
    public float FadeSpeed;

    Transform currentDestination;
    float startSpeed;

    void Start()
    {
        if (transform.childCount != 0)
        {
            Debug.Log("TEST");
            Color col = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            col.a = 0f;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = col;
        }
        else
        {
            Color col = GetComponent<SpriteRenderer>().color;
            col.a = 0f;
            GetComponent<SpriteRenderer>().color = col;
        }
        // Overrides any inspector value; 0.033 per frame reaches full alpha on the 31st frame,
        // when alpha is about 1.02.
        FadeSpeed = 0.033f;
        FadeIn = true;
    }

    private void OnEnable()
    {
        if (transform.childCount != 0)
        {
            Color col = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            col.a = 0f;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = col;
        }
        else
        {
            Color col = GetComponent<SpriteRenderer>().color;
            col.a = 0f;
            GetComponent<SpriteRenderer>().color = col;
        }

        FadeIn = true;
        // Saved while speed still holds its real value, before ReturnDelay zeroes it; Update and
        // OnDisable restore from it.
        startSpeed = speed;
        StartCoroutine(ReturnDelay());
    }

    private void OnDisable()
    {
        // Disabling stops the ReturnDelay coroutine, which may have left speed at zero, so the
        // saved value is put back here.
        speed = startSpeed;
        // Cleared so that after re-enabling the pointer stays still until ReturnDelay assigns a
        // target.
        currentDestination = null;
    }

    IEnumerator ReturnDelay()
    {
        rightSpeed = speed;
        speed = 0f;
        // If a child exists, it swaps the child's sprite sr1 to sr2 after 0.4 s, as
        // if pressing, then starts moving after 0.8 s with speed held at zero.
        if (transform.childCount != 0)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sr1;
        }
        // This fires at 1 s, 0.2 s after movement resumes, to set sr1 back.
        Invoke("ReturnSprite", 1f);
        Debug.Log("Enabled");
        yield return new WaitForSeconds(0.4f);
        if (transform.childCount != 0)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sr2;
        }
        yield return new WaitForSeconds(0.4f);
        speed = rightSpeed;
        currentDestination = Destination;
    }

    // Returns the pointer to its released sprite after the press.
    void ReturnSprite()
    {
        if (transform.childCount != 0)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sr1;
        }
    }

    void Update()
    {
        if (currentDestination != null)
        {
            // MoveTowards never overshoots, so the pointer lands exactly on the target and the
            // equality checks below can match.
            transform.position = Vector3.MoveTowards(transform.position, currentDestination.position, speed);
        }
        // Unity's Vector3 == is approximate, within a tiny tolerance. While the pointer rests here
        // during ReturnDelay, this already picks Destination, but speed is still zero.
        if (transform.position == StartPosition.position)
        {
            // Restores full speed only when arriving back from Destination, undoing the slower
            // return speed.
            if (currentDestination == StartPosition)
            {
                speed = startSpeed;
            }
            currentDestination = Destination;
        }
        else if (transform.position == Destination.position)
        {
            if (lessSpeedMultiply != 0)
            {
                speed = startSpeed * lessSpeedMultiply;
            }
            else
            {
                speed = startSpeed;
            }
            currentDestination = StartPosition;
        }

        if (FadeIn)
        {
            if (transform.childCount != 0)
            {
                Color col = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                col.a += FadeSpeed;
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = col;
                if (col.a >= 1)
                {
                    FadeIn = false;
                }
            }
            else
            {
                Color col = GetComponent<SpriteRenderer>().color;
                col.a += FadeSpeed;
                GetComponent<SpriteRenderer>().color = col;
                if (col.a >= 1)
                {
                    FadeIn = false;
                }
            }
        }
        if (FadeOut)
        {
            if (transform.childCount != 0)
            {
                Color col = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                col.a -= FadeSpeed;
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = col;
                if (col.a <= 0)
                {
                    FadeOut = false;
                }
            }
            else
            {
                Color col = GetComponent<SpriteRenderer>().color;
                col.a -= FadeSpeed;
                GetComponent<SpriteRenderer>().color = col;
                // With a child, the fade-out only stops at zero; this branch alone also
                // deactivates the object, which runs OnDisable.
                if (col.a <= 0)
                {
                    FadeOut = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }

    // Старт для стадии
    public void StartPos(Transform position)
    {
        // Jumps to the position and restarts the fade-in. The current target stays unless this
        // position equals StartPosition or Destination.
        transform.position = position.position;
        if (transform.childCount != 0)
        {
            Debug.Log("TEST");
            Color col = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            col.a = 0f;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = col;
        }
        else
        {
            Color col = GetComponent<SpriteRenderer>().color;
            col.a = 0f;
            GetComponent<SpriteRenderer>().color = col;
        }

        FadeIn = true;
    }

    public void SetStartTransform(Transform position)
    {
        StartPosition = position;
    }

    public void SetDestinationTransform(Transform position)
    {
        Destination = position;
        // Activating an inactive pointer runs OnEnable, so the press animation replays. If it is
        // already active, the new target is picked up the next time it reaches StartPosition.
        gameObject.SetActive(true);
    }

    // Вызов при завершении стадии подсказки
    public void FadeOutDelay()
    {
        // Fading begins at once; Update lowers alpha by FadeSpeed each frame.
        FadeOut = true;
    }
}
