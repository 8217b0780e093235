/*
 * Each frame this checks whether a rewarded video is ready, unless a missing ad is being
 * simulated, and shows the button with animator triggers only while the controller still has
 * unused gift boxes. A press opens up to three of the controller's next gift boxes, checking
 * allBoxesUsed before each one. It then counts the view and resumes the free timer button's paused
 * timer. The result handler does the same for a finished ad and sends an analytics event for each
 * outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class XMAS_PresentButton_AdView : MonoBehaviour
{
    /// <summary>
    /// When set in the inspector, adAvailable stays false even with an ad ready, so the button
    /// hides as if no ad existed.
    /// </summary>
    public bool simulateAdUnavailable; // Simulate when an Ad isn't available
    /// <summary>
    /// Remembers the last trigger sent, so Reveal and Hide fire once per change rather than every
    /// frame.
    /// </summary>
    public bool buttonIsHidden; // Is the button currently hidden?

    [Header("Ad Views")]
    public bool adAvailable;
    public int AdsWatched;

    GameObject NextAvailableBox01;
    GameObject NextAvailableBox02;
    GameObject NextAvailableBox03;

    // All of the necessary references
    public RectTransform myRectTransform; // This particular prefab's rect transform
    public XMAS_Controller myXMASController; // Reference to the Controller script
    public GameObject timerButton;
    public Animator myAnimator;
    public AudioSource myAudioSource;

    // Checks if the ad is available and if the button is hidden
    private void Update()
    {
        // Polled every frame because ad readiness can change at any moment.
        if (Advertisement.IsReady("rewardedVideo") && !simulateAdUnavailable)
            adAvailable = true;
        else
            adAvailable = false;

        UpdateScreen();
    }

    // Hides or unhides the button
    private void UpdateScreen()
    {
        // Both conditions must hold to show the button. For example, with an ad ready but
        // allBoxesUsed true, Hide fires once and later frames do nothing.
        if (!myXMASController.allBoxesUsed && adAvailable)
        {
            if (buttonIsHidden) 
            {
                myAnimator.SetTrigger("Reveal");
                buttonIsHidden = false;
            }
        }
        else
        {
            if (!buttonIsHidden)
            {
                myAnimator.SetTrigger("Hide");
                buttonIsHidden = true;
            }
        }
    }

    // Shows up to three very special gifts
    public void ShowRewardedAd()
    {
        myAudioSource.Play();
        
        // allBoxesUsed is read again before each box because opening one can use up the last. With
        // one box left, the first block opens it and the next two are skipped.
        XMAS_Controller controller1 = FindObjectOfType<XMAS_Controller>();
        if (!controller1.allBoxesUsed)
        {
            NextAvailableBox01 = myXMASController.ReturnNextAvailableGiftBox();
            NextAvailableBox01.GetComponent<XMAS_Present>().RevealGiftBox(true);
            // Calling UpdateScreen here hides the button in the same press once the boxes run out,
            // instead of on the next frame.
            UpdateScreen();
        }

        XMAS_Controller controller2 = FindObjectOfType<XMAS_Controller>();
        if (!controller2.allBoxesUsed)
        {
            NextAvailableBox02 = myXMASController.ReturnNextAvailableGiftBox();
            NextAvailableBox02.GetComponent<XMAS_Present>().RevealGiftBox(true);
            UpdateScreen();
        }

        XMAS_Controller controller3 = FindObjectOfType<XMAS_Controller>();
        if (!controller3.allBoxesUsed)
        {
            NextAvailableBox03 = myXMASController.ReturnNextAvailableGiftBox();
            NextAvailableBox03.GetComponent<XMAS_Present>().RevealGiftBox(true);
            UpdateScreen();
        }

        // Counted even when fewer than three boxes, or none, were opened.
        AdsWatched += 1;
        // Resumes the timer only if it is running and paused; otherwise the call changes nothing.
        timerButton.GetComponent<XMAS_PresentButton_Free>().PauseTimer(false);
    }

    // Checks if the player witnessed till the very end
    void HandleShowResult(ShowResult result)
    {
        // Only a finished ad grants boxes; skipped and failed results just log and send analytics.
        switch (result)
        {
            case ShowResult.Finished:

                XMAS_Controller controller1 = FindObjectOfType<XMAS_Controller>();
                if (!controller1.allBoxesUsed)
                {
                    NextAvailableBox01 = myXMASController.ReturnNextAvailableGiftBox();
                    NextAvailableBox01.GetComponent<XMAS_Present>().RevealGiftBox(true);
                    UpdateScreen();
                }

                XMAS_Controller controller2 = FindObjectOfType<XMAS_Controller>();
                if (!controller2.allBoxesUsed)
                {
                    NextAvailableBox02 = myXMASController.ReturnNextAvailableGiftBox();
                    NextAvailableBox02.GetComponent<XMAS_Present>().RevealGiftBox(true);
                    UpdateScreen();
                }

                XMAS_Controller controller3 = FindObjectOfType<XMAS_Controller>();
                if (!controller3.allBoxesUsed)
                {
                    NextAvailableBox03 = myXMASController.ReturnNextAvailableGiftBox();
                    NextAvailableBox03.GetComponent<XMAS_Present>().RevealGiftBox(true);
                    UpdateScreen();
                }

                AdsWatched++;
                timerButton.GetComponent<XMAS_PresentButton_Free>().PauseTimer(false);
                Analytics.CustomEvent("Ad_Complete_XmasButton");

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                Analytics.CustomEvent("Ad_Skip_XmasButton");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                Analytics.CustomEvent("Ad_Fail_XmasButton");
                break;
        }
    }
}
