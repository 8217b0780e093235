/*
 * Opens the two upstairs cabinets when a reward is granted. A Generate call hides the window,
 * turns on the shelf colliders, and clones the props under the shared props parent, registering
 * each clone in PERSIST_PROPS. It then plays the effect and sound, adds a star and hides the ad
 * button. Finally it sets SanCabinetIsOpen or LabCabinetIsOpen on PERSISTENCE, which Start reads
 * on load to show that cabinet open without cloning its props again.
 */
using UnityEngine;
using System.Collections.Generic;

public class HALLOWEEN_CabinetController_Upstairs : MonoBehaviour
{
	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public ParticleSystem myPE02;
	public AudioSource mySE;

	[Header("Props to be cloned")]
	public List<GameObject> BathroomCabinetProps;
	public List<GameObject> PantryCabinetProps;

	[Header("Cabinet Windows")]
	public GameObject BathroomCabinetWindow;
	public GameObject PantryCabinetWindow;

	[Header("Ad Buttons")]
	public GameObject BathroomCabinetAdButton;
	public GameObject PantryCabinetAdButton;

	[Header("Shelf Colliders")]
	public GameObject BathroomCabinetColliders;
	public GameObject PantryCabinetColliders;

	private void Start()
	{
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

		// SanCabinetIsOpen restores the bathroom cabinet, and LabCabinetIsOpen restores the pantry
		// cabinet.
		if (PERSISTENCE.instance.SanCabinetIsOpen == true)
		{
			BathroomCabinetWindow.SetActive(false);
			BathroomCabinetAdButton.SetActive(false);
			BathroomCabinetColliders.SetActive(true);
		}
		if (PERSISTENCE.instance.LabCabinetIsOpen == true)
		{
			PantryCabinetWindow.SetActive(false);
			PantryCabinetAdButton.SetActive(false);
			PantryCabinetColliders.SetActive(true);
		}
	}

	// Generate Cabinet Props on watching Ad
	public void GenerateBathroomCabinet()
	{
		BathroomCabinetWindow.SetActive(false);
		BathroomCabinetColliders.SetActive(true);
		foreach (GameObject BathroomCabinetProp in BathroomCabinetProps) // and this is a forloop
		{
			GameObject BathroomCabinetPropClone = Instantiate(BathroomCabinetProp);
			PERSIST_PROPS.instance.allProps.Add(BathroomCabinetPropClone);
			BathroomCabinetPropClone.transform.parent = propsParent;
		}
		myPE01.Play();
		mySE.Play();
		// Passes the particle effect's transform as the world-space origin of the new star, so
		// moving that effect object changes where the star starts.
		myStarMeter.AddStarToMeterFromWorldSpace(myPE01.transform);
		BathroomCabinetAdButton.SetActive(false);
		PERSISTENCE.instance.SanCabinetIsOpen = true;
	}

	// Generate Cabinet Props on watching Ad
	public void GeneratePantryCabinet()
	{
		PantryCabinetWindow.SetActive(false);
		PantryCabinetColliders.SetActive(true);
		foreach (GameObject PantryCabinetProp in PantryCabinetProps) // and this is a forloop
		{
			GameObject PantryCabinetPropClone = Instantiate(PantryCabinetProp);
			PERSIST_PROPS.instance.allProps.Add(PantryCabinetPropClone);
			PantryCabinetPropClone.transform.parent = propsParent;
		}
		myPE02.Play();
		mySE.Play();
		myStarMeter.AddStarToMeterFromWorldSpace(myPE02.transform);
		PantryCabinetAdButton.SetActive(false);
		PERSISTENCE.instance.LabCabinetIsOpen = true;
	}
}
