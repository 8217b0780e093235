/*
 * Runs a press-to-start timer that fills a loading bar and then serves a set of sandwiches.
 * TimerButtonPressed(true) swaps the unclicked button for the radial timer and starts
 * TriggerTimer, and PauseTimer stops and resumes that coroutine. At 100, every prefab in
 * Sandwiches is cloned, registered in PERSIST_PROPS.instance.allProps and parented under the props
 * parent. Then the button is restored and progress is reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class HOTEL_Timer_Restaurant : MonoBehaviour {

	public bool timerPaused;
	public bool timerRunning;

	public bool buttonIsHidden;

	[Header ("References to GO")]
	public GameObject UnclickedButton;
	public GameObject RadialTimer;
	public GameObject LoadingBar;

	public float currentAmount;
	public float speed;

	public bool runTimer;

	private GameObject nextBox;


	[Header ("References to Components")]
	public Animator myAnimator;
	public AudioSource myAudioSource;

	public Transform propsParent;
	public ParticleSystem myPE;
	public AudioSource mySE;

	[Header ("Sandwiches to be cloned")]
	public List<GameObject> Sandwiches;

	private void Start() {

		propsParent = PERSISTENCE.instance.PropsParent;

	}


	/// <summary>
	/// False only swaps the visuals back; the coroutine is not touched.
	/// </summary>
	public void TimerButtonPressed (bool hasBeenPressed) {
		UnclickedButton.SetActive (!hasBeenPressed);
		RadialTimer.SetActive (hasBeenPressed);

		if (hasBeenPressed) {

			Analytics.CustomEvent ("Start_TimerButton_Sandwiches");

			myAudioSource.Play ();
			StartCoroutine (TriggerTimer ());

			runTimer = hasBeenPressed;
		}
	}

	/// <summary>
	/// Pausing lets the loop exit at its next frame with currentAmount kept; resuming starts a new
	/// coroutine that carries on from there. Both are ignored until the timer has run for at least
	/// one frame.
	/// </summary>
	public void PauseTimer(bool pause) {
		if(pause) {
			if(timerRunning) {
				timerPaused = true;
			}
		} else if (timerRunning) {
			timerPaused = false;
			StartCoroutine (TriggerTimer ());
		}
	}

	public IEnumerator TriggerTimer () {

		while (currentAmount < 100 && !timerPaused) {
			// Progress grows by speed per second; at a speed of 25 the bar is full after 4
			// seconds.
			currentAmount += speed * Time.deltaTime;

			LoadingBar.GetComponent<Image> ().fillAmount = currentAmount / 100;

			timerRunning = true;
			yield return null;
		}

		// Not reached after a pause, so a paused timer neither serves nor resets.
		if (!timerPaused) {
			RadialTimer.SetActive (false);

			ServeSandwiches ();

			TimerButtonPressed (false);


			Analytics.CustomEvent ("Complete_TimerButton_Sandwiches");

			currentAmount = 0;
			timerRunning = false;
		}

	}

	private void ServeSandwiches() {

		foreach(GameObject prefab in Sandwiches) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}
		myPE.Play ();
		mySE.Play ();
	}
}
