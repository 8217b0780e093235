/*
 * Loads the scene at build index 0, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Button_Map : MonoBehaviour
{
    public void LoadMap()
    {
        SceneManager.LoadScene(0);
    }
}
