using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Map : MonoBehaviour {



    public void LoadScene(int Sceneint)
    {
        SceneManager.LoadScene(Sceneint);
    }

}
