/*
 * Shows or hides a school cabinet ad button each frame, depending on whether a rewarded video is
 * ready, the simulate flag and the star meter's disable flag. A button press plays a sound and
 * grants a cabinet chosen by the button number and the active scene's build index.
 * HandleShowResult grants the same reward for a finished ad and logs skipped or failed results.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class SCHOOL_Ad_Cabinet : MonoBehaviour {

	public int buttonCallingAd;

	public bool simulateAdUnavailable;

	public bool buttonIsHidden;

	[Header("Ad Views")]
	public bool adAvailable;

	[Header("References to components")]
	public RectTransform myRectTransform;

	public SCHOOL_CabinetController_TopFloor myCabinetControllerTOP;
	public SCHOOL_CabinetController_GroundFloor myCabinetControllerGROUND;

	public Animator myAnimator;
	public AudioSource myAudioSource;
	public Button myButton;

	void Update () {

		// Polled every frame; all three conditions must hold for the button to show.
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
	/// buttonIsHidden marks the current state, so each animation trigger fires only once per
	/// change. It starts false, so if no ad is ready on the first frame the button is hidden
	/// straight away.
	/// </summary>
	void UpdateScreen ()
	{
		if (adAvailable) {
			if (buttonIsHidden) {
				myAnimator.SetTrigger ("Reveal");
				myButton.interactable = true;
				buttonIsHidden = false;
			}
		} else if (!buttonIsHidden) {
			myAnimator.SetTrigger ("Hide");
			myButton.interactable = false;
			buttonIsHidden = true;
		}
	}	

	/// <summary>
	/// Grants the reward immediately, without waiting for an ad result. Build index 1 takes buttons
	/// 1 to 3, build index 2 takes buttons 1 and 2, and any other combination only plays the sound.
	/// </summary>
	public void ShowRewardedAd (int button)
	{		

		myAudioSource.Play ();
		buttonCallingAd = button;

		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			switch (buttonCallingAd)
			{			
				case 1:
					myCabinetControllerGROUND.GenerateTrophyCabinet ();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_Trophy");
					break;
				case 2:
					myCabinetControllerGROUND.GenerateSportsEquipmentCabinet ();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_SportsEquipment");
					break;
				case 3:
					myCabinetControllerGROUND.GenerateCanteen();
					Analytics.CustomEvent ("Ad_Complete_Canteen");
					break;
			}
		}

        if (SceneManager.GetActiveScene().buildIndex == 2)

        {
			switch (buttonCallingAd)
			{				
				case 1:
					myCabinetControllerTOP.GenerateSanCabinet ();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_San");
					break;
				case 2:
					myCabinetControllerTOP.GenerateLabCabinet ();
					Analytics.CustomEvent ("Ad_Complete_Cabinet_Lab");
					break;
			}
		}
	}

	/// <summary>
	/// Uses buttonCallingAd stored by ShowRewardedAd, so it must be set before a result arrives.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					switch (buttonCallingAd)
					{				
						case 1:
							myCabinetControllerGROUND.GenerateTrophyCabinet ();
							Analytics.CustomEvent ("Ad_Complete_Cabinet_Trophy");
							break;
						case 2:
							myCabinetControllerGROUND.GenerateSportsEquipmentCabinet ();
							Analytics.CustomEvent ("Ad_Complete_Cabinet_SportsEquipment");
							break;
						case 3:
							myCabinetControllerGROUND.GenerateCanteen ();
							Analytics.CustomEvent ("Ad_Complete_Canteen");
							break;
					}
				}
				else if (SceneManager.GetActiveScene().buildIndex == 2)
				{			
					switch (buttonCallingAd)
					{				
						case 1:
							myCabinetControllerTOP.GenerateSanCabinet ();
							Analytics.CustomEvent ("Ad_Complete_Cabinet_San");
							break;
						case 2:
							myCabinetControllerTOP.GenerateLabCabinet ();
							Analytics.CustomEvent ("Ad_Complete_Cabinet_Lab");
							break;
					}
				}

				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				Analytics.CustomEvent ("Ad_Skip_Shop");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				Analytics.CustomEvent ("Ad_Fail_Shop");
				break;
		}
	}
}
