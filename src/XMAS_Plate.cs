/*
 * Holds up to three food props in fixed slots on a plate. Props are stacked in order, and only the
 * newest keeps its collider enabled, so only the top item can be taken off. RemoveFoodProp only
 * accepts that top item, and removing it re-enables the one underneath. plateIsFull is true
 * exactly when all three slots are filled.
 */
using UnityEngine;

public class XMAS_Plate : MonoBehaviour
{
    public bool plateIsFull;
    public BoxCollider2D myBoxCollider2D;

    public Vector3 FoodPosition;

    [Header("Container Slots")]
    public GameObject firstProp;
    public GameObject secondProp;
    public GameObject thirdProp;
    public int slotsFilled;


    private void Awake()
    {
        myBoxCollider2D = GetComponent<BoxCollider2D>();
        // The two-argument Vector3 constructor sets z to 0, so this is (0, 0.2, 0).
        FoodPosition = new Vector3(0, 0.2f);
    }

    public void AddFoodProp(GameObject GObeingAdded)
    {
        // Objects not tagged Food, and any object offered to a full plate, are ignored.
        if (!plateIsFull && GObeingAdded.tag == "Food")
        {
            GObeingAdded.transform.parent = this.gameObject.transform;

            // Each later slot sits at a more negative local z: -1, then -2, then -3. Filling a
            // slot turns off the collider of the prop below it.
            switch (slotsFilled)
            {
                case 0:
                    firstProp = GObeingAdded;
                    slotsFilled = 1;
                    GObeingAdded.transform.localPosition = new Vector3(-0.2f, 0.12f, -1);
                    break;
                case 1:
                    secondProp = GObeingAdded;
                    slotsFilled = 2;
                    GObeingAdded.transform.localPosition = new Vector3(0.21f, 0.12f, -2);
                    firstProp.GetComponent<Collider2D>().enabled = false;
                    break;
                case 2:
                    thirdProp = GObeingAdded;
                    slotsFilled = 3;
                    GObeingAdded.transform.localPosition = new Vector3(0, 0.12f, -3);
                    secondProp.GetComponent<Collider2D>().enabled = false;
                    plateIsFull = true;
                    break;
                default:
                    break;
            }

            // Prop_Controller and a child SortingGroup must both exist on every food prop, because
            // these two lines dereference them.
            GObeingAdded.GetComponent<Prop_Controller>().onPlate = true;
            GObeingAdded.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().enabled = false;
        }
    }

    /// <summary>
    /// Only the prop in the highest filled slot is removed. Example: with 3 slots filled, passing
    /// secondProp changes nothing, while passing thirdProp clears it, frees the plate and
    /// re-enables secondProp's collider.
    /// </summary>
    public void RemoveFoodProp(GameObject GObeingRemoved)
    {
        print("RemoveFoodProp");
        if (slotsFilled > 0)
        {
            switch (slotsFilled)
            {
                case 1:
                    if (firstProp == GObeingRemoved)
                    {
                        firstProp = null;
                        slotsFilled = 0;
                    }
                    break;
                case 2:
                    if (secondProp == GObeingRemoved)
                    {
                        secondProp = null;
                        slotsFilled = 1;
                        firstProp.GetComponent<Collider2D>().enabled = true;
                    }
                    break;
                case 3:
                    if (thirdProp == GObeingRemoved)
                    {
                        thirdProp = null;
                        slotsFilled = 2;
                        plateIsFull = false;
                        secondProp.GetComponent<Collider2D>().enabled = true;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D otherCollider)
    {
        
    }

    private void OnTriggerExit2D(Collider2D otherCollider)

    {
        if (otherCollider.tag == "TEST")
        {
        }
    }
}
