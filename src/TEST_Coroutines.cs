/*
 * Start runs two two-second waits in sequence, about four seconds in all, with no other effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TEST_Coroutines : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return StartCoroutine(WaitAndPrint(2f));
        yield return StartCoroutine(WaitAndPrint(2f));
    }

    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }
}
