using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a hint pointer from StartPosition toward Destination and back, fading its sprite in and
/// out. It uses the first child's SpriteRenderer when one exists, otherwise its own.
/// </summary>
public class PointerMove1 : MonoBehaviour
{
    public Transform StartPosition;                         //lokacija pocinjanja kretanja   
    public Transform Destination;                           //lokacija do koje se dolazi 

    public float lessSpeedMultiply;

    private float rightSpeed;                                //sprema pravu brzinu, u slucaju gasenja brzine
    private bool FadeIn;                                    //bool koji odredjuje posao fadeIna stvari
    private bool FadeOut;                                   //bool koji odredjuje posao fadeOuta stvari

    public float FadeSpeed;                                 //brzina fadeOuta/fadeIna
    private Transform currentDestination;                   //odredjuje za koju se tacku ide. Start ili Destination

    public float speed = 0.07f;                             //brzina kretanja
    private float startSpeed;

    public Sprite sr1;                                      //slika pre animacije
    public Sprite sr2;                                      //slika posle animacije

    // Use this for initialization
    void Start()
    {
        //prvi put stavi da je tranparent
        if (transform.childCount != 0)
        {
            Debug.Log("TEST");
            Color tmpColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            tmpColor.a = 0f;                                                                //stavlja alpha na 0
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = tmpColor;          //stavlja alpha na 0

        }
        else
        {
            Color tmpColor = GetComponent<SpriteRenderer>().color;
            tmpColor.a = 0f;                                                                //stavlja alpha na 0
            GetComponent<SpriteRenderer>().color = tmpColor;                                //stavlja alpha na 0

        }
        // Start overwrites any Inspector values for FadeSpeed, speed and lessSpeedMultiply. Change
        // them here rather than in the scene.
        FadeSpeed = 0.05f;
        FadeIn = true;

        speed = 0.07f;
        lessSpeedMultiply = 0.5f;
    }

    /// <summary>
    /// Runs on every activation, including the one made by SetDestinationTransform. Each activation
    /// resets alpha to 0 and restarts the hold delay.
    /// </summary>
    private void OnEnable()
    {
        //svaki put kad se enabluje 
        if (transform.childCount != 0)
        {
            Color tmpColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            tmpColor.a = 0f;                                                                //stavlja alpha na 0
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = tmpColor;          //stavlja alpha na 0

        }
        else
        {
            Color tmpColor = GetComponent<SpriteRenderer>().color;
            tmpColor.a = 0f;                                                                //stavlja alpha na 0
            GetComponent<SpriteRenderer>().color = tmpColor;                                //stavlja alpha na 0

        }
        FadeIn = true;
        // startSpeed holds the speed at the moment of enabling. It is the base for the slower
        // return trip; OnDisable puts speed back to it, so each run starts from the full speed.
        startSpeed = speed;

        // ReturnDelay uses the first child's SpriteRenderer when one exists, otherwise its own.
        StartCoroutine(ReturnDelay());
    }
    private void OnDisable()
    {
        speed = startSpeed;
        currentDestination = null;
    }
    IEnumerator ReturnDelay()
    {
        // Speed is parked at 0 while the pressed sprite shows. It is restored about 1.15 s later
        // (0.5 + 0.65), and only then does the pointer start moving.
        rightSpeed = speed;
        speed = 0f;
        (transform.childCount != 0 ? transform.GetChild(0).GetComponent<SpriteRenderer>() : GetComponent<SpriteRenderer>()).sprite = sr1; //pre
        Invoke("ReturnSprite", 1f);
        Debug.Log("Enabled");
        
        yield return new WaitForSeconds(0.5f);
        (transform.childCount != 0 ? transform.GetChild(0).GetComponent<SpriteRenderer>() : GetComponent<SpriteRenderer>()).sprite = sr2; //posle
        yield return new WaitForSeconds(0.65f);
 

        speed = rightSpeed;
        currentDestination = Destination;
    }

