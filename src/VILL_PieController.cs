/*
 * Serves dishes in a fixed order. Each ServeDinner call spawns the next prefab from Pies at
 * PiePosition and uncovers it. It then registers the dish in the persistent props list under the
 * props parent, plays the particle and sound effects, and sends a star from the dish into the star
 * meter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VILL_PieController : MonoBehaviour {

	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
    public ParticleSystem myPE;
    public AudioSource mySE;
	// In Inspector
	public int nextPie;
	/// <summary>
	/// Indexed by nextPie from 0 to 5, so it needs at least six entries.
	/// </summary>
	public List<GameObject> Pies;
    private GameObject newPie;

	public Vector3 PiePosition; 

	// Use this for initialization
	void Start () {
		// Start overwrites any inspector values of these two fields with the persistent instances.
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;
	}

	

	public void ServeDinner()
	{
        // nextPie moves 0→1→…→5, then case 5 wraps to 1, so Pies[0] is served only on the first
        // call. The order runs 0,1,2,3,4,5,1,2,3,4,5,1…
        switch (nextPie)
        {
            case 0:
                newPie = Instantiate(Pies[nextPie], PiePosition,Quaternion.identity);
                newPie.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
                nextPie = 1;
                break;

            case 1:
                newPie = Instantiate(Pies[nextPie], PiePosition, Quaternion.identity);
                newPie.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
                nextPie = 2;
                break;

            case 2:
                newPie = Instantiate(Pies[nextPie], PiePosition, Quaternion.identity);
                newPie.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
                nextPie = 3;
                break;

            case 3:
                newPie = Instantiate(Pies[nextPie], PiePosition, Quaternion.identity);
                newPie.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
                nextPie = 4;
                break;

            case 4:
                newPie = Instantiate(Pies[nextPie], PiePosition, Quaternion.identity);
                newPie.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
                nextPie = 5;
                break;

            case 5:
                newPie = Instantiate(Pies[nextPie], PiePosition, Quaternion.identity);
                newPie.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
                nextPie = 1;
                break;

            default:
                break;
        }

        // Added to the persistent props list so the dish is tracked like other props.
        PERSIST_PROPS.instance.allProps.Add(newPie);
        // Setting Transform.parent keeps the dish's world position at PiePosition.
        newPie.transform.parent = propsParent;
        myPE.Play();
        mySE.Play();

		// The dish's transform is the star's start point, and the star meter turns its world
		// position into a screen point.
		myStarMeter.AddStarToMeterFromWorldSpace(newPie.transform);
	}


 
}
