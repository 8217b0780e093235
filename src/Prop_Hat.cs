/*
 * Places headwear on a doll's head. CheckIfDollShouldWearHat decides whether the hat attaches to
 * the Doll_Head it overlaps: it freezes the hat's Rigidbody2D, copies the doll's sorting layer,
 * makes the hat a child of the head, tucks ears for anything but headbands, then positions the hat
 * and records it on the head. PositionHeadwear picks an offset and scale from the doll's species
 * and sleep direction, rotating the hat once for sleeping dolls.
 */
using UnityEngine;
using UnityEngine.UI;


public class Prop_Hat : MonoBehaviour {

    /// <summary>
    /// Headbands skip ear tucking; all other headwear hides the doll's ears when attached.
    /// </summary>
    public bool isHeadband;

    [Header("Kitty Offsets")]

    public Vector2 hatOffsetKitty;

    [Header("Bunny Offsets")]

    public Vector2 hatOffsetBunny;

    public Doll_Head thisDollsHead;

    /// <summary>
    /// Set once the sleeping rotation is applied and never cleared in this class, so each hat
    /// instance is rotated at most once.
    /// </summary>
    public bool isRotated;


    public ENV_Bed.bedDirection hatDirection;




    public void CheckIfDollShouldWearHat(GameObject gameObjectOnHead, bool overDollsHead)
    {

        // Objects without a Doll_Head are ignored entirely.
        if (gameObjectOnHead.GetComponent<Doll_Head>())
        {

            thisDollsHead = gameObjectOnHead.GetComponent<Doll_Head>();
            // The bed direction is copied on every call, before PositionHeadwear reads it.
            hatDirection = thisDollsHead.directionDollIsSleeping;


            if (overDollsHead)
            {
               
                // A head already wearing a different hat is left alone; only a free head, or the
                // head this hat already sits on, takes the hat.
                if (thisDollsHead.hatOnHead != gameObject)
                {
                    
                    if(!thisDollsHead.isWearingHat)
                    {
                        // Kinematic with zero velocity keeps physics from carrying the hat away
                        // once it is parented to the head.
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                        // change the sorting group of the hat
                        if (gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>())
                        {
                            gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = thisDollsHead.dollSortingGroup;
                        }

                        // child the hat to the doll's head
                        transform.parent = gameObjectOnHead.transform;

                        //check if there's any DOLL ear to be tucked!
                        if (!isHeadband)
                        {
                            TuckDollEars(true);
                        }

                        // Runs after parenting because it places the hat relative to
                        // transform.parent.position.
                        PositionHeadwear();

                        thisDollsHead.isWearingHat = true;
                        thisDollsHead.hatOnHead = gameObject;
                        GetComponent<Prop_Controller>().isChildedToDoll = true;
                    }
                }
                else if (thisDollsHead.hatOnHead == gameObject)
                {

                    if (gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>())
                    {
                        gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = thisDollsHead.dollSortingGroup;
                    }
                    // child the hat to the doll's head
                    transform.parent = gameObjectOnHead.transform;

                    if (!isHeadband)
                    {
                        TuckDollEars(true);
                    }

                    PositionHeadwear();
                    thisDollsHead.isWearingHat = true;
                    thisDollsHead.hatOnHead = gameObject;
                    GetComponent<Prop_Controller>().isChildedToDoll = true;

                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                }
            }
            else if (!overDollsHead)
            {
                // Moving off the head only unparents the hat and drops the head reference; the
                // head's isWearingHat, hatOnHead and ear state are not reset here.
                transform.parent = null;
                thisDollsHead = null;
            }
        }
    }

