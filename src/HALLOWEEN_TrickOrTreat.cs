/*
 * Runs a trick-or-treat visit. The button rings the bell, waits two seconds, opens the door and
 * spawns candy linked back to this house. CandyCollected darkens the windows, closes the door and
 * starts a radial timer. After twenty seconds it restores the button and the lights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HALLOWEEN_TrickOrTreat : MonoBehaviour {
	
	[Header("References to Components")]
	public Button myButton;
	public AudioSource doorbellSound;
	public AudioSource childrenSound;
	public ParticleSystem myPE;
	public Transform candyPosition;

	[Header("References to Game Objects")]
	public GameObject FrontDoor;
	public GameObject candy;
	public SpriteRenderer leftWindow;
	public SpriteRenderer rightWindow;

	[Header("Colours of Windows")]
	public Color lightsOn;
	public Color lightsOff;

	[Header("Timer Game Objects")]
	public bool timerRunning;
	public GameObject UnclickedButton;
	public GameObject RadialTimer;
	public GameObject LoadingBar;
	public float currentAmount;
	public float speed;
	public AudioSource myAudioSource;


	public void TrickOrTreat () { 

		StartCoroutine(RingDoorbell());

	}

	IEnumerator RingDoorbell () {

		doorbellSound.Play (); 
		// The button stays disabled until HideButton finishes its twenty-second wait.
		myButton.interactable = false;
		yield return new WaitForSeconds (2f);
		childrenSound.Play (); 
		FrontDoor.SetActive (false);
		myPE.Play (); 
		GameObject newCandy = Instantiate(candy, candyPosition.position, Quaternion.identity);
		// The candy keeps this house so it can report back to it.
		newCandy.GetComponent<HALLOWEEN_Candy>().myHouse = this;

	}

	public void CandyCollected () { 

		StartCoroutine (HideButton ());

	}

	IEnumerator HideButton () {

		leftWindow.color = lightsOff;
   		rightWindow.color = lightsOff;
		FrontDoor.SetActive (true);
		ShowTimer (true);
		// This fixed wait runs apart from the radial timer, whose length is 100 divided by speed.
		// For example, speed 5 fills the bar in the same twenty seconds.
		yield return new WaitForSeconds (20f);
		myButton.interactable = true;
     	leftWindow.color = lightsOn;
   		rightWindow.color = lightsOn;


	}


	/// <summary>
	/// Passing true swaps the idle button for the radial timer and starts filling it. Passing false
	/// only swaps the visuals back.
	/// </summary>
	public void ShowTimer(bool hasBeenPressed){
		UnclickedButton.SetActive(!hasBeenPressed);
		RadialTimer.SetActive(hasBeenPressed);
		if(hasBeenPressed)
			StartCoroutine(TriggerTimer());

	}

	/// <summary>
	/// Adds speed per second to currentAmount until it reaches 100, then shows the idle button
	/// again and resets the amount to 0.
	/// </summary>
	public IEnumerator TriggerTimer(){
		while(currentAmount < 100f){
			currentAmount += speed * Time.deltaTime;
			LoadingBar.GetComponent<Image> ().fillAmount = currentAmount/100;
			timerRunning = true;
			yield return null;
		}
		RadialTimer.SetActive(false);
		UnclickedButton.SetActive(true);
		currentAmount= 0;
		timerRunning = false;
	}

}
