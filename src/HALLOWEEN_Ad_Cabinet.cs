/*
 * Drives a cabinet reward button. Each frame it checks three things: whether a rewarded video is
 * ready, whether the simulateAdUnavailable switch is off, and whether the shared star meter has
 * left ad buttons enabled. It then shows or hides the button through its animator. When the button
 * is pressed, its number and the active scene's build index pick which cabinet controller method
 * opens a cabinet, and a matching analytics event is sent. Scene 1 only touches the upstairs
 * controller and scene 2 only the downstairs one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HALLOWEEN_Ad_Cabinet : MonoBehaviour
{
	public int buttonCallingAd;
	/// <summary>
	/// When true, the button is hidden even while an ad is ready, because Update only reports
	/// availability when this is false.
	/// </summary>
	public bool simulateAdUnavailable = false;
	/// <summary>
	/// Records the button's last shown state so that UpdateScreen fires an animator trigger only on
	/// a change. Because it starts false, the button counts as visible on the first frame.
	/// </summary>
	public bool buttonIsHidden = false;

	[Header("Ad Views")]
	public bool adAvailable = false;

	[Header("References to components")]
	public RectTransform myRectTransform;
	// references to scripts
	public HALLOWEEN_CabinetController_Upstairs myCabinetControllerTOP;
	public HALLOWEEN_CabinetController_Downstairs myCabinetControllerGROUND;
	public Animator myAnimator;
	public AudioSource myAudioSource;
	public  Button myButton;

	// Update
	private void Update()
	{
		// All three must hold for the button to show. PERSISTENCE.instance and its star meter must
		// exist, or this check throws a NullReferenceException every frame.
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
		// Triggers fire only on transitions: ready while hidden reveals the button, and not ready
		// while shown hides it. In a steady state nothing is set, so the animator is not
		// retriggered each frame.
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
	public void ShowRewardedAd (int button)
	{
		myAudioSource.Play();
		buttonCallingAd = button;

		// Show Rewarded Ads for Upstairs Level Scene
		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			// The reward is granted at once here, without waiting for any ad result. For example,
			// in scene 2 button 3 opens the lab cabinet and logs Ad_Complete_Cabinet_Lab. A button
			// number or scene not listed only plays the click sound.
			switch(buttonCallingAd)
			{
			case 1:
				myCabinetControllerTOP.GenerateBathroomCabinet();
				Analytics.CustomEvent ("Ad_Complete_Cabinet_Closet");
				break;
			case 2:
				myCabinetControllerTOP.GeneratePantryCabinet();
				Analytics.CustomEvent ("Ad_Complete_Cabinet_Pantry");
				break;
			}
		}

		// Show Rewarded Ads for Ground Level Scene
		else if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			switch(buttonCallingAd)
			{
			case 1:
				myCabinetControllerGROUND.GenerateWitchCabinet01();
				Analytics.CustomEvent ("Ad_Complete_Cabinet_WitchesLair_01");
				break;
			case 2:
				myCabinetControllerGROUND.GenerateWitchCabinet02();
				Analytics.CustomEvent ("Ad_Complete_Cabinet_WitchesLair_02");
				break;
			case 3:
				myCabinetControllerGROUND.GenerateLabCabinet();
				Analytics.CustomEvent ("Ad_Complete_Cabinet_Lab");
				break;
			}
		}
	}

	// What happens when the rewarded ad has been finished
	private void HandleShowResult(ShowResult result)
	{
		switch (result) 
		{
		case ShowResult.Finished:
			// Generate the Cabinet Shelves for Upstairs Level Scene
			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				switch (buttonCallingAd)
				{
				case 1:
					myCabinetControllerTOP.GenerateBathroomCabinet();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_Closet");
					break;
				case 2:
					myCabinetControllerTOP.GeneratePantryCabinet();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_Pantry");
					break;
				}
			}

			// Generate the Cabinet Shelves for Ground Level Scene
			else if (SceneManager.GetActiveScene().buildIndex == 2)
			{
				switch (buttonCallingAd)
				{
				case 1:
					myCabinetControllerGROUND.GenerateWitchCabinet01();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_WitchesLair_01");
					break;
				case 2:
					myCabinetControllerGROUND.GenerateWitchCabinet02();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_WitchesLair_02");
					break;
				case 3:
					myCabinetControllerGROUND.GenerateLabCabinet();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_Lab");
					break;
				}
			}
			break;

		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			Analytics.CustomEvent ("Ad_Skip_Cabinet");
			break;

		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			Analytics.CustomEvent ("Ad_Fail_Cabinet");
			break;
		}
	}
}
