using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Reward_Meter : MonoBehaviour {

    public bool rewardMeterIsChangingScene;

    public GameObject LoadingPanel;
    public Camera mainCamera;
    public Animator DeliveryManAnimator;

    // Reward Meter Animation Controller 1
    public GameObject TVFullScreenPanel;
    public Animator myAnimator; // Control this meter's animations

    public int rewardCounter;

    // Counter Display
    [Header("Reference to Counter")]
    public Text RewardMeterText;

    // Reward Meter Animation Controller 2
    public Animator myRewardMeterAnimator;
    public bool rewardMeterVisible;

    // Ref to main counter button
    public Button myButton;

    // Control the star meter
    public UI_Star_Meter myStarMeter;

    public void UpdateRewardMeterBounce(bool startBouncing)
    {
        if (rewardMeterVisible)
        {
            if (startBouncing)
            {
                myAnimator.SetTrigger("startlooping");
                myButton.interactable = true;
            }
            else
            {
                myAnimator.SetTrigger("stoplooping");
                myButton.interactable = false;
            }
        }
    }
    
    public void TriggerRewardDelivery()
    {
        if (Camera_Controller.instance.drawerIsOpen)
        {
            Camera_Controller.instance.CloseCDInOneFrame();
        }

        if (SceneManager.GetActiveScene().buildIndex != 1)
        {
            StartCoroutine(ChangeSceneForRewardMeter());
        }
        else
        {
            StartCoroutine(MoveCameraToFrontDoor());

            // This is disabled here, so that the camera moves back down for a smoother transition
            myButton.interactable = false;
            DeliveryManAnimator.SetTrigger("OpenDoor");
            UpdateRewardMeter(false);
        }
    }

    public void TriggerTripToIsland()
    {
        if (Camera_Controller.instance.drawerIsOpen)
        {
            Camera_Controller.instance.CloseCDInOneFrame();
        }

        StartCoroutine(ChangeSceneForIsland());
    }

    IEnumerator ChangeSceneForIsland()
    {
        // Hide these while we change scenes
        myStarMeter.gameObject.SetActive(false);
        PERSISTENCE.instance.CDButton.SetActive(false);
        PERSISTENCE.instance.SceneChangeButton.SetActive(false);

        rewardMeterIsChangingScene = true;

        SceneManager.LoadScene(3);
        LoadingPanel.SetActive(true);

        yield return new WaitForSeconds(1f);

        // This still has to be disabled here, so that the camera moves back down for a smoother transition
        myButton.interactable = false;

        // Hide the reward meter until the change scene is finished, so that it doesn't incorrectly intercept the hovered mouse from showing up on pressdown
        myRewardMeterAnimator.SetTrigger("hide");

        yield return new WaitForSeconds(2f);

        LoadingPanel.SetActive(false);
        rewardMeterIsChangingScene = false;
    }

    IEnumerator ChangeSceneForRewardMeter()
    {
        rewardMeterIsChangingScene = true;

        SceneManager.LoadScene(1);
        LoadingPanel.SetActive(true);

        yield return new WaitForSeconds(1f);

        StartCoroutine(MoveCameraToFrontDoor());

        // This is disabled here, so that the camera moves back down for a smoother transition
        myButton.interactable = false;

        DeliveryManAnimator.SetTrigger("OpenDoor");
        UpdateRewardMeter(false);
    }

    IEnumerator MoveCameraToFrontDoor()
    {
        LoadingPanel.SetActive(true);

        mainCamera.transform.position = new Vector3(50, 0, -50);

        yield return new WaitForSeconds(2f);

        LoadingPanel.SetActive(false);
        rewardMeterIsChangingScene = false;
    }

    // Counter Controller
    public void UpdateRewardMeter(bool addToMeter)
    {
        if (addToMeter)
        {
            if (!rewardMeterVisible)
            {
                myRewardMeterAnimator.SetTrigger("show");
                rewardMeterVisible = true;
            }
            rewardCounter++;
            RewardMeterText.text = rewardCounter.ToString();
        }
        else
        {
            rewardCounter--;
            RewardMeterText.text = rewardCounter.ToString();
            if (rewardCounter <= 0)
            {
                rewardMeterVisible = false;
            }
            else if (rewardCounter >= 1 && rewardMeterVisible)
            {
                myRewardMeterAnimator.SetTrigger("show");
                myAnimator.SetTrigger("startlooping");
            }
        }
    }

    public void ReactivateButton()
    {
        myButton.interactable = true;
    }
}
