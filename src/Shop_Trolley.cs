/*
 * Lets a doll take hold of a selected trolley prop. The trigger handlers remember the first
 * DollBody collider touched while the trolley's grandparent is unset. CheckIfTrolleyBeingHeld then
 * checks that this doll has both paws free. If so, it reparents the trolley's parent under the
 * doll, snaps it to pushedPosition and tells the doll to push. UpdateAppearance restores the
 * unheld handlebar sprite and tells any remembered doll to stop pushing.
 */
using UnityEngine;

public class Shop_Trolley : MonoBehaviour
{
    public bool touchingADoll;
    public Collider2D colliderOnDoll;

    public SpriteRenderer HandleBarRenderer;
    public Sprite heldHandleBarSprite;
    public Sprite unheldHandleBarSprite;

    public Vector3 pushedPosition;

    public UnityEngine.Rendering.SortingGroup mySortingGroup;

    public void CheckIfTrolleyBeingHeld()
    {
        if (touchingADoll)
        {
            if (!colliderOnDoll.GetComponentInParent<Doll_Controller>().holdingPropInLeftPaw &&
                !colliderOnDoll.GetComponentInParent<Doll_Controller>().holdingPropInRightPaw)
            {
                // This moves the trolley's parent under the doll's parent so it follows the doll.
                // It also makes transform.parent.parent non-null, which switches off the trigger
                // tracking below.
                gameObject.transform.parent.parent = colliderOnDoll.transform.parent;
                transform.parent.localPosition = pushedPosition;
                HandleBarRenderer.sprite = heldHandleBarSprite;

                colliderOnDoll.GetComponentInParent<Doll_Controller>().PushTrolley(true);
            }
        }
        else
        {
            // Drops a stale doll reference when nothing is being touched.
            colliderOnDoll = null;
        }
    }

    public void UpdateAppearance()
    {
        HandleBarRenderer.sprite = unheldHandleBarSprite;
        if (colliderOnDoll)
        {
            colliderOnDoll.GetComponentInParent<Doll_Controller>().PushTrolley(false);
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (GetComponentInParent<Prop_Controller>().isSelected && otherCollider.tag == "DollBody")
        {
            if (transform.parent.parent == null)
            {
                touchingADoll = true;
                // Keeps the first doll; a second overlapping doll does not replace it.
                if (!colliderOnDoll)
                {
                    colliderOnDoll = otherCollider;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (transform.parent.parent == null)
        {
            if (otherCollider.tag == "DollBody")
            {
                if (colliderOnDoll)
                {
                    // Only the exit of the remembered doll clears the contact; other dolls leaving
                    // are ignored.
                    if (otherCollider.gameObject == colliderOnDoll.gameObject)
                    {
                        colliderOnDoll = null;
                        touchingADoll = false;
                    }
                }
            }
        }
    }
}
