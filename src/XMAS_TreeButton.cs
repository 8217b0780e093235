/*
 * Each frame the tree's sprite is shown only while a rewarded video is ready. A press increments
 * AdsWatched directly. The result handler increments it again for a finished ad and sends
 * analytics events with the same names the present button uses.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class XMAS_TreeButton : MonoBehaviour
{
    [Header("AdsWatched")]
    public int AdsWatched;

    public XMAS_Portrait MyPortrait;
    public bool adAvailable;

    public SpriteRenderer mySpriteRenderer;

    // Checks if the ad is available and if the button is hidden
    private void Update()
    {
        if (Advertisement.IsReady("rewardedVideo"))
            adAvailable = true;
        else
            adAvailable = false;

        UpdateScreen();
    }

    // Hides or unhides the button
    private void UpdateScreen()
    {
        // Only the sprite renderer is toggled, so the object and its other components stay active.
        if (adAvailable)
            mySpriteRenderer.enabled = true;
        else
            mySpriteRenderer.enabled = false;
    }

    public void PressButton()
    {
        ShowRewardedAd();
    }

    // Shows an extra Christmas gift
    public void ShowRewardedAd()
    {
       // Counts the press itself, with no ad result involved.
       AdsWatched++;
       MyPortrait.UpdateFrame(AdsWatched);
    }

    // Checks if the player witnessed till the very end
    void HandleShowResult(ShowResult result)
    {
        // Only a finished ad adds to the count; skipped and failed results just log and report.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                AdsWatched++;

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
