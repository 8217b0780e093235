/*
 * Runs a closed pizza box that takes two selections. The first accepts the delivery: it hides the
 * postman, disables the large collider, shows the box and registers it with PERSIST_PROPS. The
 * second spawns one open-box prefab at the box's position, registers and parents it, makes it
 * dynamic, tags it with the scene's build index, then hides the closed box and deactivates it a
 * second later. The isOpened flag blocks any further openings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class Prop_PizzaBox_Closed : MonoBehaviour {

    public Transform propsParent;

    [Header("References to Components")]
    public BoxCollider2D LargeCollider;
    public SpriteRenderer mySpriteRenderer;

    public ParticleSystem myPE;
    public AudioSource mySE;

    [Header("References to Game Objects")]
    public GameObject openPizzaBox;

    [Header("Position of Pizza Box")]

    public Vector3 PizzaBoxPosition;

	public bool isCollected;
	public bool isOpened;

    private GameObject newGift;

    void Start()
    {
        propsParent = PERSISTENCE.instance.PropsParent;
    }

    public void OnSelect()
    {
        // With both flags false this is the accepting step. After opening, isOpened stays true, so
        // neither branch runs again.
        if (!isCollected && !isOpened)
        {
            PERSISTENCE.instance.frontDoorAnimator.SetTrigger("HidePostman");
            LargeCollider.enabled = false;
            mySpriteRenderer.enabled = true;
            isCollected = true;

            Analytics.CustomEvent("Reward_Collected_PizzaBox");

            PERSIST_PROPS.instance.allProps.Add(gameObject);

        }
        else if (isCollected && !isOpened)
        {

            isCollected = false;

            myPE.Play();
            mySE.Play();

            // Uses the box's x and y with a fixed z of -2. The prefab needs a Rigidbody2D and a
            // Prop_Controller.
            newGift = Instantiate(openPizzaBox, new Vector3(transform.position.x, transform.position.y, -2f), Quaternion.identity);

            PERSIST_PROPS.instance.allProps.Add(newGift);

            newGift.transform.parent = propsParent;

            //Physics
            newGift.GetComponent<Rigidbody2D>().isKinematic = false;

            //Set prop level
            newGift.GetComponent<Prop_Controller>().propIsOnLevel = SceneManager.GetActiveScene().buildIndex;
            
            mySpriteRenderer.enabled = false;

            StartCoroutine("DisableDeliveryContainer");

			isOpened = true;

            Analytics.CustomEvent("Reward_Opened_PizzaBox");
        }
    }

    IEnumerator DisableDeliveryContainer()
    {
        yield return new WaitForSeconds(1F);
        // Moves the box to a fixed position before deactivating it.
        transform.position = new Vector3(000, 025, 000);
        gameObject.SetActive(false);

    }

}
