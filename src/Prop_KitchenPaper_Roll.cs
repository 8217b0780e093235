/*
 * Tracks whether a dragged kitchen roll is over an empty holder, and when told to check, hides the
 * roll and has the holder refill itself.
 */
using UnityEngine;

public class Prop_KitchenPaper_Roll : MonoBehaviour {

    public bool isOverEmptyKitchenRollHolder = false;
    public GameObject rollHolderReference;

    bool isEmpty;

    public void OverHolder(bool overHolderBool, Collider2D otherCollider, bool holderIsEmpty)
    {
        // Stored even when the roll leaves or the holder is full, so it always names the most
        // recently reported holder.
        rollHolderReference = otherCollider.gameObject;

        if (overHolderBool && holderIsEmpty)
        {
            isOverEmptyKitchenRollHolder = true;
        }
        else if (!overHolderBool || !holderIsEmpty)
        {
            isOverEmptyKitchenRollHolder = false;
        }
    }

    public void CheckIfRollSHouldGoInHolder()
    {
        // Only acts when the last OverHolder call reported an empty holder. The stored object must
        // carry ENV_KitchenRollHolder.
        if (isOverEmptyKitchenRollHolder)
        {
            gameObject.SetActive(false);
            rollHolderReference.GetComponent<ENV_KitchenRollHolder>().ReplaceKitchenRoll();
        }
    }

}
