/*
 * Fires the Blink animator trigger on enable and repeats it while the object is active. Each Blink
 * picks a whole-second delay with Random.Range(int,int), which excludes the maximum, so the
 * default range gives 6 to 9. A coroutine waits that long and then blinks again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star_Controller : MonoBehaviour
{
    [Header("Reference to Components")]
    public Animator myAnimator;

    [Header("Blinking delay range")]
    public int minimumDelay = 6;
    public int maximumDelay = 10;

    int timeStep;

    void OnEnable()
    {
        // Run blink code on scene load
        Blink();
    }

    void OnDisable()
    {

    }

    public void Blink()
    {
        myAnimator.SetTrigger("Blink");
        timeStep = Random.Range(minimumDelay, maximumDelay);
        StartCoroutine("PauseBetweenBlinks");
    }

    IEnumerator PauseBetweenBlinks()
    {
        yield return new WaitForSeconds(timeStep);
        Blink();
    }
}
