/*
 * Controls one collectible free star. It moves to a position for each floor when a scene loads,
 * grows into view when the manager activates it, and on collection plays effects, sends itself to
 * the star meter and returns its slot to the free star manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class ECON_StarGameObject : MonoBehaviour
{
    [Header("References to Managers")]
    public UI_Star_Meter myStarMeter;
    public ECON_FreeStar_Manager myFreeStarManager;

    [Header("References to components")]
    public AudioSource mySE;
    public ParticleSystem myPE;
    public SpriteRenderer mySpriteRenderer;
    public BoxCollider2D myCollider;

    public Vector3 FirstFloorPosition;
    public Vector3 SecondFloorPosition;
    public bool makeStarAvaialable;

    void OnEnable()
    {
        SceneManager.sceneLoaded += PositionStarOnScene;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= PositionStarOnScene;
    }
    void Awake()
    {
        // Read from this GameObject, replacing any renderer assigned in the Inspector.
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        // Taken from the PERSISTENCE singleton, which must exist by the time Start runs.
        myStarMeter = PERSISTENCE.instance.myStarMeter;
    }

    /// <summary>
    /// Uses the active scene's build index: 1 places the star at FirstFloorPosition, 2 at
    /// SecondFloorPosition, and any other scene leaves it where it is.
    /// </summary>
    public void PositionStarOnScene(Scene scene, LoadSceneMode mode)
    {
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case 1:
                transform.position = FirstFloorPosition;
                break;

            case 2:
                transform.position = SecondFloorPosition;
                break;

            default:
                break;
        }
    }


    public void ActivateStar()
    {
        mySpriteRenderer.enabled = true;
        StartCoroutine("ShowFreeStar");
    }

    public void SendInfo()
    {
        Analytics.CustomEvent("FreeStar_Collected");
        myPE.Play();
        mySE.Play();
        mySpriteRenderer.enabled = false;
        myStarMeter.AddStarToMeterFromWorldSpace(this.transform);
        // Zero scale hides the star, and ShowFreeStar grows it back from zero at the next
        // activation.
        gameObject.transform.localScale = Vector3.zero;
        // The manager maps this name to a slot, so star objects must be named "Star_01" to
        // "Star_07".
        myFreeStarManager.ReturnStarToStarMeter(gameObject.name);
    }

    IEnumerator ShowFreeStarx()
    {
        yield return new WaitForSeconds(1);
    }

    IEnumerator ShowFreeStar()
    {
        var overTime = 1f;
        var startTime = Time.time;
        while (Time.time < startTime + overTime)
        {
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, (Time.time - startTime) / overTime);
            yield return null;
        }
        transform.localScale = Vector3.one;
    }

    public void DisableMyCollider()
    {
        myCollider.enabled = false;
    }
    public void EnableMyCollider()
    {
        myCollider.enabled = true;
    }
}
