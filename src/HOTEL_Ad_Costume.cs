/*
 * Shows a costume ad button whose state follows ad readiness each frame, and maps a button number
 * to one of three costume spawns. Update works out availability, and UpdateScreen triggers the
 * Reveal or Hide animation only when the state changes. ShowRewardedAd plays a sound and spawns
 * costumes at once. HandleShowResult spawns them only for a finished ad, reusing the stored button
 * number.
 */
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine;

public class HOTEL_Ad_Costume : MonoBehaviour {

	public int buttonCallingAd;

  	public bool simulateAdUnavailable;
	public bool buttonIsHidden;

	[Header("Ad Views")]
	public bool adAvailable;

	[Header("References to components")]
	public RectTransform myRectTransform;
	public HOTEL_CostumeController myCostumeController;
	public Animator myAnimator;
	public AudioSource myAudioSource;
	public Button myButton;


	void Update () { 
           
		if (Advertisement.IsReady ("rewardedVideo") && simulateAdUnavailable == false && PERSISTENCE.instance.myStarMeter.AdbuttonDisable == false) 
			{        
				adAvailable = true;
			}	
			else
			{
                adAvailable = false;
            }

		UpdateScreen ();

	}

	/// <summary>
	/// buttonIsHidden starts false, so an unavailable ad on the first frame fires Hide once. After
	/// that, each trigger fires only on a change.
	/// </summary>
	void UpdateScreen () {

		if (adAvailable == true) {
			if(buttonIsHidden == true) 
				{
					myAnimator.SetTrigger("Reveal");
					myButton.interactable = true;
					buttonIsHidden = false;
				}
		} else {
			if(buttonIsHidden == false) 
				{
					myAnimator.SetTrigger("Hide");
					myButton.interactable = false;
					buttonIsHidden = true;
				}
			}
		}       

	/// <summary>
	/// Button 1 spawns into the first bags, 2 into the second bags, and 3 uses the second costume
	/// list. Any other number only plays the sound.
	/// </summary>
	public void ShowRewardedAd (int button)
	{
		myAudioSource.Play ();
		buttonCallingAd = button;


		switch (buttonCallingAd)
		{
		
		case 1:
			myCostumeController.GenerateCostumes01 ();
			break;
		case 2:
			myCostumeController.GenerateCostumes02 ();
			break;
		case 3:
			myCostumeController.GenerateCostumes03 ();
			break;

		}
    }


	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// The number stored by ShowRewardedAd picks the spawn here, since the result
				// carries no button.
				switch(buttonCallingAd)
				{
					case 1: myCostumeController.GenerateCostumes01 ();
							break;
					case 2: myCostumeController.GenerateCostumes02 ();
							break;
					case 3: myCostumeController.GenerateCostumes03 ();
							break;
					default:
						break;
				}
				Analytics.CustomEvent("Ad_Complete_Costumes");
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				Analytics.CustomEvent("Ad_Skip_Costumes");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				Analytics.CustomEvent("Ad_Fail_Costumes");
				break;
		}
	}
	
	
}
