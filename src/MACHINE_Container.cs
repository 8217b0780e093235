/*
 * Keeps a stack of up to five props inside a machine and washes any costumes among them. AddProp
 * fills the lowest free slot, freezes the prop's physics, places it and reshapes its collider. It
 * then turns off the collider of the prop below, so only the top prop can be touched. RemoveProp
 * empties only the top slot and turns the collider below back on. Every slot change is written
 * both to this object and to PERSISTENCE.instance, and Awake reads those values back so a new
 * machine starts from the last recorded stack.
 */
using UnityEngine;
using System.Collections;

public class MACHINE_Container : MonoBehaviour 
{
    #region Variables
    public bool isTrolley;
	/// <summary>
	/// Set true when the fifth slot is filled (Awake restores it from the slot count) and set false
	/// only when the fifth prop is removed; while true, AddProp does nothing.
	/// </summary>
	public bool containerIsFull;
    /// <summary>
    /// Count of stacked props, from 0 to 5. It is also the switch key for both adding and removing:
    /// AddProp fills slot slotsFilled + 1, and RemoveProp only looks at slot slotsFilled.
    /// </summary>
    public int slotsFilled;
	
	/// <summary>
	/// Slots fill bottom to top in order, and an empty slot holds null. With slotsFilled at 3,
	/// firstProp through thirdProp are set and fourthProp and fifthProp are null.
	/// </summary>
	[Header("Container Slots")]
	public GameObject firstProp;
    public GameObject secondProp;
    public GameObject thirdProp;
    public GameObject fourthProp;
    public GameObject fifthProp;

    [Header("References to Components")]
    public BoxCollider2D myBoxCollider2D;
    public Collider2D myPropMask;
    
    #endregion

    #region Methods

    /// <summary>
    /// Registers this object as PERSISTENCE.instance.WashingMachine and copies the slot count and
    /// the five slot references from there. The collider is fetched first because AddProp sizes
    /// each new prop's collider from it.
    /// </summary>
    private void Awake()
    {
        PERSISTENCE.instance.WashingMachine = this.gameObject;
        myBoxCollider2D = GetComponent<BoxCollider2D>();
        slotsFilled = PERSISTENCE.instance.slotsFilled;
        containerIsFull = slotsFilled == 5;
        firstProp = PERSISTENCE.instance.firstProp;
        secondProp = PERSISTENCE.instance.secondProp;
        thirdProp = PERSISTENCE.instance.thirdProp;
        fourthProp = PERSISTENCE.instance.fourthProp;
        fifthProp = PERSISTENCE.instance.fifthProp;
    }

