/*
 * Represents one portion sitting on a serving dish. SelectPortion is the first pick-up: it takes a
 * serving from the dish, clones this object back onto the dish as the next portion while servings
 * remain, registers itself with PERSIST_PROPS and makes its sprite visible. CheckIfLastPortion
 * then lets the dish hide itself once it is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class XMAS_Dinner_Serving : MonoBehaviour
{

    public Transform ServingDish;
    public bool onServingDish = true;
    public BoxCollider2D myBoxCollider2D;

    private int servingCounter;
    private GameObject clonedPortion;

    private void Awake()
    {

    }

    private void OnEnable()
    {
        // Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        // Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled.
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Runs after every scene load. When the dish is out of the oven, the collider is switched
        // off and straight back on.
        if (!ServingDish.GetComponent<XMAS_Dinner_Dish>().inOven)
        {
            this.myBoxCollider2D.enabled = false;
            this.myBoxCollider2D.enabled = true;
        }
    }

    /// <summary>
    /// onServingDish makes this run only once per portion.
    /// </summary>
    public void SelectPortion()
    {
       if(onServingDish == true )
        {
            // ReplacePortion must run before onServingDish is cleared, because the clone copies
            // this object's state. That keeps the clone's flag true, so it can be picked up in its
            // turn.
            ReplacePortion();
            PERSIST_PROPS.instance.allProps.Add(this.gameObject);

            this.GetComponentInChildren<SpriteRenderer>().enabled = true;
            onServingDish = false;
        }   
    }

    /// <summary>
    /// Example: with 2 servings, RemovePortion leaves 1 and a clone is parented to the dish. With 1
    /// serving it leaves 0, so no clone is made and this portion is the last.
    /// </summary>
    private void ReplacePortion()
    {
        if ((ServingDish.gameObject.GetComponent<XMAS_Dinner_Dish>().numberOfServings) > 0)
        {
            ServingDish.gameObject.GetComponent<XMAS_Dinner_Dish>().RemovePortion();
            {
                if (ServingDish.gameObject.GetComponent<XMAS_Dinner_Dish>().numberOfServings >= 1)
                {
                    clonedPortion = Instantiate(this.gameObject, ServingDish);
                    // The copy starts with its cupboardCount reset to 0.
                    clonedPortion.GetComponent<Prop_Controller>().cupboardCount = 0;
                }
            }
        }
    }

    public void CheckIfLastPortion()
    {
        // Skips the call when ServingDish has been destroyed or was never set.
        if (ServingDish)
        {
            ServingDish.transform.gameObject.GetComponent<XMAS_Dinner_Dish>().CheckIfDishIsEmpty();
        }
    }
}
