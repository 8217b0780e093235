/*
 * TV that shows a rewarded ad. Each frame it polls ad readiness and sets the sprite to the on or
 * off image. A tap shows the ad only if one is ready. The result callback only logs the outcome
 * and sends a matching analytics event; no reward is granted here.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class XMAS_TV : MonoBehaviour {

    public SpriteRenderer mySpriteRenderer;

    public Sprite tvOn;
    public Sprite tvOff;

    public bool adAvailable;

    // Update is called once per frame
    void Update()
    {
        if (Advertisement.IsReady("rewardedVideo"))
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
    /// The sprite is reassigned every frame even when unchanged, with no edge detection like the
    /// washing machine button's.
    /// </summary>
    void UpdateScreen()
    {
        if (adAvailable)
        {
            // show on
            mySpriteRenderer.sprite = tvOn;
        }
        else
        {
            // show off
            mySpriteRenderer.sprite = tvOff;
        }
    }

    public void ShowRewardedAd()
    {
        // Readiness is checked again at tap time, so a tap with no ad ready does nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            // Saving results to Unity Analytics
            Analytics.CustomEvent("Ad_Start_TV");
        }
    }

    /// <summary>
    /// Each outcome writes a console log and sends its own event; no state on the TV changes.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                // Saving results to Unity Analytics
                Analytics.CustomEvent("Ad_Complete_TV");

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                
                // Saving results to Unity Analytics
                Analytics.CustomEvent("Ad_Skip_TV");

                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                // Saving results to Unity Analytics
                Analytics.CustomEvent("Ad_Fail_TV");

                break;
        }
    }
}
