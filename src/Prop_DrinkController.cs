/*
 * Empties the linked glass, keeping its current liquid colour for later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prop_DrinkController : MonoBehaviour {

	public	 Prop_Drink		 myDrink;

	public void DrinkFromProp()
	{
		myDrink.UpdateDrinkPropAppearance(false,myDrink.liquidColor);
	}
}
