/*
 * Opens the tennis or pool shop. The shop window is hidden, the shop's props are cloned and
 * registered in PERSIST_PROPS.instance.allProps, the effects play and a star is added. Then the
 * shop button gives way to the costume button and its Reveal animation. The open state is stored
 * in PERSISTENCE, so Start can restore the same window and button state when this object loads
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class HOTEL_ShopController : MonoBehaviour {

	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public ParticleSystem myPE02;
	public AudioSource mySE;

	[Header ("Props to be cloned")]
	public List<GameObject> TennisShopProps;
	public List<GameObject> PoolShopProps;

	[Header ("Shop Windows")]
	public GameObject TennisShopWindow;
	public GameObject PoolShopWindow;

	[Header ("Costume Buttons")]
	public GameObject TennisCostumeButton;
	public GameObject PoolCostumeButton;

	public Animator TennisCostumeAnimator;
	public Animator PoolCostumeAnimator;

	[Header ("Shop Buttons")]
	public GameObject TennisShopButton;
	public GameObject PoolShopButton;


	private void Start() {

		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

		// Only the window, the buttons and the Reveal trigger are restored here; no props are
		// cloned and no star is added.
		if (PERSISTENCE.instance.tennisShopOpen) {
			TennisShopWindow.SetActive (false);
			TennisShopButton.SetActive (false);
			TennisCostumeButton.SetActive (true);
			TennisCostumeAnimator.SetTrigger ("Reveal");
		} 

		if (PERSISTENCE.instance.poolShopOpen) {
			PoolShopWindow.SetActive (false);
			PoolShopButton.SetActive (false);
			PoolCostumeButton.SetActive (true);	
			PoolCostumeAnimator.SetTrigger ("Reveal");
		}

	}

	public void GenerateTennisShop() {
		TennisShopWindow.SetActive (false);

		foreach(GameObject prefab in TennisShopProps) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}

		myPE01.Play ();
		mySE.Play ();

		// The star starts at the particle effect's transform, so moving that effect moves the
		// star's origin.
		myStarMeter.AddStarToMeterFromWorldSpace(myPE01.transform);

		TennisCostumeButton.SetActive (true);
		TennisCostumeAnimator.SetTrigger ("Reveal");
		TennisShopButton.SetActive (false);

		// Set last, after every step above has run, and read by Start on later loads.
		PERSISTENCE.instance.tennisShopOpen = true;

	}

	public void GeneratePoolShop() {
		PoolShopWindow.SetActive (false);

		foreach(GameObject prefab in PoolShopProps) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}

		myPE02.Play ();
		mySE.Play ();
		myStarMeter.AddStarToMeterFromWorldSpace(myPE02.transform);

		PoolCostumeButton.SetActive (true);
		PoolCostumeAnimator.SetTrigger ("Reveal");
		PoolShopButton.SetActive (false);
		PERSISTENCE.instance.poolShopOpen = true;

	}
} 
