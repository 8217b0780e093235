/*
 * Shows one of a doll's arms as straight or bent depending on whether it holds a prop, and reports
 * holding changes to the parent Doll_Controller. On enable, when PERSISTENCE exists, it reads the
 * controller's holding flag for its side and bends to match. When a tracked item leaves its
 * trigger, it straightens and clears its holding state. Each bend also asks the sleeve to apply
 * the current outfit index before the fur sprite is swapped.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Doll_Arm : MonoBehaviour
{
    public SortingGroup mySortingGroup;
    public enum side { right, left }
    public side thisArm;
    public bool armIsBent; //Reference to the status of concealing clothes to the arms
    public bool currentlyHoldingProp;
    /// <summary>
    /// Passed to the doll controller with every holding report.
    /// </summary>
    public bool isPropUnpurchased;

    [Header("Reference to Components")]
    public SpriteRenderer mySpriteRenderer;
    public Doll_Sleeve mySleeve;
    public Doll_Controller myDollController;
    public ParticleSystem PE_Unpurchased;

    [Header("Doll's Fur")]
    public Sprite straightArmFur;
    public Sprite bentArmFur;

    [Header("Outfit Index")]
    public int currentOutfitIndex;

    //double-check to see if there's props actually being held and what are their positions for
    [Header("Reference to GO being held")]
    public GameObject itemBeingHeld;

    //Whenever the game is played
    private void OnEnable()
    {
        //Don't run this when we are in a dress up level
        if (PERSISTENCE.instance != null)
        {
            //Run if this is the left arm
            if (thisArm == side.left)
            {
                //Check if this arm is bent or straight
                bool newArmIsBent = myDollController.holdingPropInLeftPaw;
                //Bend the arm
                BendArm(newArmIsBent);
            }
            //Enable the right arm
            if (thisArm == side.right)
            {
                //Check if this arm is bent or straight
                bool newArmIsBent = myDollController.holdingPropInRightPaw;
                //Bend the arm
                BendArm(newArmIsBent);
            }
        }
    }

    //Called whenever this object is disabled
    void OnDisable()
    {
    }

    void Awake()
    {
        // Awake runs before OnEnable on the same object, so the controller is found before
        // OnEnable reads its holding flags.
        myDollController = GetComponentInParent<Doll_Controller>();
    }

    private void OnTriggerEnter2D(Collider2D otherCollider)
    {
    }

    //Once the held item or any other object leaves the arm, return the arm to its straight state
    private void OnTriggerExit2D(Collider2D otherCollider)
    {
        //Ignore Costume and Trolley objects
        if (otherCollider.tag != "Costume" && otherCollider.tag != "Trolley")
        {
            //Straighten the arm when the held item leaves or nothing is being held
            if (otherCollider.gameObject == itemBeingHeld || currentlyHoldingProp == false)
            {
                // Any other collider leaving while nothing is held also straightens the arm. Only
                // this arm's fields are cleared here; UpdateHoldingStatus is the path that reports
                // to the doll controller.
                BendArm(false);
                currentlyHoldingProp = false;
                isPropUnpurchased = false;
                itemBeingHeld = null;
            }
        }
    }

    //Bend Arm function
    public void BendArm(bool hasBeenBent)
    {
        // The sleeve update runs for both bending and straightening, before the fur sprite
        // changes.
        armIsBent = hasBeenBent;
        //Sets the child's outfit
        mySleeve.ChangeArmOutfit(currentOutfitIndex);

        //Bend the arm and change arm textures to represent that here
        if (armIsBent == false)
        {
            //Replace fur texture
            mySpriteRenderer.sprite = straightArmFur;
        }
        else if (armIsBent == true)
        {
            //Replace fur texture
            mySpriteRenderer.sprite = bentArmFur;
        }
    }

    /// <summary>
    /// Reapplies the fur sprite for the current bend state without calling the sleeve.
    /// </summary>
    public void RemoveArmOutfit()
    {
        //Bend the arm and change arm textures to represent that here
        if (armIsBent == false)
        {
            //Replace fur texture
            mySpriteRenderer.sprite = straightArmFur;
        }
        else if (armIsBent == true)
        {
            //Replace fur texture
            mySpriteRenderer.sprite = bentArmFur;
        }
    }

    //Sends a report to the main doll controller to let it know that it is holding a prop
    public void UpdateHoldingStatus(bool isHoldingProp)
    {
        // Both branches send the same report, differing only in the holding flag, so the
        // controller receives the side, isHoldingProp and the current isPropUnpurchased value.
        if (isHoldingProp == true)
        {
            //Check it
            currentlyHoldingProp = true;

            //Report the left arm
            if (thisArm == side.left)
            {
                //Report back that this is the left arm
                //Check Holding status and Purchased status
                myDollController.UpdateHeldPropStatus(side.left, true, isPropUnpurchased);
            }
            //Report the right arm
            else if (thisArm == side.right)
            {
                //Report back that this is the right arm
                //Check Holding status and Purchased status
                myDollController.UpdateHeldPropStatus(side.right, true, isPropUnpurchased);
            }
        }
        else if (isHoldingProp == false)
        {
            //Uncheck it
            currentlyHoldingProp = false;

            //Report the left arm
            if (thisArm == side.left)
            {
                //Report back that this is the left arm
                //Check Holding status and Purchased status
                myDollController.UpdateHeldPropStatus(side.left, false, isPropUnpurchased);
            }
            //Report the right arm
            else if (thisArm == side.right)
            {
                //Report back that this is the right arm
                //Check Holding status and Purchased status
                myDollController.UpdateHeldPropStatus(side.right, false, isPropUnpurchased);
            }
        }
    }
}
