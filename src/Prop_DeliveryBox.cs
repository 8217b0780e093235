/*
 * A present box that opens in two taps. The first tap hides the postman and shows the box; the
 * second plays effects, spawns a random entry from PresentList and deactivates the box one second
 * later. SelectNextGift draws indexes while avoiding the last five draws, or as many as the list
 * can spare.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System;

public class Prop_DeliveryBox : MonoBehaviour {

    public Transform propsParent;

	[Header("References to Components")]
	public BoxCollider2D LargeCollider;
	public SpriteRenderer mySpriteRenderer;
    public Animator frontDoorAnimator;
	public ParticleSystem myPE;
    public AudioSource mySE;

	private bool isCollected;
    private GameObject newGift;

    [Header("Presents")]
	public int giftCounter;
    public List<GameObject> PresentList;

    public int nextPresent;

    public Vector3 DeliveryBoxPosition;

    /// <summary>
    /// Static, so the history is shared by every delivery box and survives scene loads; a seed of
    /// 1000 can only match an index when PresentList holds more than 1000 entries.
    /// </summary>
    public static Dictionary<int, int> LastFiveGifts = new Dictionary<int, int>
    {
        { 1, 1000 },
        { 2, 1000 },
        { 3, 1000 },
        { 4, 1000 },
        { 5, 1000 },
    };

    void Start()
    {
        propsParent = PERSISTENCE.instance.PropsParent;
    }

    public void OnSelect()
	{
		if (isCollected == false)
		{
            PERSISTENCE.instance.frontDoorAnimator.SetTrigger("HidePostman");

            LargeCollider.enabled = false;
			mySpriteRenderer.enabled = true;
            isCollected = true;
            Analytics.CustomEvent("Reward_Collected_DeliveryBox");
        }

        else if (isCollected == true)
		{
			isCollected = false;
			myPE.Play ();
            mySE.Play();

            SelectNextGift();
            newGift = Instantiate(PresentList[nextPresent], new Vector3(transform.position.x, transform.position.y, -2f), Quaternion.identity, propsParent);
            // Registered with PERSIST_PROPS so the present gets the same load handling as the
            // other props.
            PERSIST_PROPS.instance.allProps.Add(newGift);
            newGift.transform.parent = propsParent;
            // Turning kinematic off lets physics move the new present.
            newGift.GetComponent<Rigidbody2D>().isKinematic = false;
            mySpriteRenderer.enabled = false;

            StartCoroutine("DisableDeliveryContainer");
            Analytics.CustomEvent("Reward_Opened_DeliveryBox");
        }
    }

    private IEnumerator DisableDeliveryContainer ()
    {
        yield return new WaitForSeconds (1f);
		gameObject.SetActive(false);
    }

    public void SelectNextGift()
    {
        nextPresent = UnityEngine.Random.Range(0, PresentList.Count);

        // Rerolls until the index differs from all five recorded ones; slot k counts only while the
        // list holds more than k presents, so a short list always leaves one. Example with 8
        // presents and history 3, 7, 1, 1000, 1000: a roll of 7 is rejected and a roll of 4 is
        // kept.
        while ((nextPresent == LastFiveGifts[1] && PresentList.Count > 1) || (nextPresent == LastFiveGifts[2] && PresentList.Count > 2) || (nextPresent == LastFiveGifts[3] && PresentList.Count > 3) || (nextPresent == LastFiveGifts[4] && PresentList.Count > 4) || (nextPresent == LastFiveGifts[5] && PresentList.Count > 5))
        {
            nextPresent = UnityEngine.Random.Range(0, PresentList.Count);
        }

        // Shifts the history down one slot, dropping the oldest entry, and stores the new pick
        // first.
        LastFiveGifts[5] = LastFiveGifts[4];
        LastFiveGifts[4] = LastFiveGifts[3];
        LastFiveGifts[3] = LastFiveGifts[2];
        LastFiveGifts[2] = LastFiveGifts[1];
        LastFiveGifts[1] = nextPresent;
    }
}
