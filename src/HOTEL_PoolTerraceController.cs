/*
 * Serves either the ice-cream set or the drinks set. Every prefab in the chosen list is cloned at
 * its own placement, recorded in PERSIST_PROPS.instance.allProps and parented under the props
 * parent. Then that shop's particle effect and the shared sound play, and a star is added from the
 * matching StarPosition object. Start must run first, because it fetches the star meter and props
 * parent from PERSISTENCE.
 */
using UnityEngine;
using System.Collections.Generic;

public class HOTEL_PoolTerraceController : MonoBehaviour {

	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public ParticleSystem myPE02;
	public AudioSource mySE;

	[Header ("Food to be cloned for Icecream shop")]
	public List<GameObject> Icecreams;
	public GameObject StarPosition01;

	[Header ("Food to be cloned for Drinks shop")]
	public List<GameObject> Drinks;
	public GameObject StarPosition02;

	private void Start() {

		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

	}

	public void ServeIcecreams() {

		foreach(GameObject prefabIcecream in Icecreams) {
			GameObject spawnedObject = Instantiate(prefabIcecream);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}
		myPE01.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace(StarPosition01.transform);
	}

	public void ServeDrinks() {

		foreach(GameObject prefabDrink in Drinks) {
			GameObject spawnedObject = Instantiate(prefabDrink);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}
		myPE02.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace(StarPosition02.transform);
	}
		
}
