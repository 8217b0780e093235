/*
 * Shows an ATM ad button whose state follows ad readiness each frame. Update works out
 * availability, and UpdateScreen changes visuals only when that differs from the button's current
 * state. The reward spawns the money props, plays effects and adds a star from starSource.
 * ShowRewardAd grants the reward at once, while HandleShowResult grants it only for a finished ad
 * and logs analytics for each result.
 */
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine;

public class HOTEL_Ad_ATM : MonoBehaviour {

	[Header("Money props to be cloned")]
	public List<GameObject> moneyProps;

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


    private void Start () {
		
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

    }

	void Update () { 
           
		// The button counts as available only when a rewarded video is ready, the local override
		// is off and the star meter has not disabled ad buttons.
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
	/// buttonIsHidden makes this run once per change rather than every frame. Because it starts
	/// false, an unavailable ad on the first frame hides the button, while an available one leaves
	/// the scene's setup untouched.
	/// </summary>
	void UpdateScreen () {

		if (adAvailable == true) {
			if(buttonIsHidden == true) 
				{
					myAnimator.enabled = true; 
					myPESparkles.Play ();
					myCollider.enabled = true;		
					buttonIsHidden = false;
				}
		} else {
			if(buttonIsHidden == false) 
				{
					myAnimator.enabled = false; 
					// With the animator off, the sprite is set by hand to the off-screen image.
					mySpriteRenderer.sprite = offScreen;
					myPESparkles.Stop();
					myCollider.enabled = false;
					buttonIsHidden = true;
				}
			}
		}       

	public void ShowRewardAd()
	{
		MoneyMoneyMoney ();
	}
		
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				MoneyMoneyMoney ();
				Analytics.CustomEvent("Ad_Complete_Computer_School");
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				Analytics.CustomEvent("Ad_Skip_Computer_School");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				Analytics.CustomEvent("Ad_Fail_Computer_School");
				break;
		}
	}

	void MoneyMoneyMoney () {

		foreach (GameObject prop in moneyProps)
		{
			// Clones keep their prefab positions and are registered and parented like other props.
			GameObject newProp = Instantiate(prop);
			PERSIST_PROPS.instance.allProps.Add(newProp);
			newProp.transform.parent = propsParent;
		}	
		
		myPE.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace (starSource);

	}

}
