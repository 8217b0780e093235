/*
 * Tracks a plate's clean or dirty sprite and what it overlaps: food that could sit on it, or
 * another plate. Only Awake applies plateIsClean in this class, so UpdatePlateAppearance must be
 * called again after that flag changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prop_Plate : MonoBehaviour
{

    [Header("State Flags")]
    public bool plateIsClean;
    public bool foodOnThisPlate;
    public bool plateOnThisPlate;
    public bool isOverPlate;

    [Header("Food involved in collision")]

    public GameObject foodReference;

    [Header("Plate involved in collision")]

    public GameObject plateReference;

    [Header("Reference to Components")]
    public SpriteRenderer mySpriteRenderer;

    [Header("Plate Images")]

    public Sprite CleanPlate;
    public Sprite DirtyPlate;

    private Prop_Controller myPropController;

    void Awake()
    {
        UpdatePlateAppearance();
        myPropController = GetComponentInParent<Prop_Controller>();
    }

    public void UpdatePlateAppearance()
    {

        if (plateIsClean)
        {
            mySpriteRenderer.sprite = CleanPlate;
        }

        else if (!plateIsClean)
        {
            mySpriteRenderer.sprite = DirtyPlate;
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        if (otherCollider.tag == "Food" && !foodOnThisPlate)
        {
            // Food is remembered only when no food is flagged on this plate and the plate's
            // renderer is not on the "Selected" sorting layer, so food met while it is on that
            // layer is ignored.
            if (mySpriteRenderer.sortingLayerName != "Selected")
            {
                foodReference = otherCollider.gameObject;
            }
        }
        else if (otherCollider.tag == "Plate")
        {
            isOverPlate = true;
            plateReference = otherCollider.gameObject;
        }

    }


    void OnTriggerExit2D(Collider2D otherCollider)
    {
        // Leaving food clears foodOnThisPlate; leaving a plate clears isOverPlate but keeps
        // plateReference.
        if (otherCollider.tag == "Food" && foodOnThisPlate)
        {
            foodOnThisPlate = false;
        }
        else if (otherCollider.tag == "Plate")
        {
            isOverPlate = false;
        }
    }
}
