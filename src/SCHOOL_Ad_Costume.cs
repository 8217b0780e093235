/*
 * Shows or hides the rewarded-ad button for costumes and passes the reward to the costume
 * controller. Update polls ad availability every frame and UpdateScreen acts only when that state
 * changes. ShowRewardedAd plays a sound and calls GenerateCostumes at once. HandleShowResult
 * grants the same reward only for a finished ad and reports an analytics event for each outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SCHOOL_Ad_Costume : MonoBehaviour
{
    public bool simulateAdUnavailable = false;
    /// <summary>
    /// Records the state the animator last showed, so Reveal and Hide each fire once per change and
    /// not on every frame.
    /// </summary>
    public bool buttonIsHidden;

    [Header("Ad Views")]
    public bool adAvailable = false;

    [Header("References to components")]
    public RectTransform myRectTransform;
    public SCHOOL_CostumeController myCostumeController;
    public Animator myAnimator;
    public AudioSource myAudioSource;
    public Button myButton;

    void Update()
    {

        // All three conditions must hold: the "rewardedVideo" placement is ready, the simulation
        // flag is off, and the shared star meter's AdbuttonDisable is false.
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
            // If buttonIsHidden starts false while no ad is ready, the first frame fires Hide and
            // sets it true. Later frames skip this branch until an ad becomes ready.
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
        myCostumeController.GenerateCostumes();
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                myCostumeController.GenerateCostumes();

                // The event is chosen by the active scene's build index. Index 1, 2 and 3 send the
                // Gym, Lab and House events, and any other index sends nothing.
                switch (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex)
                {
                    case 1:
                        UnityEngine.Analytics.Analytics.CustomEvent("Ad_Complete_Costumes_Gym");
                        break;

                    case 2:
                        UnityEngine.Analytics.Analytics.CustomEvent("Ad_Complete_Costumes_Lab");
                        break;

                    case 3:
                        UnityEngine.Analytics.Analytics.CustomEvent("Ad_Complete_Costumes_House");
                        break;
                    default:
                        break;
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Skip_Costumes");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Fail_Costumes");
                break;
        }
    }




}
