/*
 * Keeps one copy of the doll roster alive across scene loads. Awake keeps the first instance and
 * destroys any later ones. While the component is enabled, sceneLoaded is hooked, so each load
 * shifts the scene indices and, in build scenes 1 to 4, calls NINJAkitty on every doll's
 * Doll_Persistence. UpdateCameraCollider pushes a new camera collider to every doll's
 * Doll_Controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PERSIST_DOLLS : MonoBehaviour
{
    public static PERSIST_DOLLS instance;

    // Contain All dolls
    public List<GameObject> allDolls;

    // track current scene to deactivate 'NINJAkitty' after first entry to scene with characters
    public int thisScene;
    public int lastScene;

    // Event Handling
    void OnEnable()
    {
        // Inform other scripts whent level is finished loading
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    // GC
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }


    void Awake()
    {
        // Prevent duplicates
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            // A second copy, such as one brought in by reloading a scene, is removed, so the dolls
            // list stays with the first instance.
            Destroy(gameObject);
        }
    }

    // Loading level
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // track current scene
        lastScene = thisScene;
        // Example: loading scene 3 after scene 1 leaves lastScene 1 and thisScene 3.
        thisScene = scene.buildIndex;

        // When About dolls are present
        if (SceneManager.GetActiveScene().buildIndex == 1) //HOUSE_LIVING
        {
            // All four branches do the same thing; build index 0 or above 4 calls nothing. Every
            // doll in the list needs a Doll_Persistence, or this call throws.
            foreach (GameObject doll in allDolls)
            {
                doll.GetComponent<Doll_Persistence>().NINJAkitty();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2) //CARPARK
        {
            foreach (GameObject doll in allDolls)
            {
                doll.GetComponent<Doll_Persistence>().NINJAkitty();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3) //METRO
        {
            foreach (GameObject doll in allDolls)
            {
                doll.GetComponent<Doll_Persistence>().NINJAkitty();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 4)//BUS
        {
            foreach (GameObject doll in allDolls)
            {
                doll.GetComponent<Doll_Persistence>().NINJAkitty();
            }
        }
    }

    // to update current camera colliders (used when rooms switch)
    public void UpdateCameraCollider(BoxCollider2D cameraCollider)
    {
        foreach (GameObject activeDoll in allDolls)
        {
            // Each doll needs a Doll_Controller, and all dolls receive the same collider object.
            activeDoll.GetComponent<Doll_Controller>().CameraCollider = cameraCollider;
        }
    }
}
