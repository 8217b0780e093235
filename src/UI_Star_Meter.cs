using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

// Play Sound when star is placed onto meter - Played in the inspector
public class UI_Star_Meter : MonoBehaviour {

    // The purpose of this Boolean is to disable the Ad view Button, so that it can't be "pressed" while the Star Meter is full.
    // This is needed because the WashingMachineButton's position interferes with the Star Meter animation when it is opening
    public bool AdbuttonDisable;

	// Star Meter control Variable
	public bool starMeterIsFull;

	// Controls whether the star on the TV angel can be collected
	public bool starAvailableForCollection;

	// The number of stars in the star meter
	[Header("Star Meter Info")]
	public int meterSize;
	public int meterCount;

	// A reference to the star object on the TV angel
	[Header("References to UI Stars on TV")]
	public GameObject BigStar;
	public GameObject TVStar;

	// A reference to the Television screens
	[Header("References to TV Screens")]
	public GameObject Screen01;
	public GameObject Screen02;
	public GameObject TV_FullScreenPanel;

	// A reference to each indiviual star in the star meter
	[Header("References to Meter Stars")]
	public GameObject Star01;
	public GameObject Star02;
	public GameObject Star03;
	public GameObject Star04;
	public GameObject Star05;
	public GameObject Star06;
	public GameObject Star07;
	public GameObject Star08;

    // A reference to the present the player opens when the star meter is full
    [Header("Reference to Present")]
    public GameObject Present;

    // Reference to the counter (when the player reaches for the house trip)
    [Header("Reference to Counter")]
    public UI_Reward_Meter RewardMeter;

    public ECON_FreeStar_Manager freeStarManager;

    // Animator component for the meter assembly
    public Animator myAnimator;

    // A reference to the Audio source component of the player model
    [Header("References SFX")]
    public AudioSource myAudioSource;

	// A Prefab containing a star
	public GameObject inGameStar;

	// The next empty star in the meter
	GameObject nextStar;

	// The original position of the Big Star asset
	Vector3 originalPositionBigStar;

    // The original position of the Present asset
    Vector3 originalPositionPresent;

    // A reference to the Canvas Game Object
    public Transform canvasTransform;

    void Awake()
    {
        originalPositionBigStar = BigStar.transform.position;
        originalPositionPresent = Present.transform.position;

        UpdateStarMeter();
        starAvailableForCollection = true;
    }
    
	// put a star in the star meter from the TV angel
	public void AddStarToMeterFromTV()
	{
		if (starAvailableForCollection)
		{
			StartCoroutine(MoveTVStarIntoMeter());
		}
	}

	// put a star in the star meter from the floor
	public void AddStarToMeterFromWorldSpace(Transform starSource)
	{
        StartCoroutine(MoveFoundStarIntoMeter(starSource));
	}

	// This just move the big star from the TV angel in to the star meter
	IEnumerator MoveTVStarIntoMeter()
	{
		// Disable Star Availability
		starAvailableForCollection = false;

		// Turn off TV Angel
		TVStar.SetActive(false);
		BigStar.SetActive(true);

		// Play fly in sound
		myAudioSource.Play();
		StartCoroutine(MoveStar(BigStar, BigStar.transform.position, nextStar.transform.position, 0.5f, true, 0.3f));

		// Wait for star to be within the meter
		yield return new WaitForSeconds(0.5f);

		nextStar.SetActive(true);
		BigStar.SetActive(false);

		BigStar.transform.position = originalPositionBigStar;

		// Move star meter forward and check for full
		meterCount++;
		UpdateStarMeter();

        if (Advertisement.IsReady("rewardedVideo") && starMeterIsFull)
        {
            // Wait for the meter animation
            yield return new WaitForSeconds(6.5f);
            starMeterIsFull = false;

            // Hide video panel
            Screen02.SetActive(false);

            // Show default screen
            TVStar.SetActive(true);
            Screen01.SetActive(true);
        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            // Hide video panel
            Screen02.SetActive(false);

            // Show default screen
            TVStar.SetActive(true);
            Screen01.SetActive(true);
        }
        else
        {
            // Hide data panel and video panel
            TV_FullScreenPanel.SetActive(false);
            Screen02.SetActive(false);

            // Show default screen
            TVStar.SetActive(true);
            Screen01.SetActive(true);
        }

        starAvailableForCollection = true;
	}

