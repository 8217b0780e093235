/*
 * Rewarded-ad button on the washing machine. Each frame it checks ad readiness, a simulation flag
 * and the star meter's AdbuttonDisable, and fires Reveal or Hide only when that state changes. A
 * press hides the button, activates the door, waits two seconds and shows the ad. A finished ad
 * activates the door again, washes the props, flies a star into the meter and reveals the button.
 * Any other result activates the door and flags the button hidden, so a later Update can reveal
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class VILL_WashingMachineButton_AdView : MonoBehaviour {

	public UI_Star_Meter myStarMeter;
    public bool simulateAdUnavailable;
	public bool buttonIsHidden;
    public Button myButton;
    [Header("Ad Views")]
	public bool adAvailable;
	public int AdsWatched;
    public RectTransform myRectTransform;
    public MACHINE_Container myWashingMachineContainer;
    public ENV_Door MyWashingMachineDoor;
    public GameObject timerButton;
    public Animator myAnimator;
    public AudioSource myAudioSource;
    public AudioSource ButtonAudioSource;

    // Use this for initialization
    void Start ()
    {
		myStarMeter = PERSISTENCE.instance.myStarMeter;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // AdbuttonDisable is set by the star meter when it fills and cleared by its animation
        // event, so the button hides while the meter animates.
        if (Advertisement.IsReady("rewardedVideo") && !simulateAdUnavailable && !PERSISTENCE.instance.myStarMeter.AdbuttonDisable)
        {
            adAvailable = true;
        }
        else
        {
            adAvailable = false;
        }

        UpdateScreen();
    }

    void UpdateScreen()
    {
        // buttonIsHidden makes each trigger fire once per change of state, not every frame.
        if (adAvailable)
        {
            // show on
            if (buttonIsHidden)
            {
                myAnimator.SetTrigger("Reveal");
                myButton.interactable = true;
                buttonIsHidden = false;
            }
        }
        else
        {
            // show off
            if (!buttonIsHidden)
            {
                myAnimator.SetTrigger("Hide");
                myButton.interactable = false;
                buttonIsHidden = true;
            }
        }
    }

    public void ShowRewardedAd()
    {
        StartCoroutine(ShowRewardedAdCoroutine());
    }

    public IEnumerator ShowRewardedAdCoroutine()
    {
        // Locked first so a second press can't start another coroutine during the door wait.
        myButton.interactable = false;
        myAnimator.SetTrigger("Hide");
        myAudioSource.Play();

        MyWashingMachineDoor.ActivateDoor();

        // Wait Time for Door to Open
        yield return new WaitForSeconds(2f);

        // Readiness is checked again after the two-second wait, since it may have changed after
        // the press.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            // Saving results to Unity Analytics
            Analytics.CustomEvent("Ad_Start_WashingMachineButton");
        }
        else
        {
            // The door is activated again, and the flag is set to match the Hide already fired on
            // press, so the next Update with an ad ready fires Reveal.
            MyWashingMachineDoor.ActivateDoor();
            buttonIsHidden = true;
        }
    }

    /// <summary>
    /// Called by the ads SDK when the ad ends; only Finished grants the reward.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                StartCoroutine(HandleShowResultCoroutine());

                // Saving results to Unity Analytics
                Analytics.CustomEvent("Ad_Complete_WashingMachineButton");

                break;
            // Skipped and Failed leave the door and button just like the not-ready path, with no
            // reward.
            case ShowResult.Skipped:
                MyWashingMachineDoor.ActivateDoor();
                buttonIsHidden = true;

                // Saving results to Unity Analytics
                Analytics.CustomEvent("Ad_Skip_WashingMachineButton");

                break;
            case ShowResult.Failed:
                MyWashingMachineDoor.ActivateDoor();
                buttonIsHidden = true;

                // Saving results to Unity Analytics
                Analytics.CustomEvent("Ad_Fail_WashingMachineButton");
                break;
        }
    }

    public IEnumerator HandleShowResultCoroutine()
    {
        // A second two-second wait comes before the reward plays out.
        yield return new WaitForSeconds(2f);
        MyWashingMachineDoor.ActivateDoor();

        myWashingMachineContainer.WashProps();

        // The star flies from the door's screen position into the meter's next slot.
        myStarMeter.AddStarToMeterFromWorldSpace(MyWashingMachineDoor.transform);

        ButtonAudioSource.Play();

        // Revealed here directly; buttonIsHidden stayed false since the press, so Update won't
        // fire Reveal again.
        myButton.interactable = true;

        myAnimator.SetTrigger("Reveal");
    }
}