    /// <summary>
    /// Takes a prop into the next free slot. It puts the prop's Rigidbody2D into kinematic mode and
    /// zeroes its velocity, so physics no longer moves it. It also sets inMachine on its
    /// Prop_Controller and disables the SortingGroup in its children.
    /// </summary>
    public void AddProp(GameObject GObeingAdded)
    {
        // Unity objects convert to bool, so the second test passes only when no Prop_Container
        // exists on the object or its children; those objects are never stacked.
        if (containerIsFull == false && GObeingAdded.GetComponentInChildren<Prop_Container>() == false)
        {
            GObeingAdded.GetComponent<Rigidbody2D>().isKinematic = true;
            GObeingAdded.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            switch (slotsFilled)
            {
                case 0:
                    firstProp = GObeingAdded;
                    PERSISTENCE.instance.firstProp = GObeingAdded;
                    slotsFilled = 1;
                    PERSISTENCE.instance.slotsFilled = 1;
                    // The position is local to the prop's parent. The five slots step x through
                    // 58.4, 58.8, 59.2, 58.4 and 58.8 and z from -1 down to -5, so no two props
                    // share a depth. The prop's collider takes the machine collider's size, and
                    // its offset is the machine offset shifted up by 1.0 with x shifts of +0.4, 0,
                    // -0.4, +0.4 and 0.
                    GObeingAdded.transform.localPosition = new Vector3(58.4f, -13.26f, -1.0f);
                    GObeingAdded.GetComponent<BoxCollider2D>().size = new Vector2(myBoxCollider2D.size.x, myBoxCollider2D.size.y);
                    GObeingAdded.GetComponent<BoxCollider2D>().offset = new Vector2(myBoxCollider2D.offset.x + 0.4f, myBoxCollider2D.offset.y + 1.0f);
                    break;
                case 1:
                    secondProp = GObeingAdded;
                    PERSISTENCE.instance.secondProp = GObeingAdded;
                    slotsFilled = 2;
                    PERSISTENCE.instance.slotsFilled = 2;
                    GObeingAdded.transform.localPosition = new Vector3(58.8f, -13.26f, -2.0f);
                    // Turning off the collider of the prop below keeps only the newest prop
                    // clickable; RemoveProp turns it back on when the top prop leaves.
                    firstProp.GetComponent<Collider2D>().enabled = false;
                    GObeingAdded.GetComponent<BoxCollider2D>().size = new Vector2(myBoxCollider2D.size.x, myBoxCollider2D.size.y);
                    GObeingAdded.GetComponent<BoxCollider2D>().offset = new Vector2(myBoxCollider2D.offset.x, myBoxCollider2D.offset.y + 1.0f);
                    break;
                case 2:
                    thirdProp = GObeingAdded;
                    PERSISTENCE.instance.thirdProp = GObeingAdded;
                    slotsFilled = 3;
                    PERSISTENCE.instance.slotsFilled = 3;
                    GObeingAdded.transform.localPosition = new Vector3(59.2f, -13.26f, -3.0f);
                    secondProp.GetComponent<Collider2D>().enabled = false;
                    GObeingAdded.GetComponent<BoxCollider2D>().size = new Vector2(myBoxCollider2D.size.x, myBoxCollider2D.size.y);
                    GObeingAdded.GetComponent<BoxCollider2D>().offset = new Vector2(myBoxCollider2D.offset.x - 0.4f, myBoxCollider2D.offset.y + 1.0f);
                    break;
                case 3:
                    fourthProp = GObeingAdded;
                    PERSISTENCE.instance.fourthProp = GObeingAdded;
                    slotsFilled = 4;
                    PERSISTENCE.instance.slotsFilled = 4;
                    GObeingAdded.transform.localPosition = new Vector3(58.4f, -13.26f, -4.0f);
                    thirdProp.GetComponent<Collider2D>().enabled = false;
                    GObeingAdded.GetComponent<BoxCollider2D>().size = new Vector2(myBoxCollider2D.size.x, myBoxCollider2D.size.y);
                    GObeingAdded.GetComponent<BoxCollider2D>().offset = new Vector2(myBoxCollider2D.offset.x + 0.4f, myBoxCollider2D.offset.y + 1.0f);
                    break;
                case 4:
                    fifthProp = GObeingAdded;
                    PERSISTENCE.instance.fifthProp = GObeingAdded;
                    slotsFilled = 5;
                    PERSISTENCE.instance.slotsFilled = 5;
                    GObeingAdded.transform.localPosition = new Vector3(58.8f, -13.26f, -5.0f);
                    fourthProp.GetComponent<Collider2D>().enabled = false;
                    GObeingAdded.GetComponent<BoxCollider2D>().size = new Vector2(myBoxCollider2D.size.x, myBoxCollider2D.size.y);
                    GObeingAdded.GetComponent<BoxCollider2D>().offset = new Vector2(myBoxCollider2D.offset.x, myBoxCollider2D.offset.y + 1.0f);
                    containerIsFull = true;
                    break;
                default:
                    break;
            }
            GObeingAdded.GetComponent<Prop_Controller>().inMachine = true;
            // Turned off for the prop's child SortingGroup while it sits in the machine; nothing
            // in this class turns it back on.
            GObeingAdded.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().enabled = false;
        }
    }

    /// <summary>
    /// Coroutine that hops a prop: first to x = targetUP and 0.3 above the machine's y, then 0.3
    /// straight down from wherever the prop ended up. The z value comes from the machine each time.
    /// Each move waits for the prop's own MoveProp coroutine to finish before the next starts.
    /// </summary>
    IEnumerator BouncePropIntoContainer(float targetUP, GameObject GObeingLerped)
    {
        Vector3 targetUpVector = new Vector3(targetUP, transform.position.y + 0.3f, transform.position.z);
        yield return StartCoroutine(GObeingLerped.GetComponent<Prop_Controller>().MoveProp(GObeingLerped.transform.position, targetUpVector, 0.1f, false, 1f));
        Vector3 targetDownVector = new Vector3(GObeingLerped.transform.position.x, GObeingLerped.transform.position.y - 0.3f, transform.position.z);
        yield return StartCoroutine(GObeingLerped.GetComponent<Prop_Controller>().MoveProp(GObeingLerped.transform.position, targetDownVector, 0.1f, false, 1f));
    }

