/*
 * Shows the dinner reward button while a rewarded video is ready, simulateAdUnavailable is off and
 * the star meter's AdbuttonDisable flag is clear, and hides it otherwise, firing each animator
 * trigger once per change. A press plays a sound and serves the first dinner table through the
 * dinner controller straight away.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class HALLOWEEN_Ad_Dinner : MonoBehaviour
{
	public bool simulateAdUnavailable = false;
	public bool buttonIsHidden = false;
	public Button myButton;

	[Header("Ad Views")]
	public bool adAvailable = false;
	public int AdsWatched;

	public RectTransform myRectTransform;
	public HALLOWEEN_DinnerController myDinnerController;
	public GameObject timerButton;
	public Animator myAnimator;
	public AudioSource myAudioSource;

	// Update
	private void Update()
	{
		// Reads the shared star meter through PERSISTENCE.instance every frame, so that singleton
		// must already exist when this object becomes active.
		if (Advertisement.IsReady("rewardedVideo") == true
			&& simulateAdUnavailable == false
			&& PERSISTENCE.instance.myStarMeter.AdbuttonDisable == false)
		{
			adAvailable = true;
		}
		else
		{
			adAvailable = false;
		}

		UpdateScreen();
	}

	// Update which Screen needs to be presented right now
	private void UpdateScreen()
	{
		if (adAvailable == true)
		{
			if (buttonIsHidden == true)
			{
				myAnimator.SetTrigger("Reveal");
				myButton.interactable = true;
				buttonIsHidden = false;
			}
		}
		else
		{
			if (buttonIsHidden == false)
			{
				myAnimator.SetTrigger("Hide");
				myButton.interactable = false;
				buttonIsHidden = true;
			}
		}
	}

	// User Interface
	public void ShowRewardedAd ()
	{
		myAudioSource.Play();
		myDinnerController.ServeDinnerTable01();
	}

	// What happens when the rewarded ad has been finished
	private void HandleShowResult (ShowResult result)
	{
		switch (result) 
		{
		case ShowResult.Finished:
			myDinnerController.ServeDinnerTable01();
			Analytics.CustomEvent ("Ad_Complete_Dinner");
			break;

		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			Analytics.CustomEvent ("Ad_Skip_Dinner");
			break;

		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			Analytics.CustomEvent ("Ad_Fail_Dinner");
			break;
		}
	}
}
