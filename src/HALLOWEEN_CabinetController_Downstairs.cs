/*
 * Opens the downstairs cabinets when a reward is granted. Each of the three Generate methods
 * removes a cabinet's window, enables its shelf colliders, clones its prop list under the shared
 * props parent, plays its effect and sound, adds a star and hides its ad button. Each also sets a
 * flag on PERSISTENCE, and Start reads those flags on scene load so an opened cabinet shows open
 * again without recloning props. Start takes the star meter and props parent from PERSISTENCE, so
 * Generate calls before Start use the inspector values.
 */
using UnityEngine;
using System.Collections.Generic;

public class HALLOWEEN_CabinetController_Downstairs : MonoBehaviour
{
	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public ParticleSystem myPE02;
	public ParticleSystem myPE03;
	public AudioSource mySE;

	[Header("Props to be cloned")]
	public List<GameObject> WitchCabinetProps01;
	public List<GameObject> WitchCabinetProps02;
	public List<GameObject> LabProps;

	[Header("Cabinet Windows")]
	public GameObject WitchCabinetWindow01;
	public GameObject WitchCabinetWindow02;
	public GameObject LabWindow;

	[Header("Ad Buttons")]
	public GameObject WitchCabinetAdButton01;
	public GameObject WitchCabinetAdButton02;
	public GameObject LabAdButton;

	[Header("Shelf Colliders")]
	public GameObject WitchCabinetColliders01;
	public GameObject WitchCabinetColliders02;
	public GameObject LabColliders;

	private void Start()
	{
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

		// The flag names differ from the cabinet names: TrophyCabinetIsOpen restores witch cabinet
		// 1, SportEquipmentCabinetIsOpen restores witch cabinet 2, and CanteenIsOpen restores the
		// lab.
		if (PERSISTENCE.instance.TrophyCabinetIsOpen == true)
		{
			WitchCabinetWindow01.SetActive(false);
			WitchCabinetAdButton01.SetActive(false);
			WitchCabinetColliders01.SetActive(true);
		}
		if (PERSISTENCE.instance.SportEquipmentCabinetIsOpen == true)
		{
			WitchCabinetWindow02.SetActive(false);
			WitchCabinetAdButton02.SetActive(false);
			WitchCabinetColliders02.SetActive(true);
		}
		if (PERSISTENCE.instance.CanteenIsOpen == true)
		{
			LabWindow.SetActive(false);
			LabAdButton.SetActive(false);
			LabColliders.SetActive(true);
		}
	}

	// Generate Cabinet Props on watching Ad
	public void GenerateWitchCabinet01()
	{
		WitchCabinetWindow01.SetActive(false);
		WitchCabinetColliders01.SetActive(true);
		foreach (GameObject WitchCabinetProp in WitchCabinetProps01) // and this is a forloop
		{
			// Instantiate without a position keeps each prefab's own position. Every clone is
			// registered in PERSIST_PROPS.instance.allProps before being parented under
			// propsParent. An empty list clones nothing, but the cabinet still opens and a star is
			// still added.
			GameObject WitchCabinetPropClone = Instantiate(WitchCabinetProp);
			PERSIST_PROPS.instance.allProps.Add(WitchCabinetPropClone);
			WitchCabinetPropClone.transform.parent = propsParent;
		}
		myPE01.Play();
		mySE.Play();
		myStarMeter.AddStarToMeterFromWorldSpace(myPE01.transform);
		WitchCabinetAdButton01.SetActive(false);
		PERSISTENCE.instance.TrophyCabinetIsOpen = true;
	}

	// Generate Cabinet Props on watching Ad
	public void GenerateWitchCabinet02()
	{
		WitchCabinetWindow02.SetActive(false);
		WitchCabinetColliders02.SetActive(true);
		foreach (GameObject WitchCabinetProp in WitchCabinetProps02) // and this is a forloop
		{
			GameObject WitchCabinetPropClone = Instantiate(WitchCabinetProp);
			PERSIST_PROPS.instance.allProps.Add(WitchCabinetPropClone);
			WitchCabinetPropClone.transform.parent = propsParent;
		}
		myPE02.Play();
		mySE.Play();
		myStarMeter.AddStarToMeterFromWorldSpace(myPE02.transform);
		WitchCabinetAdButton02.SetActive(false);
		PERSISTENCE.instance.SportEquipmentCabinetIsOpen = true;
	}

	// Generate Cabinet Props on watching Ad
	public void GenerateLabCabinet()
	{
		LabWindow.SetActive(false);
		LabColliders.SetActive(true);
		foreach (GameObject LabProp in LabProps) // and this is a forloop
		{
			GameObject LabPropClone = Instantiate(LabProp);
			PERSIST_PROPS.instance.allProps.Add(LabPropClone);
			LabPropClone.transform.parent = propsParent;
		}
		myPE03.Play();
		mySE.Play();
		myStarMeter.AddStarToMeterFromWorldSpace(myPE03.transform);
		LabAdButton.SetActive(false);
		PERSISTENCE.instance.CanteenIsOpen = true;
	}
}
