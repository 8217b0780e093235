/*
 * Button that changes scene. A press logs an analytics event with the target index and plays a
 * sound. It then raises the shared loading curtain, pauses all audio and loads SceneIndex after
 * half a second. Start unpauses audio and lowers the curtain, unless the reward meter has flagged
 * its own scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Analytics;

public class UI_SceneChange : MonoBehaviour {

    public enum ElevatorDirection
    {
        up,
        down
    }

    public int SceneIndex;
    public AudioSource myAudioSource;
    public GameObject LoadingCurtain;
    public ENV_Elevator Elevator;
    public ElevatorDirection ButtonDirection;


    void Start()
    {
        // The inspector value is replaced with the persistent curtain, so the curtain stays the
        // same object across scene loads.
        LoadingCurtain = PERSISTENCE.instance.LoadingCurtain;

        AudioListener.pause = false;
        // While the reward meter flags its own scene change, the curtain is left up, and that
        // transition clears its own loading panel later.
        if (!PERSISTENCE.instance.myRewardMeter.rewardMeterIsChangingScene)
        {
            LoadingCurtain.SetActive(false);
        }
    }

    /// <summary>
    /// Elevator path: this only asks ENV_Elevator to close its doors in this button's direction; no
    /// scene is loaded here.
    /// </summary>
    public void ChangeSceneWithElevator()
    {
        Elevator.CloseDoors(ButtonDirection);
    }

    public void ChangeScene()
    {
        Analytics.CustomEvent("SceneChange", new Dictionary<string, object>
        {
            { "SceneIndex", SceneIndex }
        });

        myAudioSource.Play();
        StartCoroutine(LoadNewScene());
    }

    IEnumerator LoadNewScene()
    {
        LoadingCurtain.SetActive(true);
        AudioListener.pause = true;
        // The half-second wait lets the curtain cover the screen before SceneIndex loads.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(SceneIndex);
    }



}
