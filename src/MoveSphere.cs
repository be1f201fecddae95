/*
 * Drives a sphere along a fixed route of points. Each instance stands at one point, and counter
 * and finishing are static, so all instances share the index of the next expected point. When
 * Activator is called on the point whose name matches points[counter], Update moves the sphere
 * there, advances counter and switches the route and pointsMistake colliders for the new position;
 * activating any other point resets the route after 0.5 s. Once counter reaches 14, Delay finishes
 * the level and resets the shared state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveSphere : MonoBehaviour
{
    public GameObject sphere;
    public GameObject[] points;
    public GameObject[] pointsMistake;
    private bool activator;
    private Vector3 startPosition;
    public float speed = 5f;
    /// <summary>
    /// Static: shared by every instance and reset by each instance's Start, so every Start must run
    /// before the route is used.
    /// </summary>
    static int counter;
    private static bool finishing;
    public GameObject door;

    
    void Start()
    {
        // Each instance stores the shared sphere's local start position, which WaitTime restores
        // after a wrong point.
        startPosition = sphere.transform.localPosition;
        counter = 0;
        finishing = false;
    }
    // Update is called once per frame
    void Update()
    {
        // activator is per instance, so only the point that received Activator moves the sphere.
        if(activator)
        {
            // points[counter + 1] is only read while that index exists in points.
            if(counter <= 14)
            {
                    // Matching by name means each point needs a unique name, and this object must
                    // be the one named at points[counter].
                    if(gameObject.name.Equals(points[counter].name))
                    {
                        // MoveTowards never overshoots, so the sphere lands exactly on the point
                        // and the equality below becomes true.
                        sphere.transform.position = Vector3.MoveTowards(sphere.transform.position, transform.position, speed * Time.deltaTime);
                        if(sphere.transform.position == transform.position) 
                        {
                            // counter advances first, so the colliders switched below and
                            // MistakeActive's choice all refer to the next expected point.
                            // Example: arriving at points[2] makes counter 3, enables points[3],
                            // applies the counter 3 mistake set and disables points[2].
                            counter++;
                            Debug.Log(counter);
                            // The bound check lets the sphere arrive at the last point without
                            // indexing past the array.
                            if(counter < points.Length)
                                points[counter].GetComponent<SphereCollider>().enabled = true;
                            MistakeActive();
                            if(counter>0)
                                points[counter-1].GetComponent<SphereCollider>().enabled = false;
                            // Clearing activator stops this instance's movement until its next
                            // Activator call.
                            activator = false;
                        }
                        // Runs every frame while the sphere moves as well as on arrival, enabling
                        // the collider one past counter.
                        if(counter + 1 < points.Length)
                            points[counter+1].gameObject.GetComponent<SphereCollider>().enabled = true;
                        
                    }
                    else 
                    {
                        // Wrong point: the route resets after 0.5 s, and since activator stays
                        // true until then, this branch runs again each frame in the meantime.
                        StartCoroutine(WaitTime());
                        
                    }
            }
        }

            // This runs every frame while counter is 14; the shared flag keeps Delay to a single
            // run until it resets counter.
            if (counter == 14 && !finishing)
            {
                finishing = true;
                StartCoroutine(Delay());
            }
        
    }
    /// <summary>
    /// Starts this instance's move on the next Update; the name check there decides whether it is
    /// the expected point.
    /// </summary>
    public void Activator()
    {
        activator = true;
    }
    /// <summary>
    /// Resets the route: sphere back to its start, counter to 0, and only points[0]'s collider left
    /// on; pointsMistake colliders keep their current state.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        sphere.transform.localPosition = startPosition;
        activator = false;
        counter = 0;
        for(int i = 1; i < points.Length; i++)
        {
            points[i].gameObject.GetComponent<SphereCollider>().enabled = false;
        }
        points[0].gameObject.GetComponent<SphereCollider>().enabled = true;
        
    }
    IEnumerator Delay()
    {
        // The level finishes 1.3 s after the fourteenth point is reached; the Level is read four
        // parents up and the Animator two up, so the hierarchy depth must match.
        yield return new WaitForSeconds(1.3f);
        gameObject.transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
        gameObject.transform.parent.parent.GetComponent<Animator>().SetBool("Front", false);
        yield return new WaitForSeconds(0.5f);
        // counter and finishing reset only after the extra 0.5 s, so the counter == 14 check in
        // Update stays blocked until then.
        counter = 0;
        finishing = false;
        
    }
    /// <summary>
    /// Chooses which pointsMistake colliders are live for the current counter. Each case from 1 to
    /// 13 first disables all of them and then enables a fixed subset, so pointsMistake needs at
    /// least 17 entries. Counter 0 only enables its subset plus points[0] without clearing, and 14
    /// or above changes nothing.
    /// </summary>
    public void MistakeActive()
    {
        if(counter == 0)
        {
            pointsMistake[3].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[5].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[7].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[16].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[10].gameObject.GetComponent<SphereCollider>().enabled = true;
            points[0].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        if(counter == 1)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[3].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[6].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 2)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[0].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[2].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 3)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[1].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[4].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[6].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[9].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[16].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter ==4)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[1].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[5].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 5)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[0].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[8].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 6)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[1].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[0].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[4].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[6].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[9].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 7)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[5].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[6].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[10].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 8)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[5].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[16].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[10].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[12].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[13].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 9)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[4].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[9].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if (counter == 10)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[8].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[13].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if (counter == 11)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[5].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[8].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[10].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[12].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[16].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if(counter == 12)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[12].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[9].gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else if (counter == 13)
        {
            for(int i = 0; i < pointsMistake.Length; i++)
            {
                pointsMistake[i].gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            pointsMistake[13].gameObject.GetComponent<SphereCollider>().enabled = true;
            pointsMistake[15].gameObject.GetComponent<SphereCollider>().enabled = true;
        }



    }
    
    
    

}