	// Move the star from a world position into the meter - this is for indefinite amount of stars outside the tv
	IEnumerator MoveFoundStarIntoMeter(Transform starSource)
	{
        // Instatiate a star clone at the new location
        Vector3 cloneInstantiationPosition = Camera.main.WorldToScreenPoint(starSource.position);
		GameObject newStar = Instantiate(inGameStar, cloneInstantiationPosition, Quaternion.identity, canvasTransform);
        newStar.transform.position = cloneInstantiationPosition;

		StartCoroutine(MoveStar(newStar, newStar.transform.position, nextStar.transform.position, 0.5f, true, 0.5f));

		// Wait
		yield return new WaitForSeconds(0.5f);

		// Add star to meter
		nextStar.SetActive(true);

		// Clean up clone
		newStar.SetActive(false);
		Destroy(newStar);

		// Update Meter
		meterCount++;
		UpdateStarMeter();
    }
    
	//General Main Scene Star Movement method - can be used by both indefinite and TV 1 of 1 angels
	public IEnumerator MoveStar(GameObject starToMove, Vector3 source, Vector3 target, float overTime, bool scaleProp, float targetScale)
	{
		float startTime = Time.time;

		if (scaleProp)
		{
			Vector3 endScale = new Vector3(targetScale, targetScale);
			while (Time.time < startTime + overTime)
			{
				starToMove.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
				starToMove.transform.localScale = Vector3.Lerp(Vector3.one, endScale, (Time.time - startTime) / overTime);
				yield return null;
			}
			starToMove.transform.position = target;
		}
		else if (!scaleProp)
		{
			while (Time.time < startTime + overTime)
			{
				starToMove.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
				yield return null;
			}
			starToMove.transform.position = target;
		}
	}

	// When a star goes into the star meter, check to see if the meter is full
	// This works with the teeth design on the meter
	void UpdateStarMeter()
	{
		if (meterCount < meterSize)
		{
			switch (meterCount)
			{
				case 0:
					nextStar = Star01;
					break;
				case 1:
					nextStar = Star02;
					break;
				case 2:
					nextStar = Star03;
					break;
				case 3:
					nextStar = Star04;
					break;
				case 4:
					nextStar = Star05;
					break;
				case 5:
					nextStar = Star06;
					break;
				case 6:
					nextStar = Star07;
					break;
				case 7:
					nextStar = Star08;
					break;
				default:
					break;
			}
		}
		else if (meterCount >= meterSize)
		{
            AdbuttonDisable = true;

            RewardMeter.UpdateRewardMeterBounce(false);
            myAnimator.SetTrigger("play");
            starMeterIsFull = true;

            Analytics.CustomEvent("StarMeter_Filled");
		}
	}

	// Star Meter Custom Events - Used in Animations
	public void DeactivateFreeStars()
	{
		freeStarManager.DeactivateAllStars();
	}
	// Star Meter Custom Events - Used in Animations
	public void ReactivateFreeStars()
	{
		freeStarManager.ActivateAllStars();
	}

    // Star Meter Custom Events - Used in Animations
    public void ReactivateFreeStarsFromAnimator()
    {
        AdbuttonDisable = false;

        RewardMeter.UpdateRewardMeterBounce(!RewardMeter.TVFullScreenPanel.activeInHierarchy);
    }

    // Star Meter Custom Events - Used in Animations
    public void ResetStarMeter()
	{
		// This is an animation event - at the end of the StarMeterMoveBack animation

		// hide all stars, reset star count and move back into screen for normal star collection process
		Star01.SetActive(false);
		Star02.SetActive(false);
		Star03.SetActive(false);
		Star04.SetActive(false);
		Star05.SetActive(false);
		Star06.SetActive(false);
		Star07.SetActive(false);
		Star08.SetActive(false);
		meterCount = 0;

		UpdateStarMeter();
		freeStarManager.UpdateFreeStarManager();

		myAnimator.SetTrigger("moveDown");
	}
    
	// Star Meter Custom Events - Used in Animations
	public void ShowRewardMeter()
	{
		RewardMeter.UpdateRewardMeter(true);
    }
}