    // Returns the pointer to its released sprite after the press.
    void ReturnSprite()
    {
        (transform.childCount != 0 ? transform.GetChild(0).GetComponent<SpriteRenderer>() : GetComponent<SpriteRenderer>()).sprite = sr1;
    }

    // Update is called once per frame
    void Update()
    {
        // currentDestination stays null until ReturnDelay finishes, so the pointer does not move
        // before then.
        if (currentDestination != null)
            transform.position = Vector3.MoveTowards(transform.position, currentDestination.position, speed); //pozicija se poklapa sa currentDestination

        // Exact Vector3 equality works here because MoveTowards lands precisely on the target once
        // the remaining distance is within one step. StartPosition and Destination must both be
        // assigned, or this check throws.
        if (transform.position == StartPosition.position)                                                               //ako se stigne do pocetne tacke stavi je za cilj druga tacka
        {
            if (currentDestination == StartPosition)
                speed = startSpeed;
            currentDestination = Destination;
        }
        else if (transform.position == Destination.position)                                                            //ako se stigne do tacke za cilj destination onda stavi brzinu na pola 
        {                                                                                                               //kao usporavanje i stavi za cilj pocetnu tacku
            // On reaching Destination the return speed becomes a fraction of startSpeed. For
            // example, 0.07 with a multiplier of 0.5 gives 0.035 per frame. Both speeds are per
            // frame, not per second.
            if (lessSpeedMultiply == 0f)
                speed = startSpeed = startSpeed;
            else
                speed = lessSpeedMultiply * startSpeed;

            currentDestination = StartPosition;
        }

        // Fade steps are per frame. With FadeSpeed 0.05, full fade-in takes 20 frames.
        if (FadeIn)
        {
            //prvi put stavi da je tranparent                                                  
            if (transform.childCount != 0)
            {
                Color tmpColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                tmpColor.a += FadeSpeed;
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = tmpColor;

                if (tmpColor.a >= 1f)
                {
                    FadeIn = false;
                }
            }
            else
            {
                Color tmpColor = GetComponent<SpriteRenderer>().color;
                tmpColor.a += FadeSpeed;
                GetComponent<SpriteRenderer>().color = tmpColor;

                if (tmpColor.a >= 1f)
                {
                    FadeIn = false;
                }
            }
        }

        if (FadeOut)
        {
            if (transform.childCount != 0)
            {
                Color tmpColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                tmpColor.a -= FadeSpeed;
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = tmpColor;

                if (tmpColor.a <= 0f)
                {
                    FadeOut = false;
                }
            }
            else
            {
                Color tmpColor = GetComponent<SpriteRenderer>().color;
                tmpColor.a -= FadeSpeed;
                GetComponent<SpriteRenderer>().color = tmpColor;

                if (tmpColor.a <= 0f)
                {
                    FadeOut = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Snaps the pointer onto the given transform and restarts the fade-in from transparent.
    /// </summary>
    public void StartPos(Transform position) //stavlja pocetnu poziciju
    {
        transform.position = position.position;

        //prvi put stavi da je tranparent
        if (transform.childCount != 0)
        {
            Debug.Log("TEST");
            Color tmpColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            tmpColor.a = 0f;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = tmpColor;

        }
        else
        {
            Color tmpColor = GetComponent<SpriteRenderer>().color;
            tmpColor.a = 0f;
            GetComponent<SpriteRenderer>().color = tmpColor;

        }

        FadeIn = true;
    }

    public void SetStartTransform(Transform position) //stavlja pocetnu transformaciju
    {
        StartPosition = position;
    }

    /// <summary>
    /// Setting the destination also activates the object, which triggers OnEnable and its delayed
    /// start.
    /// </summary>
    public void SetDestinationTransform(Transform position) //stavlja destination transformaciju
    {
        Destination = position;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts a per-frame fade-out. A childless pointer deactivates itself once alpha reaches 0.
    /// </summary>
    public void FadeOutDelay()
    {
        FadeOut = true;
    }
}
