/*
 * Loads whichever scene build index the caller passes, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Map : MonoBehaviour {



    public void LoadScene(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
    }

}
