/*
 * Spawns the food for one of two afternoon-tea tables when that table is served. Cupcake, pie and
 * teapot prefabs are cloned, and each clone is recorded in PERSIST_PROPS.instance.allProps and
 * parented under the shared props parent. Then that table's particle effect and the shared sound
 * play, and a star is added to the meter. Start must run before either serve method, because it
 * replaces the star meter and props parent with the ones held by PERSISTENCE.
 */
using UnityEngine;
using System.Collections.Generic;

public class HOTEL_AfternoonTeaController : MonoBehaviour {

	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public ParticleSystem myPE02;
	public AudioSource mySE;

	[Header ("Food to be cloned for Table 1")]
	public List<GameObject> cupCakesTable01;
	public List<GameObject> PiesTable01;
	public GameObject TeaPot01;

	[Header ("Food to be cloned for Table 2")]
	public List<GameObject> cupCakesTable02;
	public List<GameObject> PiesTable02;
	public GameObject TeaPot02;

	private void Start() {

		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

	}

	/// <summary>
	/// Instantiate gets no position here, so each clone keeps its prefab's own placement, and
	/// setting transform.parent afterwards keeps that world placement.
	/// </summary>
	public void ServeDinnerTable01() {

		foreach(GameObject prefab in cupCakesTable01) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}

		foreach(GameObject prefab in PiesTable01) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
			// Every pie prefab needs an XMAS_Dinner_Dish component; otherwise GetComponent returns
			// null, this call throws, and the remaining pies and the teapot are not spawned.
			spawnedObject.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
		}

		GameObject newTeaPot = Instantiate(TeaPot01);
		PERSIST_PROPS.instance.allProps.Add (newTeaPot);
		newTeaPot.transform.parent = propsParent;

		myPE01.Play ();
		mySE.Play ();

		// The star starts from the teapot just spawned for this table.
		myStarMeter.AddStarToMeterFromWorldSpace(newTeaPot.transform);
	}
		
	public void ServeDinnerTable02() {

		foreach(GameObject prefab in cupCakesTable02) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
		}

		foreach(GameObject prefab in PiesTable02) {
			GameObject spawnedObject = Instantiate(prefab);
			PERSIST_PROPS.instance.allProps.Add (spawnedObject);
			spawnedObject.transform.parent = propsParent;
			spawnedObject.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
		}

		GameObject newTeaPot = Instantiate(TeaPot02);
		PERSIST_PROPS.instance.allProps.Add (newTeaPot);
		newTeaPot.transform.parent = propsParent;

		myPE02.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace(newTeaPot.transform);
	}


}
