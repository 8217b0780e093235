using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraCollider : MonoBehaviour {

    public BoxCollider2D myBoxCollider;

    void OnEnable()
    {
        //Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        //Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled.
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        PERSIST_DOLLS.instance.UpdateCameraCollider(myBoxCollider);
    }
}
