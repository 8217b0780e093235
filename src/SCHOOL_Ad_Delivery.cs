/*
 * Shows or hides the rewarded-ad button for food delivery by polling each frame whether an ad can
 * be offered, and passes the reward to the delivery controller. ShowRewardedAd plays a sound and
 * calls TriggerFoodDelivery at once. HandleShowResult triggers the same delivery only for a
 * finished ad and reports an analytics event for each outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SCHOOL_Ad_Delivery : MonoBehaviour
{
    public bool simulateAdUnavailable = false;
    public bool buttonIsHidden;

    [Header("Ad Views")]
    public bool adAvailable = false;

    [Header("References to components")]
    public RectTransform myRectTransform;
    public SCHOOL_DeliveryController myController;
    public Animator myAnimator;
    public AudioSource myAudioSource;
    public Button myButton;

    void Update()
    {

        // Any one of these makes the ad unavailable: a placement that is not ready, the simulation
        // flag, or the star meter's AdbuttonDisable.
        if (Advertisement.IsReady("rewardedVideo") && simulateAdUnavailable == false && PERSISTENCE.instance.myStarMeter.AdbuttonDisable == false)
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
    /// Acts only when availability changes. buttonIsHidden holds the last state shown, so each
    /// animator trigger is sent once per transition.
    /// </summary>
    void UpdateScreen()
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


    public void ShowRewardedAd()
    {
        myAudioSource.Play();
        myController.TriggerFoodDelivery();
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                myController.TriggerFoodDelivery();
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Complete_FoodDelivery");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Skip_FoodDelivery");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Fail_FoodDelivery");
                break;
        }
    }




}
