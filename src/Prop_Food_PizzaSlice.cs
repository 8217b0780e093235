/*
 * A pizza slice that waits in its box until selected. Taking it lowers the box's serving count,
 * leaves a fresh clone at the box's origin if servings remain, and registers the taken slice with
 * PERSIST_PROPS.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Prop_Food_PizzaSlice : MonoBehaviour {

    public Transform PizzaBox;

    private int servingCounter;
    private GameObject clonedPortion;

	public BoxCollider2D myBoxCollider2D;

	public bool inPizzaBox = true;

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) // What to do when a new scene is loaded
	{
        // Switching the collider off and on after each load makes it re-register with 2D physics
        // in the new scene.
        myBoxCollider2D.enabled = false;
		myBoxCollider2D.enabled = true;
	}

	public void SelectPortion()
    {
        if (inPizzaBox == true) // If we didn't switch yet
        {
            // Cloning runs before inPizzaBox is cleared, so the copy left in the box still starts
            // with inPizzaBox true.
            ReplacePortion();
            PERSIST_PROPS.instance.allProps.Add(gameObject);
			GetComponentInChildren<SpriteRenderer>().enabled = true;
            inPizzaBox = false;
            GetComponent<Prop_Controller>().boolFlag = false;
        }
    }

    private void ReplacePortion()
    {
        if (PizzaBox.gameObject.GetComponent<Prop_PizzaBox_Open>().numberOfServings > 0) // Check there are portions left
        {
            // reduce the portion count
            PizzaBox.gameObject.GetComponent<Prop_PizzaBox_Open>().RemovePortion();

            // Read again after RemovePortion; when the count reaches 0 no replacement is made, so
            // the last slice taken leaves the box empty.
            if (PizzaBox.gameObject.GetComponent<Prop_PizzaBox_Open>().numberOfServings >= 1) // If there will be at least one left in the child box
            {
                //clone a new portion into the pizza box
                clonedPortion = Instantiate(gameObject, new Vector3(transform.position.x, transform.position.y, -2f), Quaternion.identity, PizzaBox);
                //reset the cloned, cupboard sensible position
                clonedPortion.transform.localPosition = Vector3.zero;
                // Sets the clone's cupboardCount to zero, whatever value the taken slice held.
                clonedPortion.GetComponent<Prop_Controller>().cupboardCount = 0; // used in cupboarding
            }
        }
    }

    public void CheckIfLastPortion()
    {
        // A destroyed box compares equal to null in Unity, so the check is skipped in that case.
        if (PizzaBox)
        {
            PizzaBox.transform.gameObject.GetComponent<Prop_PizzaBox_Open>().CheckIfPizzaIsFinished();
        }
    }
}
