/*
 * Attaches glasses and beard props to a doll's head and places them there.
 * CheckIfDollShouldWearAccessory receives the object under the prop and whether the prop is over
 * it. The prop attaches when that object has a Doll_Face with a free slot, or when the Doll_Face
 * already records this prop. On attaching, the prop stops moving, joins the doll's sorting layer,
 * becomes a child of the head, and is marked on both the Doll_Face and its Prop_Controller.
 * PositionAccessory then sets world position, scale and, for sleeping dolls, a quarter turn, based
 * on species, sleeping state and bed direction.
 */
using UnityEngine;

public class Prop_Accessory : MonoBehaviour
{
    // Enumerators
    public enum kindOfAccessory
    {
        glasses,
        beard
    }

    /// <summary>
    /// Chooses the glasses or beard logic in both methods, and which slot on the Doll_Face this
    /// prop fills.
    /// </summary>
    public kindOfAccessory thisAccessoryType;

    // Different offsets per species
    [Header("Kitty Offsets")]
    public Vector2 glassesOffset;
    public Vector2 beardOffset;
    [Header("Bunny Offsets")]
    public Vector2 glassesOffsetBunny;
    public Vector2 beardOffsetBunny;

    [Space(15)]
    public bool isRotated;
    /// <summary>
    /// Copied from the head's directionDollIsSleeping on every check and read by PositionAccessory.
    /// </summary>
    public ENV_Bed.bedDirection accessoryDirection;

    /// <summary>
    /// The head this prop was last checked against; it is cleared when the prop leaves and must be
    /// set before PositionAccessory runs.
    /// </summary>
    public Doll_Face thisDollsHead;

