/*
 * Serves a dinner table by cloning every food prefab, registering it as a prop and uncovering it.
 * It then plays effects and adds a star from the effect's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class HALLOWEEN_DinnerController : MonoBehaviour {
	
	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE;
	public AudioSource mySE;

	[Header("Food to be cloned for Table")]
	public List<GameObject> foodOnTable;


	private void Start () {
		
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

	}


	public void ServeDinnerTable01 () {  

		foreach (GameObject food in foodOnTable)
		{
			// With no position given, each clone keeps its prefab's placement. Each prefab must
			// carry an XMAS_Dinner_Dish component.
			GameObject newDish = Instantiate(food);
			PERSIST_PROPS.instance.allProps.Add(newDish);
			newDish.transform.parent = propsParent;
			newDish.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
		}
		
		myPE.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace (myPE.transform);

	}

}
