/*
 * Shows the shop ad button, which follows ad readiness each frame like the other ad buttons. It
 * maps button 1 to the tennis shop and button 2 to the pool shop. ShowRewardedAd generates the
 * shop at once and logs its completion event. HandleShowResult generates it only for a finished
 * ad, using the stored button number, and logs skip or failure otherwise.
 */
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine;

public class HOTEL_Ad_Shop : MonoBehaviour {

	public int buttonCallingAd;

  	public bool simulateAdUnavailable;
	public bool buttonIsHidden;

	[Header("Ad Views")]
	public bool adAvailable;

	[Header("References to components")]
	public RectTransform myRectTransform;
	public HOTEL_ShopController myShopController;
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
	/// State changes fire once: Reveal when an ad becomes available, Hide when it stops. Since
	/// buttonIsHidden starts false, an unavailable ad hides the button on the first frame.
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
	/// buttonCallingAd is stored first so HandleShowResult can later tell which shop to generate.
	/// Other numbers only play the sound.
	/// </summary>
	public void ShowRewardedAd (int button)
	{
		myAudioSource.Play ();
		buttonCallingAd = button;


		switch (buttonCallingAd)
		{
	
		case 1:
			myShopController.GenerateTennisShop ();
			Analytics.CustomEvent("Ad_Complete_TennisShop");
			break;

		case 2:
			myShopController.GeneratePoolShop ();
			Analytics.CustomEvent("Ad_Complete_PoolShop");
			break;

		}


    }


	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				switch(buttonCallingAd)
				{
					case 1: myShopController.GenerateTennisShop ();
							Analytics.CustomEvent("Ad_Complete_TennisShop");
							break;
					case 2: myShopController.GeneratePoolShop ();
							Analytics.CustomEvent("Ad_Complete_PoolShop");
							break;
					default:
						break;
				}
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				Analytics.CustomEvent("Ad_Skip_Shop");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				Analytics.CustomEvent("Ad_Fail_Shop");
				break;
		}
	}
	
	
}
