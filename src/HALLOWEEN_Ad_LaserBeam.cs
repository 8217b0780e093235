/*
 * Shows the laser reward button while a rewarded video is ready, simulateAdUnavailable is off and
 * the star meter's AdbuttonDisable flag is clear, and hides it otherwise. The Reveal and Hide
 * triggers fire only when that answer changes. A press plays a sound and makes the laser
 * controller generate a beam at once.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class HALLOWEEN_Ad_LaserBeam : MonoBehaviour
{
	public bool simulateAdUnavailable = false;
	public bool buttonIsHidden = false;

	[Header("Ad Views")]
	public bool adAvailable = false;

	[Header("References to components")]
	public RectTransform myRectTransform;
	public HALLOWEEN_LaserController myLaserController;
	public Animator myAnimator;
	public AudioSource myAudioSource;
	public  Button myButton;

	// Update
	private void Update()
	{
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
		// Because buttonIsHidden starts false, an unready ad on the first frame fires Hide once.
		// If an ad is ready on that frame, no trigger fires and the button keeps its starting
		// look.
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
		myLaserController.GenerateLaserBeam();
	}

	// What happens when the rewarded ad has been finished
	private void HandleShowResult (ShowResult result)
	{
		switch (result) 
		{
		case ShowResult.Finished:
			myLaserController.GenerateLaserBeam();
			Analytics.CustomEvent ("Ad_Complete_Laser");
			break;

		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			Analytics.CustomEvent ("Ad_Skip_Laser");
			break;

		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			Analytics.CustomEvent ("Ad_Fail_Laser");
			break;
		}
	}
}
