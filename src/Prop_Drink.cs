/*
 * Manages a glass whose liquid sprite is shown only while full, lets a bottle pour into it on
 * contact, and empties it into a doll's mouth, with potions also dyeing the doll's fur.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Rendering;

using UnityEngine.Analytics;



public class Prop_Drink : MonoBehaviour {

    [Header ("Halloween Potion Settings")]
        public bool isPotion;
        public Color potionColor;
   
    [Header ("To Hook Up")]

	public 		SpriteRenderer 		mySpriteRenderer;
	public 		SortingGroup		mySortingGroup;
	public 		Animator			myAnimator;
	public 		Collider2D			myCollider;

    [Space(20)]

    public        bool                glassIsFull;

	[Header("Colour of Liquid")]

		public 		Color			liquidColor;

	[Header("Doll involved in collision")]

		public 	GameObject			dollReference;


		void Awake()
		{
			// Update the drink prop using it's inital values above.
			UpdateDrinkPropAppearance(glassIsFull, liquidColor);
		}
    



	public void UpdateDrinkPropAppearance(bool isGlassFull, Color liquidInBottleColor)
	{
		// An empty glass only hides the liquid sprite; the stored colour is kept and reapplied
		// only when a later call fills it again.
		glassIsFull = isGlassFull;
		if (glassIsFull)
		{
			mySpriteRenderer.enabled = true;
			liquidColor = liquidInBottleColor;
			mySpriteRenderer.color = liquidColor;
		}

		else if (!glassIsFull)
		{
			mySpriteRenderer.enabled = false;
		}

	}

	public void OverMouth(Collider2D otherCollider)
	{
		
		// Stored before the checks below, so the reference changes even when no drinking happens.
		dollReference = otherCollider.gameObject;

		// Drinking needs a full glass on the "Selected" sorting layer and a collider not tagged
		// "Owl"; the doll's parents must then hold a Doll_Head, and for potions a Doll_Controller
		// too.
		if (glassIsFull && mySortingGroup.sortingLayerName == "Selected" && otherCollider.tag != "Owl")
		{
			myAnimator.SetTrigger("DRINK");
			glassIsFull = false;

			//let the doll's head know she has just been fed

			dollReference.GetComponentInParent<Doll_Head>().JustEaten();
	
			// IF THIS IS A POTION, CHANGE THE DOLL'S FUR TO THE COLOUR OF THE POTION

            if (isPotion)
            {
                potionColor.a = 1.0f;
                dollReference.GetComponentInParent<Doll_Controller>().ChangeFurColour(potionColor);
            }
		}
					
	}


	void OnTriggerEnter2D(Collider2D otherCollider)
	{
        
		// Potions are never poured into, but any bottle leaving the glass is still told to stop
		// pouring.
		if (otherCollider.tag == "Bottle" && !isPotion)
		{
			otherCollider.GetComponentInChildren<Prop_Bottle>().OverGlass(glassIsFull,myCollider);
		}
	}

	void OnTriggerExit2D (Collider2D otherCollider)
	{

		if (otherCollider.tag == "Bottle")
		{
			otherCollider.GetComponentInChildren<Prop_Bottle>().StopPouring();
		}

	}
}
