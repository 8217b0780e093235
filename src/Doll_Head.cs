/*
 * Drives a doll's head: a repeating blink, the eating and shampoo effects, swapping the head
 * sprite for hats, closing the eyes and turning a worn hat when the doll sleeps. OnEnable starts
 * the blink chain: Blink fires the animator trigger, picks a delay and starts PauseBetweenBlinks,
 * which waits and calls Blink again. Awake copies the species from the parent Doll_Controller and
 * hands any hat already worn to Prop_Hat. Leaving the head trigger clears the hat reference, so
 * SleepyTime stops rotating that hat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Doll_Head : MonoBehaviour
{

    public Doll_Controller.species dollSpecies;
    public bool dollIsSleeping;
    public ENV_Bed.bedDirection directionDollIsSleeping;
    public string dollSortingGroup;

    [Header("Hat Information")]
    public bool isWearingHat;
    public Vector3 hatPosition;
    public GameObject hatOnHead;

    [Header("Head Sprites")]
    public Sprite headWithEars;
    public Sprite headForHat;

    [Header("Eye Sprites")]
    public Sprite closedEyeSprite;
    public SpriteRenderer leftEye;
    public SpriteRenderer rightEye;

    [Header("Reference to Components")]
    public Animator myAnimator;
    public SpriteRenderer mySpriteRenderer;
    public ParticleSystem shampooPE;

    [Header("Blinking delay range")]
    public int minimumDelay = 6;
    public int maximumDelay = 10;

    /// <summary>
    /// Delay in seconds for the blink currently waiting, set by Blink.
    /// </summary>
    int timeStep;


    void OnEnable()
    {
        Blink();
    }

    void OnDisable()
    {

    }
    
     void Awake()
    {
        dollSpecies = GetComponentInParent<Doll_Controller>().thisDoll;

        if (isWearingHat && hatOnHead)
        {
            hatOnHead.GetComponent<Prop_Hat>().CheckIfDollShouldWearHat(gameObject, true);
        }
    }

    IEnumerator PauseBetweenBlinks()
    {
        yield return new WaitForSeconds(timeStep);
        Blink();
    }

    public void JustEaten()
    {
        myAnimator.SetTrigger("Yummy");
    }

    public void Blink()
    {
        myAnimator.SetTrigger("Blink");
        // With the defaults 6 and 10 this gives 6, 7, 8 or 9 seconds.
        timeStep = Random.Range(minimumDelay, maximumDelay);
        StartCoroutine("PauseBetweenBlinks");
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        if (otherCollider.gameObject.tag == "Hat")
        {
        }

        if (otherCollider.gameObject.tag == "Shampoo")
        {

        }
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        // Any object matching hatOnHead clears it, whatever its tag.
        if (otherCollider.gameObject == hatOnHead)
        {
            isWearingHat = false;
            hatOnHead = null;
        }
    }


    public void HideEars(bool hideThem)
    {
        if (hideThem)
        {
            mySpriteRenderer.sprite = headForHat;
        }
        else if (!hideThem)
        {
            mySpriteRenderer.sprite = headWithEars;

        }
    }


    public void CloseEyes(bool closeThem)
    {
        if (closeThem)
        {
            // The Animator stays disabled while the eyes are closed; opening them only re-enables
            // it and sets no eye sprite here.
            myAnimator.enabled = false;
            leftEye.sprite = closedEyeSprite;
            rightEye.sprite = closedEyeSprite;

        }
        else if (!closeThem)
        {
            myAnimator.enabled = true;
        }
    }

    public void SleepyTime(bool isAsleep, ENV_Bed.bedDirection bedOrientation)
    {
        if (isAsleep)
        {
            dollIsSleeping = true;

            if (hatOnHead != null)
            {
                hatOnHead.GetComponent<Prop_Hat>().isRotated = true;
                hatOnHead.GetComponent<Prop_Hat>().hatDirection = bedOrientation;
            }

            // Waking leaves the stored direction and the hat's direction as they were; only
            // isRotated is reset.
            directionDollIsSleeping = bedOrientation;
        }
        else if (!isAsleep)
        {
            dollIsSleeping = false;

            if (hatOnHead != null)
            {
                hatOnHead.GetComponent<Prop_Hat>().isRotated = false;
            }
        }
    }

    public void WashHair()
    {
        shampooPE.Play();
    }
}
