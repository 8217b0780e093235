/*
 * Shows a computer ad prop while a rewarded video is available, switching its animator, sparkles
 * and collider on or off as availability changes. ShowRewardAd and a finished ad result both give
 * the reward. That is either a clone of every reward prop plus a star, or just a star, depending
 * on generateRewardProp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class SCHOOL_Ad_Computer : MonoBehaviour {

	public bool generateRewardProp;

	[Header("Reward props to be cloned")]
	public List <GameObject> rewardProps;

	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPESparkles;
	public ParticleSystem myPE;
	public AudioSource mySE;
	public bool adsAvailable;

	public Animator myAnimator;
	public SpriteRenderer mySpriteRenderer;
	public Sprite offScreen;
	public BoxCollider2D myCollider;

	public Transform starSource;
	public bool adAvailable;
	public bool buttonIsHidden;

	public bool simulateAdUnavailable;

    void Start()
    {
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        propsParent = PERSISTENCE.instance.PropsParent;
    }

	void Update () {

		// Availability needs a ready rewarded video, the simulate flag off and the star meter's ad
		// button not disabled.
		if (Advertisement.IsReady("rewardedVideo") && !simulateAdUnavailable && !PERSISTENCE.instance.myStarMeter.AdbuttonDisable)
		{
			adAvailable = true;
		}
		else
		{
			adAvailable = false;
		}

		UpdateScreen();

	}		

	/// <summary>
	/// buttonIsHidden makes each switch run only on a change. Hiding also swaps in the offScreen
	/// sprite, because the animator is stopped.
	/// </summary>
	void UpdateScreen ()
	{
		if (adAvailable) {
			if (buttonIsHidden) {
				myAnimator.enabled = true;
				myPESparkles.Play ();
				myCollider.enabled = true;
				buttonIsHidden = false;
			}
		} else if (!buttonIsHidden) {
			myAnimator.enabled = false;
			mySpriteRenderer.sprite = offScreen;
			myPESparkles.Stop ();
			myCollider.enabled = false;
			buttonIsHidden = true;
		}
	}
		
	/// <summary>
	/// Grants the reward right away; no ad result is consulted here.
	/// </summary>
	public void ShowRewardAd ()
	{
		if (generateRewardProp) {

			GenerateRewardProp ();

		} else {

			GenerateStar ();

		}

		Analytics.CustomEvent ("Ad_Complete_Computer_KidsRoom");

	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				if (generateRewardProp) {

					GenerateRewardProp ();

				} else {

					GenerateStar ();

				}
				Analytics.CustomEvent ("Ad_Complete_Computer_KidsRoom");
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				Analytics.CustomEvent ("Ad_Skip_Computer");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				Analytics.CustomEvent ("Ad_Fail_Computer");
				break;
		}
	}

	/// <summary>
	/// Each prefab is instantiated with its own stored position and registered under the props
	/// parent. One star is added from starSource no matter how many props are spawned.
	/// </summary>
	void GenerateRewardProp ()
	{
		foreach (GameObject reward in rewardProps) {
			GameObject newProp = Instantiate (reward);
			PERSIST_PROPS.instance.allProps.Add (newProp);
			newProp.transform.parent = propsParent;
		}
		myPE.Play ();
		mySE.Play ();
		myStarMeter.AddStarToMeterFromWorldSpace (starSource);
	}

	void GenerateStar ()
	{
		mySE.Play ();
		myStarMeter.AddStarToMeterFromWorldSpace (starSource);
	}
}
