/*
 * Moves a star sprite to the position of a next star object over ten seconds, then activates that
 * object. MoveStar is a per-frame interpolation coroutine that can also scale the sprite on the
 * way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ECON_Star : MonoBehaviour
{
    public GameObject nextStar;

    public void AddStarToMeter()
    {
        StartCoroutine (MoveStarIntoMeter());
    }

    IEnumerator MoveStarIntoMeter()
    {
        StartCoroutine(MoveStar(transform.position, nextStar.transform.position, 10f,false,1f));
        // The wait matches the 10-second move, so nextStar switches on at about the moment the
        // star arrives.
        yield return new WaitForSeconds(10);
        nextStar.SetActive(true);
    }

    /// <summary>
    /// Progress is elapsed time divided by overTime, so 2.5 s into a 10 s move gives 0.25. After
    /// the loop the position snaps exactly to target, and an overTime of 0 skips the loop entirely.
    /// </summary>
    public IEnumerator MoveStar(Vector3 source, Vector3 target, float overTime, bool scaleProp, float targetScale)
    {
        var startTime = Time.time;
        if (scaleProp == true)
        { 
            var endScale = new Vector3(targetScale, targetScale);
            while (Time.time < startTime + overTime)
            {
                transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
                transform.localScale = Vector3.Lerp(Vector3.one, endScale, (Time.time - startTime) / overTime);
                yield return null;
            }
            transform.position = target;
        }
        else if (scaleProp == false)
        {
            
            while (Time.time < startTime + overTime)
            {
                transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
                yield return null;
            }
            transform.position = target;
        }
    }
}
