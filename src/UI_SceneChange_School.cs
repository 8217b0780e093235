/*
 * Switches between scenes by build index. A press plays a sound, raises the shared curtain and
 * closes the camera drawer if it is open. It then pauses audio and, after half a second, picks the
 * target scene from the current scene. Start mirrors UI_SceneChange: it unpauses audio and lowers
 * the curtain unless the reward meter is mid-transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class UI_SceneChange_School : MonoBehaviour {

    public AudioSource myAudioSource;
    public GameObject LoadingCurtain;

    void Start()
    {
        LoadingCurtain = PERSISTENCE.instance.LoadingCurtain;

        AudioListener.pause = false;
        if (!PERSISTENCE.instance.myRewardMeter.rewardMeterIsChangingScene)
        {
            LoadingCurtain.SetActive(false);
        }
    }

    public void ChangeScene()
    {
        myAudioSource.Play();
        StartCoroutine(LoadNewScene());
    }

    IEnumerator LoadNewScene()
    {
        LoadingCurtain.SetActive(true);
        // The drawer is shut in a single frame before the wait, so it is already closed when the
        // load starts.
        if (Camera_Controller.instance.drawerIsOpen)
        {
            Camera_Controller.instance.CloseCDInOneFrame();
        }
        AudioListener.pause = true;
        yield return new WaitForSeconds(0.5f);

        // Build index 1 or 2 loads scene 3, and index 3 or any other index loads scene 1. For
        // example, a press in scene 2 loads 3, and a press there loads 1.
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            // This should try to go back to whichever scene the player came from
            case 1:
                SceneManager.LoadScene(3);
                break;

            case 2:
                SceneManager.LoadScene(3);
                break;

            case 3:
                // If the player clicks/touches on the button to get back to the boat peninsula:
                SceneManager.LoadScene(1);
                break;

            default:
                SceneManager.LoadScene(1);
                break;
        }
    }
}
