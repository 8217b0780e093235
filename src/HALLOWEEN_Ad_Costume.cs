/*
 * Controls a costume reward button. Each frame it decides from ad readiness, the
 * simulateAdUnavailable switch and the star meter's AdbuttonDisable flag whether the button is
 * shown, firing Reveal or Hide only when that answer changes. On a press, the button's number and
 * the active scene's build index choose which costume set the costume controller generates, and a
 * matching analytics event is sent.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HALLOWEEN_Ad_Costume : MonoBehaviour
{
	public int buttonCallingAd;
	public bool simulateAdUnavailable = false;
	/// <summary>
	/// Holds the button's last shown state so each trigger fires once per change. Because it starts
	/// false, a missing ad on the first frame fires Hide once.
	/// </summary>
	public bool buttonIsHidden = false;

	[Header("Ad Views")]
	public bool adAvailable = false;

	[Header("References to components")]
	public RectTransform myRectTransform;
	public HALLOWEEN_CostumeController myCostumeController;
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

		// Show Rewarded Ad for ParentsBedroom Scene
		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			// Button 1 calls GenerateCostumes01 in both scenes, and only the analytics event name
			// differs. Button 2 calls GenerateCostumes02 in scene 1 and GenerateCostumes03 in
			// scene 2. Any other button number or scene plays the sound and generates nothing.
			switch(buttonCallingAd)
			{
			case 1:
				myCostumeController.GenerateCostumes01();
				Analytics.CustomEvent ("Ad_Complete_Costumes_Parents_Bedroom");
				break;
			case 2:
				myCostumeController.GenerateCostumes02();
				Analytics.CustomEvent ("Ad_Complete_Costumes_Kids_Bedroom");
				break;
			}
		}

		// Show Rewarded Ad for Lab Scene
		else if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			switch(buttonCallingAd)
			{
			case 1:
				myCostumeController.GenerateCostumes01();
				Analytics.CustomEvent ("Ad_Complete_Costumes_WitchesLair");
				break;
			case 2:
				myCostumeController.GenerateCostumes03();
				Analytics.CustomEvent ("Ad_Complete_Costumes_Lab");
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
			// Generate the Costume stand for Parents_Bedroom Scene
			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				switch (buttonCallingAd)
				{
				case 1:
					myCostumeController.GenerateCostumes01();
					Analytics.CustomEvent ("Ad_Complete_Costumes_Parents_Bedroom");
					break;
				case 2:
					myCostumeController.GenerateCostumes02();
					Analytics.CustomEvent ("Ad_Complete_Costumes_Kids_Bedroom");
					break;
				}
			}

			// Generate the Costume stand for Lab Scene
			else if (SceneManager.GetActiveScene().buildIndex == 2)
			{
				switch (buttonCallingAd)
				{
				case 1:
					myCostumeController.GenerateCostumes01();
					Analytics.CustomEvent ("Ad_Complete_Costumes_WitchesLair");
					break;
				case 2:
					myCostumeController.GenerateCostumes03();
					Analytics.CustomEvent ("Ad_Complete_Costumes_Lab");
					break;
				}
			}
			break;

		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			Analytics.CustomEvent ("Ad_Skip_Costumes");
			break;

		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			Analytics.CustomEvent ("Ad_Fail_Costumes");
			break;
		}
	}
}
