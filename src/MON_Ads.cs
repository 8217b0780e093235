/*
 * Drives a TV prop that offers rewarded video ads. Start copies the screen and panel objects from
 * the PERSISTENCE singleton and starts a polling loop that runs once a second. The loop turns the
 * TV's animation, particles and collider on when a "rewardedVideo" ad is ready and adsAvailable is
 * set, and off otherwise. ShowRewardedAd shows the ad with HandleShowResult as the callback, which
 * swaps Screen01 for Screen02 after a finished view and records one analytics event per outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class MON_Ads : MonoBehaviour
{
    // Screen references
    public GameObject FullScreenPanel;
    public GameObject Screen01;
    public GameObject Screen02;

    // Settings
    public bool adsAvailable;

    public Animator myAnimator;
    public SpriteRenderer mySpriteRenderer;
    public ParticleSystem myPE;
    public AudioSource mySE;
    public Sprite offScreen;
    public BoxCollider2D myCollider;

    // Store consecutive views
    public int consecutiveAdView;

    // Called at game start
    void Start()
    {
        // PERSISTENCE.instance must already exist when Start runs, and the inspector values of
        // these three fields are overwritten here.
        Screen01 = PERSISTENCE.instance.Screen01;
        Screen02 = PERSISTENCE.instance.Screen02;
        FullScreenPanel = PERSISTENCE.instance.FullScreenPanel;

        ActivateTV();
    }



    // UPDATE SCREENS
    IEnumerator UpdateScreen()
    {
        yield return new WaitForSeconds(1.0f);
        // switch TV channels when ad is loaded
        if (Advertisement.IsReady("rewardedVideo") && adsAvailable)
        {
            myAnimator.enabled = true;
            myPE.Play();
            myCollider.enabled = true;
        }
        else
        {
            myAnimator.enabled = false;
            // A disabled animator leaves whatever frame was last drawn, so the offScreen sprite is
            // set directly.
            mySpriteRenderer.sprite = offScreen;
            myPE.Stop();
            myCollider.enabled = false;
        }
        // Starting the coroutine again at the end forms a loop that rechecks the ad every second
        // for the life of the object.
        ActivateTV();
    }

    void ActivateTV()
    {
        StartCoroutine("UpdateScreen");
    }



    // CALLED BY TV
    public void ShowPanel()
    {
        FullScreenPanel.SetActive(true);
    }

    // SHOW FULLSCREEN VIDEO AD
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

        // Counted on every call, including calls where no ad was ready to show.
        consecutiveAdView++;
    }

    // CALLED WHEN AD COMPLETES
    private void HandleShowResult(ShowResult result)
    {
        // Build index of the active scene, sent as SceneIndex with each outcome event.
        var currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished view swaps the screens; skipped and failed views just log their
                // event.
                Screen01.SetActive(false);
                Screen02.SetActive(true);
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Complete_TV", new Dictionary<string, object>
                {
                    { "SceneIndex", currentScene }
                });
                break;

            case ShowResult.Skipped:
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Skip_TV", new Dictionary<string, object>
                {
                    { "SceneIndex", currentScene }
                });
                break;

            case ShowResult.Failed:
                UnityEngine.Analytics.Analytics.CustomEvent("Ad_Fail_TV", new Dictionary<string, object>
                {
                    { "SceneIndex", currentScene }
                });
                break;
        }
    }
}