    /// <summary>
    /// Attaching and detaching both go through here, and overDollsHead decides which happens.
    /// </summary>
    public void CheckIfDollShouldWearAccessory(GameObject gameObjectOnHead, bool overDollsHead)
    {
        // Objects without a Doll_Face are ignored entirely, so nothing attaches or detaches for
        // them.
        if (gameObjectOnHead.GetComponent<Doll_Face>()) // If there is a DOLLS character entered reagon
        {
            thisDollsHead = gameObjectOnHead.GetComponent<Doll_Face>();
            accessoryDirection = thisDollsHead.directionDollIsSleeping;

            // if prop is ON/OVER the collider
            if (overDollsHead)
            {
                // Glasses AND this prop is NOT the targeted glasses to be worn
                if (thisAccessoryType == kindOfAccessory.glasses && thisDollsHead.glassesOnHead != gameObject)
                {
                    // Reached for any glasses prop the head does not already record. If the doll
                    // wears other glasses nothing happens, so a doll holds at most one pair.
                    if (!thisDollsHead.isWearingGlasses)
                    {
                        // Kinematic with zero velocity keeps physics from moving the prop once it
                        // is a child of the head.
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        if (gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>())
                        {
                            // Draws the prop on the doll's own sorting layer; props without a
                            // SortingGroup keep their current layer.
                            gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = thisDollsHead.dollSortingGroup;
                        }
                        // Parenting must come before PositionAccessory, which reads
                        // transform.parent for every placement.
                        transform.parent = gameObjectOnHead.transform;
                        PositionAccessory();
                        thisDollsHead.isWearingGlasses = true;
                        thisDollsHead.glassesOnHead = this.gameObject;
                        // The prop needs a Prop_Controller component, since the GetComponent
                        // result is used directly.
                        gameObject.GetComponent<Prop_Controller>().isChildedToDoll = true;
                    }
                }
                // Beard AND this prop is NOT the targeted beard to be worn
                else if (thisAccessoryType == kindOfAccessory.beard && thisDollsHead.beardOnHead != gameObject)
                {
                    // Same rules as for glasses, using the beard slot on the Doll_Face.
                    if (!thisDollsHead.isWearingBeard)
                    {
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        if (gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>())
                        {
                            gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = thisDollsHead.dollSortingGroup;
                        }
                        transform.parent = gameObjectOnHead.transform;
                        PositionAccessory();
                        thisDollsHead.isWearingBeard = true;
                        thisDollsHead.beardOnHead = this.gameObject;
                        gameObject.GetComponent<Prop_Controller>().isChildedToDoll = true;
                    }
                }
                // doll is wearing the same accessory
                else if (thisDollsHead.glassesOnHead == gameObject) // this prop IS the targeted glasses
                {
                    // Reached when the head already records this prop, for example the same
                    // glasses dropped back on after being pulled away. isWearingGlasses is still
                    // true, so the first branch cannot take them, and this branch re-attaches and
                    // re-places them.
                    if (gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>())
                    {
                        gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = thisDollsHead.dollSortingGroup;
                    }
                    transform.parent = gameObjectOnHead.transform;
                    PositionAccessory();
                    thisDollsHead.isWearingGlasses = true;
                    thisDollsHead.glassesOnHead = this.gameObject;
                    gameObject.GetComponent<Prop_Controller>().isChildedToDoll = true;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                else if (thisDollsHead.beardOnHead == gameObject) // this prop IS the targeted beard
                {
                    // The beard counterpart; a beard only reaches this branch when glassesOnHead
                    // is not this prop, because the glasses check above runs first.
                    if (gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>())
                    {
                        gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = thisDollsHead.dollSortingGroup;
                    }
                    transform.parent = gameObjectOnHead.transform;
                    PositionAccessory();
                    thisDollsHead.isWearingBeard = true;
                    thisDollsHead.beardOnHead = this.gameObject;
                    gameObject.GetComponent<Prop_Controller>().isChildedToDoll = true;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
            }
            // if prop is OFF the collider
            else if (!overDollsHead)
            {
                // Only the parent link and the head reference are dropped. The Doll_Face flags and
                // slot, the kinematic body and isChildedToDoll stay as they were, which is what
                // lets the branch above re-attach this prop later.
                transform.parent = null;
                thisDollsHead = null;
            }
        }
    }

    public void PositionAccessory()
    {
        // Scale is reset before placing and then set per species: 0.8 for kitten and BunnyChild, 1
        // for adult and BunnyAdult. A species outside these four keeps scale 1 and an unchanged
        // position.
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        if (thisAccessoryType == kindOfAccessory.glasses)
        {
            if (thisDollsHead.dollSpecies == Doll_Controller.species.cat)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    // Awake: head position plus offset, 2 units lower on z than the head. Example:
                    // a head at (2, 3, 0) with offset (0.1, 0.5) gives (2.1, 3.5, -2).
                    transform.position = new Vector3(transform.parent.position.x + glassesOffset.x, transform.parent.position.y + glassesOffset.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    // Asleep on the left, the offset is turned a quarter turn counter-clockwise,
                    // (x, y) to (-y, x), to match the +90 degree rotation at the end; the example
                    // gives (1.5, 3.1, -2). Directions other than left and right leave the
                    // position untouched.
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - glassesOffset.y, transform.parent.position.y + glassesOffset.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        // The right side uses the clockwise turn, (x, y) to (y, -x), which gives
                        // (2.5, 2.9, -2) for the example.
                        transform.position = new Vector3(transform.parent.position.x + glassesOffset.y, transform.parent.position.y - glassesOffset.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (thisDollsHead.dollSpecies == Doll_Controller.species.kitten)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    transform.position = new Vector3(transform.parent.position.x + glassesOffset.x, transform.parent.position.y + glassesOffset.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - glassesOffset.y, transform.parent.position.y + glassesOffset.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + glassesOffset.y, transform.parent.position.y - glassesOffset.x, transform.parent.position.z - 2f);
                    }
                }
                // Kittens share the kitty offsets with adults but wear the prop at 0.8 scale.
                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else if (thisDollsHead.dollSpecies == Doll_Controller.species.BunnyAdult)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    // Bunny species take their offsets from glassesOffsetBunny under the same
                    // rotation rules.
                    transform.position = new Vector3(transform.parent.position.x + glassesOffsetBunny.x, transform.parent.position.y + glassesOffsetBunny.y, transform.parent.position.z - 2f);
                }
                else if(thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - glassesOffsetBunny.y, transform.parent.position.y + glassesOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                    else if(accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + glassesOffsetBunny.y, transform.parent.position.y - glassesOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (thisDollsHead.dollSpecies == Doll_Controller.species.BunnyChild)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    transform.position = new Vector3(transform.parent.position.x + glassesOffsetBunny.x, transform.parent.position.y + glassesOffsetBunny.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - glassesOffsetBunny.y, transform.parent.position.y + glassesOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + glassesOffsetBunny.y, transform.parent.position.y - glassesOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        else if (thisAccessoryType == kindOfAccessory.beard)
        {
            if (thisDollsHead.dollSpecies == Doll_Controller.species.cat)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    transform.position = new Vector3(transform.parent.position.x + beardOffset.x, transform.parent.position.y + beardOffset.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        // The adult beard turns its offset as the glasses do. For example, offset
                        // (0.2, -0.4) on a head at (2, 3, 0) gives (2.4, 3.2, -2) on the left and
                        // (1.6, 2.8, -2) on the right.
                        transform.position = new Vector3(transform.parent.position.x - beardOffset.y, transform.parent.position.y + beardOffset.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + beardOffset.y, transform.parent.position.y - beardOffset.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (thisDollsHead.dollSpecies == Doll_Controller.species.kitten)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    // Kitten beards use only beardOffset.x: awake it shifts x, and asleep it
                    // shifts y instead, up for left and down for right.
                    transform.position = new Vector3(transform.parent.position.x + beardOffset.x, transform.parent.position.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y + beardOffset.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y - beardOffset.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else if (thisDollsHead.dollSpecies == Doll_Controller.species.BunnyAdult)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    // BunnyAdult beards follow the adult pattern, using beardOffsetBunny.
                    transform.position = new Vector3(transform.parent.position.x + beardOffsetBunny.x, transform.parent.position.y + beardOffsetBunny.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - beardOffsetBunny.y, transform.parent.position.y + beardOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + beardOffsetBunny.y, transform.parent.position.y - beardOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (thisDollsHead.dollSpecies == Doll_Controller.species.BunnyChild)
            {
                if (!thisDollsHead.dollIsSleeping)
                {
                    // BunnyChild beards follow the kitten pattern, using beardOffsetBunny.x alone.
                    transform.position = new Vector3(transform.parent.position.x + beardOffsetBunny.x, transform.parent.position.y, transform.parent.position.z - 2f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (accessoryDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y + beardOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                    else if (accessoryDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y - beardOffsetBunny.x, transform.parent.position.z - 2f);
                    }
                }
                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        else { Debug.Log("Error inside Prop_Accessory > PositionAccessory()"); }
        // if doll is sleeping
        if (thisDollsHead.dollIsSleeping && !isRotated)
        {
            // Transform.Rotate turns relative to the current rotation, so a prop already turned
            // (isRotated) is not turned again; an awake doll gets no rotation change here.
            if(accessoryDirection == ENV_Bed.bedDirection.left)
            {
                transform.Rotate(new Vector3(0f, 0f, 90f));
            }
            else if (accessoryDirection == ENV_Bed.bedDirection.right)
            {
                transform.Rotate(new Vector3(0f, 0f, -90f));
            }
            isRotated = true;
        }
    }
}
