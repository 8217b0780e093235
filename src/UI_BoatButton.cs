/*
 * Sends the player to scene 1. A press shows the star meter again and takes one off the reward
 * meter. It then locks the button and raises the loading curtain. After one second it restarts the
 * reward meter's bounce and loads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_BoatButton : MonoBehaviour {

    public Button myButton;
    
    public void ReturnToHotel()
    {
        StartCoroutine(ChangeSceneForHotel());
    }
    IEnumerator ChangeSceneForHotel()
    {
        PERSISTENCE.instance.myStarMeter.gameObject.SetActive(true);
        PERSISTENCE.instance.myRewardMeter.UpdateRewardMeter(false);
        // Locked at once so the button can't start a second coroutine during the one-second wait.
        myButton.interactable = false;

        PERSISTENCE.instance.LoadingCurtain.SetActive(true);

        yield return new WaitForSeconds(1f);

        // Restarts the bounce and re-enables the meter's button, but only while the reward meter
        // is still visible.
        PERSISTENCE.instance.myRewardMeter.UpdateRewardMeterBounce(true);

        PERSISTENCE.instance.CDButton.SetActive(true);
        SceneManager.LoadScene(1);
    }
}
