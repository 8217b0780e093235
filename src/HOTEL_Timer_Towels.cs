/*
 * Runs a press-to-start timer that fills a loading bar and then spawns towels.
 * TimerButtonPressed(true) hides the unclicked button, shows the radial timer and starts
 * TriggerTimer, and PauseTimer stops and resumes that coroutine. When progress reaches 100, every
 * prefab in Towels is cloned under the props parent and recorded in allProps. Then the button
 * comes back and progress returns to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class HOTEL_Timer_Towels : MonoBehaviour {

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
	public List<GameObject> Towels;

	private void Start() {

		propsParent = PERSISTENCE.instance.PropsParent;

	}


	/// <summary>
	/// Called with false at completion, where it only swaps the button and the radial timer back.
	/// </summary>
	public void TimerButtonPressed (bool hasBeenPressed) {
		UnclickedButton.SetActive (!hasBeenPressed);
		RadialTimer.SetActive (hasBeenPressed);

		if (hasBeenPressed) {

			Analytics.CustomEvent ("Start_TimerButton_Towels");

			myAudioSource.Play ();
			StartCoroutine (TriggerTimer ());

			runTimer = hasBeenPressed;
		}
	}

	/// <summary>
	/// A pause keeps the progress, and the coroutine exits at its next frame; unpausing starts a
	/// new coroutine from the same amount. Calls before the first frame of running change nothing.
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
			// speed is percent per second, so a speed of 10 fills the bar in 10 seconds.
			currentAmount += speed * Time.deltaTime;

			LoadingBar.GetComponent<Image> ().fillAmount = currentAmount / 100;

			timerRunning = true;
			yield return null;
		}

		// Skipped when the loop stopped for a pause, so the towels are served only once the bar is
		// full.
		if (!timerPaused) {
			RadialTimer.SetActive (false);

			ServeTowels ();

			TimerButtonPressed (false);


			Analytics.CustomEvent ("Complete_TimerButton_Towels");

			currentAmount = 0;
			timerRunning = false;
		}

	}

	private void ServeTowels() {

		foreach(GameObject prefab in Towels) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}
		myPE.Play ();
		mySE.Play ();
	}
}
