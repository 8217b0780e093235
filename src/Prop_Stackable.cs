/*
 * Lets a prop stack onto another stackable prop. Trigger callbacks track a free target below that
 * allows stacking; StackProp then either moves this prop's top object under the target's top
 * object at an offset, or detaches it to the scene root. The object two levels above this
 * component is what gets reparented and moved, and the parent SortingGroup is disabled while
 * stacked and re-enabled whenever the prop is detached.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prop_Stackable : MonoBehaviour
{

    [Header("Permissions")]

    public bool canBeStackedOn;

    // I'm currently using this for the ToyBlocks - they're the only prop that should be able to stack
    public bool canStackOnOtherProps;

    [Header("Status")]

    public bool overProp;
    public bool isStacked;
    public bool hasStackedProp;

    [Header("Gameobject References")]

    public GameObject otherPropGO;
    public GameObject lastPropGO;

    public Prop_Controller myPropController;

    [Header("Offsets")]

    public Vector3 myStackOffset;
    public Vector3 otherPropStackOffset;

    private Vector3 stackPosition;

    private UnityEngine.Rendering.SortingGroup mySortingGroup;

    void Awake()
    {
        mySortingGroup = GetComponentInParent<UnityEngine.Rendering.SortingGroup>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        // Only an unstacked prop allowed to stack may pick a target, and the target's
        // Prop_Stackable must allow stacking on it and have nothing stacked on it yet.
        if (!isStacked && canStackOnOtherProps)
            if (col.gameObject.GetComponentInParent<Prop_Stackable>())
                if (col.gameObject.GetComponentInParent<Prop_Stackable>().canBeStackedOn)
                    if(!col.gameObject.GetComponentInParent<Prop_Stackable>().hasStackedProp)
                    {
                        overProp = true;
                        otherPropGO = col.gameObject;
                    }

    }

    void OnTriggerExit2D(Collider2D col)
    {
        // The target is released only while this prop is selected, which frees the target and
        // restores sorting; otherwise leaving the collider keeps the link.
        if (col.gameObject == otherPropGO && myPropController.isSelected)
        {
            overProp = false;
        
            otherPropGO.GetComponentInParent<Prop_Stackable>().hasStackedProp = false;
            otherPropGO = null;
            mySortingGroup.enabled = true;
        }
    }

    public void StackProp()
    {

        if (canStackOnOtherProps)
        {
            // Whether or not this prop was already stacked, being over a target marks that target
            // occupied and restacks; not being over one detaches this prop.
            if (isStacked)
            {
                if (!overProp)
                {
                    transform.parent.parent.parent = null;
                    isStacked = false;
                    mySortingGroup.enabled = true;
                }
                else if (overProp)
                {
                    otherPropGO.GetComponentInParent<Prop_Stackable>().hasStackedProp = true;
                    if (otherPropGO == lastPropGO)
                    {
                        ChildThisProp();
                    }
                    else if (overProp && otherPropGO != lastPropGO)
                    {
                        ChildThisProp();
                    }
                }
            }

            else if (overProp && otherPropGO)
            {
                otherPropGO.GetComponentInParent<Prop_Stackable>().hasStackedProp = true;
                ChildThisProp();
                
            }
            else if (!overProp)
            {
                transform.parent.parent.parent = null;
                isStacked = false;
                mySortingGroup.enabled = true;
            }
        }
    }

    public void UnStackProp()
    {
        // Needs a known target so its hasStackedProp can be cleared before detaching.
        if (isStacked && otherPropGO != null)
        {
            otherPropGO.GetComponentInParent<Prop_Stackable>().hasStackedProp = false;
            transform.parent.parent.parent = null;
            isStacked = false;
               mySortingGroup.enabled = true;
            }
    }

    void CalculateStackingOffset()
    {
        // The offsets add onto the target's position: a target at (0, 1, 0) with
        // otherPropStackOffset (0, 0.5, 0) and this prop's myStackOffset (0, 0.2, 0) gives (0,
        // 1.7, 0).
        stackPosition = otherPropGO.transform.position + otherPropGO.GetComponentInParent<Prop_Stackable>().otherPropStackOffset + myStackOffset;
    }

    void ChildThisProp()
    {
        //stack the prop
        transform.parent.parent.parent = otherPropGO.transform.parent.parent;
        CalculateStackingOffset();
        // Position is set in world space after reparenting, so the new parent's transform does not
        // change where the prop lands.
        transform.parent.parent.position = stackPosition;
        isStacked = true;
        lastPropGO = otherPropGO;
        mySortingGroup.enabled = false;
    }
}