    /// <summary>
    /// Slots change only when the object passed is the top prop. For example, with slotsFilled at
    /// 3, only thirdProp matches: it is cleared, the count drops to 2, and secondProp's collider is
    /// enabled again. Any other object leaves the slots as they are, but its inMachine flag is
    /// still cleared first.
    /// </summary>
    public void RemoveProp(GameObject GObeingRemoved)
    {
        if (slotsFilled > 0)
        {
            GObeingRemoved.GetComponent<Prop_Controller>().inMachine = false;
            switch (slotsFilled)
            {
                case 1:
                    {
                        if (firstProp == GObeingRemoved)
                        {
                            firstProp = null;
                            PERSISTENCE.instance.firstProp = null;
                            slotsFilled = 0;
                            PERSISTENCE.instance.slotsFilled = 0;
                        }
                        break;
                    }
                case 2:
                    {
                        if (secondProp == GObeingRemoved)
                        {
                            secondProp = null;
                            PERSISTENCE.instance.secondProp = null;
                            slotsFilled = 1;
                            PERSISTENCE.instance.slotsFilled = 1;
                            firstProp.GetComponent<Collider2D>().enabled = true;
                        }
                        break;
                    }
                case 3:
                    {
                        if (thirdProp == GObeingRemoved)
                        {
                            thirdProp = null;
                            PERSISTENCE.instance.thirdProp = null;
                            slotsFilled = 2;
                            PERSISTENCE.instance.slotsFilled = 2;
                            secondProp.GetComponent<Collider2D>().enabled = true;
                        }
                        break;
                    }
                case 4:
                    {
                        if (fourthProp == GObeingRemoved)
                        {
                            fourthProp = null;
                            PERSISTENCE.instance.fourthProp = null;
                            slotsFilled = 3;
                            PERSISTENCE.instance.slotsFilled = 3;
                            thirdProp.GetComponent<Collider2D>().enabled = true;
                        }
                        break;
                    }
                case 5:
                    {
                        if (fifthProp == GObeingRemoved)
                        {
                            fifthProp = null;
                            PERSISTENCE.instance.fifthProp = null;
                            slotsFilled = 4;
                            PERSISTENCE.instance.slotsFilled = 4;
                            fourthProp.GetComponent<Collider2D>().enabled = true;
                            // Removing the fifth prop is the only path that clears
                            // containerIsFull, which lets AddProp accept props again.
                            containerIsFull = false;
                        }
                        break;
                    }
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Walks slots 1 to 5 and calls WashCostume on every prop that has a Prop_Costume component.
    /// Empty slots and props without that component are skipped, so the order of washing follows
    /// the stack from bottom to top.
    /// </summary>
    public void WashProps()
    {
        var i = 1;
        while (i < 6)
        {
            print(i);
            switch (i)
            {
                case 1:
                    if (firstProp != null && firstProp.GetComponent<Prop_Costume>())
                    {
                        firstProp.GetComponent<Prop_Costume>().WashCostume();
                    }
                    break;
                case 2:
                    if (secondProp != null && secondProp.GetComponent<Prop_Costume>())
                    {
                        secondProp.GetComponent<Prop_Costume>().WashCostume();
                    }
                    break;
                case 3:
                    if (thirdProp != null && thirdProp.GetComponent<Prop_Costume>())
                    {
                        thirdProp.GetComponent<Prop_Costume>().WashCostume();
                    }
                    break;
                case 4:
                    if (fourthProp != null && fourthProp.GetComponent<Prop_Costume>())
                    {
                        fourthProp.GetComponent<Prop_Costume>().WashCostume();
                    }
                    break;
                case 5:
                    if (fifthProp != null && fifthProp.GetComponent<Prop_Costume>())
                    {
                        fifthProp.GetComponent<Prop_Costume>().WashCostume();
                    }
                    break;
                default:
                    break;
            }
            i++;
        }
    }
    #endregion
}
