/*
 * Shows or hides an ad button for the afternoon tea tables. Every frame it checks three things:
 * the rewarded video placement is ready, simulateAdUnavailable is off, and the star meter has not
 * disabled ad buttons. It then plays the Reveal or Hide trigger only when that state changes.
 * ShowRewardedAd plays a sound and calls the tea controller's serve method for table 1 or 2.
 * HandleShowResult maps the outcome of an ad to the same serve calls and to analytics events.
 */
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class XMAS_OvenButton_AdView : MonoBehaviour
{
    public int buttonCallingAd;
    public bool simulateAdUnavailable;
    public bool buttonIsHidden;
    public Button myButton;

    [Header("Ad Views")]
    public bool adAvailable;
    public int AdsWatched;
    public RectTransform myRectTransform;

    public HOTEL_AfternoonTeaController myAfternoonTeaController;

    public GameObject timerButton;
    public Animator myAnimator;
    public AudioSource myAudioSource;

    private void Update()
    {
        // PERSISTENCE.instance must exist, because this check dereferences it every frame.
        if (Advertisement.IsReady("rewardedVideo")==true && simulateAdUnavailable == false && PERSISTENCE.instance.myStarMeter.AdbuttonDisable != true)
        {
            adAvailable = true;
        }
        else
        {
            adAvailable = false;
        }
        UpdateScreen();
    }

    /// <summary>
    /// buttonIsHidden makes each animator trigger fire once per change rather than every frame.
    /// </summary>
    private void UpdateScreen()
    {
        if (adAvailable == true)
        {
            if (buttonIsHidden == true)
            {
                myAnimator.SetTrigger("Reveal");
                myButton.interactable = true;
                buttonIsHidden = false;
            }
        }
        else
        {
            if (buttonIsHidden == false)
            {
                myAnimator.SetTrigger("Hide");
                myButton.interactable = false;
                buttonIsHidden = true;
            }
        }

    }

    public void ShowRewardedAd(int button)
        {
        myAudioSource.Play();
        // Stored so that HandleShowResult knows which table to serve.
        buttonCallingAd = button;
        switch (buttonCallingAd)
            {
                case 1:
                    myAfternoonTeaController.ServeDinnerTable01();
                    break;
                case 2:
                    myAfternoonTeaController.ServeDinnerTable02();
                    break;
                default:
                    break;
            }
        }
    /// <summary>
    /// Only a Finished ad serves a table; Skipped and Failed just log and send an analytics event.
    /// Any button number other than 1 or 2 serves nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
    switch (result)
    {
        case ShowResult.Finished:
            switch (buttonCallingAd)
            {
                case 1:
                    myAfternoonTeaController.ServeDinnerTable01();
                    break;
                case 2:
                    myAfternoonTeaController.ServeDinnerTable02();
                    break;
                default:
                    break;
            }
            Analytics.CustomEvent("Ad_Complete_AfternoonTeaButton");
            break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            Analytics.CustomEvent("Ad_Skip_AfternoonTeaButton");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            Analytics.CustomEvent("Ad_Fail_AfternoonTeaButton");
            break;
    }
}
}
