/*
 * Keeps one persistent list of prop objects and calls SAMURAIkitty on each prop's Prop_Controller
 * after every scene load. Awake keeps the first instance as the singleton and destroys copies, and
 * the delivery box and pizza slice scripts append new props to allProps at runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PERSIST_PROPS : MonoBehaviour
{
    public static PERSIST_PROPS instance;

    /// <summary>
    /// Every entry needs a Prop_Controller component, because the load handler calls it on all of
    /// them.
    /// </summary>
    public List<GameObject> allProps;

    [Header("References to boxes")]
    public GameObject iceCreamBag;
    public GameObject pizzaBox;
    public GameObject burgerBag;

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Build indexes 1 to 4 all run the same loop; any other index leaves the props untouched.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            foreach (GameObject prop in allProps)
            {
                prop.GetComponent<Prop_Controller>().SAMURAIkitty();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            foreach (GameObject prop in allProps)
            {
                prop.GetComponent<Prop_Controller>().SAMURAIkitty();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            foreach (GameObject prop in allProps)
            {
                prop.GetComponent<Prop_Controller>().SAMURAIkitty();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            foreach (GameObject prop in allProps)
            {
                prop.GetComponent<Prop_Controller>().SAMURAIkitty();
            }
        }
    }
}