    public void PositionHeadwear()
    {

        // Scale is reset to 1 first, so a species not listed keeps full scale and its current
        // position.
        gameObject.transform.localScale = new Vector3(1f, 1.0f, 1.0f);

        switch (thisDollsHead.dollSpecies)
        {

            case Doll_Controller.species.cat:
                if (!thisDollsHead.dollIsSleeping)
                {
                    // An awake doll gets the hat 0.35 above the head plus the offset, 2 units
                    // nearer in z: with hatOffsetKitty (0.1, 0.2) and the head at (5, 3, 0) it
                    // lands at (5.1, 3.55, -2).
                    transform.position = new Vector3(transform.parent.position.x + hatOffsetKitty.x , transform.parent.position.y + 0.35f +  hatOffsetKitty.y, transform.parent.position.z - 2.0f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (hatDirection == ENV_Bed.bedDirection.left)
                    {
                        // Facing left, the hat moves 0.35 plus offset y to the left at head
                        // height; offset x is not used.
                        transform.position = new Vector3(transform.parent.position.x - 0.35f - hatOffsetKitty.y, transform.parent.position.y, transform.parent.position.z - 2.0f);

                    }
                    else if (hatDirection == ENV_Bed.bedDirection.right)
                    {
                        // Facing right, with the same offset and head, the hat goes to (5.55, 2.9,
                        // -2).
                        transform.position = new Vector3(transform.parent.position.x + 0.35f + hatOffsetKitty.y, transform.parent.position.y - hatOffsetKitty.x, transform.parent.position.z - 2.0f);

                    }
                }
                gameObject.transform.localScale = new Vector3(1f, 1f, 1.0f);
                break;

            case Doll_Controller.species.kitten:
                if (!thisDollsHead.dollIsSleeping)
                {
                    transform.position = new Vector3(transform.parent.position.x + hatOffsetKitty.x,  transform.parent.position.y + 0.35f + hatOffsetKitty.y,  transform.parent.position.z - 2.0f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (hatDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - 0.35f - hatOffsetKitty.y, transform.parent.position.y, transform.parent.position.z - 2.0f);

                    }
                    else if (hatDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + 0.35f + hatOffsetKitty.y, transform.parent.position.y - hatOffsetKitty.x, transform.parent.position.z - 2.0f);

                    }
                }
                // Kittens and adult bunnies are scaled to 0.8, child bunnies to 0.7, and cats stay
                // at 1.
                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;

            // Both bunny species use hatOffsetBunny under the same placement rules as the cat
            // species.
            case Doll_Controller.species.BunnyAdult:
                if (!thisDollsHead.dollIsSleeping)
                {
                    transform.position = new Vector3(transform.parent.position.x + hatOffsetBunny.x,   transform.parent.position.y + 0.35f + hatOffsetBunny.y,  transform.parent.position.z - 2.0f);
                }
                else if (thisDollsHead.dollIsSleeping)
                {
                    if (hatDirection == ENV_Bed.bedDirection.left)
                    {
                        transform.position = new Vector3(transform.parent.position.x - 0.35f - hatOffsetBunny.y, transform.parent.position.y, transform.parent.position.z - 2.0f);

                    }
                    else if (hatDirection == ENV_Bed.bedDirection.right)
                    {
                        transform.position = new Vector3(transform.parent.position.x + 0.35f + hatOffsetBunny.y, transform.parent.position.y - hatOffsetBunny.x, transform.parent.position.z - 2.0f);

                    }
                }

                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
        

            case Doll_Controller.species.BunnyChild:
            if (!thisDollsHead.dollIsSleeping)
            {
                transform.position = new Vector3(transform.parent.position.x + hatOffsetBunny.x,   transform.parent.position.y + 0.35f + hatOffsetBunny.y,   transform.parent.position.z - 2.0f);
            }
            else if (thisDollsHead.dollIsSleeping)
            {

                if (hatDirection == ENV_Bed.bedDirection.left)
                {
                    transform.position = new Vector3(transform.parent.position.x - 0.35f - hatOffsetBunny.y, transform.parent.position.y, transform.parent.position.z - 2.0f);

                }
                else if (hatDirection == ENV_Bed.bedDirection.right)
                {
                    transform.position = new Vector3(transform.parent.position.x + 0.35f + hatOffsetBunny.y, transform.parent.position.y - hatOffsetBunny.x, transform.parent.position.z - 2.0f);

                }
            }

                gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                break;

            default:
                Debug.Log("Wear the hat");
                break;

        }


        // Rotation comes after positioning: 90 degrees for left and -90 for right, and isRotated
        // becomes true even when the direction is neither.
        if (thisDollsHead.dollIsSleeping && !isRotated)
        {
            if (hatDirection == ENV_Bed.bedDirection.left)
            {
                transform.Rotate(new Vector3(0f, 0f, 90f));

            }

            else if (hatDirection == ENV_Bed.bedDirection.right)
            {
                transform.Rotate(new Vector3(0f, 0f, -90f));
            }

            isRotated = true;
        }
    }

    public void TuckDollEars(bool tuckThem)
    {
        // Passes the flag straight to the head's HideEars, and does nothing without a stored head.
        if (thisDollsHead)
        {
            if (!tuckThem)
            {
                thisDollsHead.HideEars(false);
            }
            else if (tuckThem)
            {
                thisDollsHead.HideEars(true);
            }
        }

    }
}
