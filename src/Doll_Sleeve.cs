/*
 * Swaps a sleeve sprite to the given outfit index, picking from the straight-arm or bent-arm list
 * in PERSISTENCE by the arm's state, and records that index on the arm.
 */
using UnityEngine;

public class Doll_Sleeve : MonoBehaviour
{
    [Header("Reference to Components")]
    public Doll_Arm myArm;
    public SpriteRenderer mySpriteRenderer;

    public void ChangeArmOutfit(int toCostumeIndex)
    {
        if (myArm.armIsBent == false)
        {
            mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForStraightArm[toCostumeIndex];
            myArm.currentOutfitIndex = toCostumeIndex;
        }

        else if (myArm.armIsBent == true)
        {
            mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForBentArm[toCostumeIndex];
            myArm.currentOutfitIndex = toCostumeIndex;
        }
    }
}
