/*
 * Shows the pool terrace ad button, which follows ad readiness each frame the same way as the
 * other ad buttons. It sends button 1 to ice creams and button 2 to drinks. ShowRewardedAd serves
 * at once and logs the matching completion event. HandleShowResult does the same only for a
 * finished ad and logs skip or failure otherwise.
 */
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine;

public class HOTEL_Ad_PoolTerrace : MonoBehaviour {

	public int buttonCallingAd;

  	public bool simulateAdUnavailable;
	public bool buttonIsHidden;

	public Button myButton;

	[Header("Ad Views")]
	public bool adAvailable;
	public int AdsWatched;

	public RectTransform myRectTransform;
	public HOTEL_PoolTerraceController myAdController;
	public GameObject timerButton;
	public Animator myAnimator;
	public AudioSource myAudioSource;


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
	/// Animation triggers and interactability change only when availability differs from
	/// buttonIsHidden. Since that flag starts false, an unavailable ad hides the button on the
	/// first frame.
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
	/// Numbers other than 1 and 2 only play the sound and log nothing.
	/// </summary>
	public void ShowRewardedAd (int button)
	{
		myAudioSource.Play ();

		buttonCallingAd = button;

		switch (buttonCallingAd)
		{
		case 1:

			myAdController.ServeIcecreams ();

			Analytics.CustomEvent("Ad_Complete_PoolTerrace_Icecream_Button");
			break;

		case 2:
			myAdController.ServeDrinks ();

			Analytics.CustomEvent("Ad_Complete_PoolTerrace_Drinks_Button");
			break;
		}


    }


	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// The button number comes from the last ShowRewardedAd call.
				switch(buttonCallingAd)
				{
					case 1: myAdController.ServeIcecreams ();
							Analytics.CustomEvent("Ad_Complete_PoolTerrace_Icecream_Button");
							break;
					case 2: myAdController.ServeDrinks ();
							Analytics.CustomEvent("Ad_Complete_PoolTerrace_Drinks_Button");
							break;
					default:
						break;
				}
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				Analytics.CustomEvent("Ad_Skip_PoolTerrace");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				Analytics.CustomEvent("Ad_Fail_PoolTerrace");
				break;
		}
	}
	
}
