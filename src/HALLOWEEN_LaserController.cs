/*
 * Runs a timed laser-beam event. GenerateLaserBeam turns on the light, effects and sounds, adds a
 * star and flags the ad button unavailable. It then starts TriggerTimer, which fills a loading bar
 * and undoes all of that when the bar is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;	
using UnityEngine;

public class HALLOWEEN_LaserController : MonoBehaviour {
	
	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public AudioSource mySE;
	public ParticleSystem PEStars;
	public GameObject LaserLight;
	public AudioSource SEAlien;

	[Header("Ad Button")]
	public HALLOWEEN_Ad_LaserBeam LaserAdButton;

	[Header("Timer Game Objects")]
	public GameObject RadialTimer;
	public GameObject LoadingBar;

	[Header("Timer Settings")]
	public bool timerRunning;
	public float currentAmount;
	public float speed;

	private void Start () {
		
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

	}


	public void GenerateLaserBeam () {  

		LaserLight.SetActive(true);
		myPE01.Play ();
		mySE.Play ();
		PEStars.Play ();
		SEAlien.Play ();
		myStarMeter.AddStarToMeterFromWorldSpace (myPE01.transform);
		LaserAdButton.simulateAdUnavailable = true;
		RadialTimer.SetActive(true);
		StartCoroutine(TriggerTimer());

	}

	/// <summary>
	/// currentAmount grows by speed per second up to 100, so speed 10 gives roughly ten seconds. It
	/// is reset to 0 at the end so the next run starts empty.
	/// </summary>
	public IEnumerator TriggerTimer(){
		while(currentAmount < 100f){
			currentAmount += speed * Time.deltaTime;
			LoadingBar.GetComponent<Image> ().fillAmount = currentAmount/100;
			timerRunning = true;
			yield return null;
		}
		RadialTimer.SetActive(false);
		// The ad button stays flagged unavailable until this point.
		LaserAdButton.simulateAdUnavailable = false;
		currentAmount= 0;
		timerRunning = false;
		LaserLight.SetActive(false);
		PEStars.Stop ();
		SEAlien.Stop ();
	}

}
