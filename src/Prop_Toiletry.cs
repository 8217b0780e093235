/*
 * Models a handheld toiletry prop with a limited number of uses. Shampoo washes a doll head's hair
 * when the selected prop enters its trigger, and perfume plays a particle spray on request. Both
 * count numberOfUses down and, once it is spent, rotate the object 90 degrees a single time to
 * show it is empty. A toilet roll instead records through OverHolder whether it hovers over an
 * empty roll holder; on release, CheckIfRollSHouldGoInHolder hides the roll and tells that holder
 * to replace its roll.
 */
using UnityEngine;


public class Prop_Toiletry : MonoBehaviour
{
    [Header("References to Components")]
    public Prop_Controller myPropController;

    // References for perfumes
    public ParticleSystem myParticleSystem;
    /// <summary>
    /// Set by OverHolder, and true only while the last report was over a holder flagged as empty.
    /// </summary>
    public bool isOverEmptyToiletRollHolder;

    public enum toiletryType
    {
        ToiletPaperRoll = 0,
        Shampoo = 1,
        Perfume = 2,
    }
    public toiletryType thisToiletry;

    /// <summary>
    /// Awake sets 2 for perfume and 3 for shampoo; a toilet roll keeps its inspector value.
    /// </summary>
    public int numberOfUses;

    [Header("Toilet Roll Holder involved in collision")]
    public GameObject rollHolderReference;
    /// <summary>
    /// Guards the empty rotation so it happens once, whether it is reached by a trigger exit or by
    /// stopping the spray.
    /// </summary>
    private bool isEmpty;

    // Use this for initialization
    void Awake()
    {
        myPropController = GetComponentInParent<Prop_Controller>();
        if (thisToiletry == toiletryType.Perfume)
        {
            numberOfUses = 2;
        }
        else if (thisToiletry == toiletryType.Shampoo)
        {
            numberOfUses = 3;
        }
    }

    #region HairCollisions

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (thisToiletry == toiletryType.Shampoo && otherCollider.gameObject.tag == "DollHead")
        {
            if (otherCollider.GetComponent<Doll_Head>() != null)
            {
                // Uses are counted only while the prop is held. A shampoo with 3 uses washes on
                // three entries, and the fourth entry does nothing.
                if (myPropController.isSelected && numberOfUses > 0)
                {
                    otherCollider.GetComponent<Doll_Head>().WashHair();
                    numberOfUses--;
                }
            }
        }
    }

    #endregion

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (thisToiletry != toiletryType.ToiletPaperRoll)
        {
            // This runs when any collider leaves, so a shampoo emptied on its third wash tips over
            // when the head moves away rather than during contact.
            if (numberOfUses <= 0)
            {
                if (!isEmpty)
                {
                    isEmpty = true;
                    transform.Rotate(new Vector3(0f, 0f, 90f));
                }
            }
        }
    }



    #region ToiletRoll

    public void CheckIfRollSHouldGoInHolder()
    {
        // Called from prop controller script on touch ended
        if (isOverEmptyToiletRollHolder)
        {
            gameObject.SetActive(false);
            rollHolderReference.GetComponent<ENV_ToiletRollHolder>().ReplaceToiletRoll();
        }
    }

    public void OverHolder(bool overHolderBool, Collider2D otherCollider, bool holderIsEmpty)
    {
        // The reference is stored even when the holder is occupied, so it always names the last
        // holder reported.
        rollHolderReference = otherCollider.gameObject;
        if (overHolderBool && holderIsEmpty)
        {
            isOverEmptyToiletRollHolder = true;
        }
        else if (overHolderBool && !holderIsEmpty)
        {
            isOverEmptyToiletRollHolder = false;
        }
        else if (!overHolderBool)
        {
            isOverEmptyToiletRollHolder = false;
        }
    }

    #endregion

    #region Perfume
    /// <summary>
    /// true starts a spray that costs one use; false stops the particles and tips the bottle if no
    /// uses remain. With 2 uses the sequence is true (1 left), false, true (0 left), then false,
    /// which rotates it.
    /// </summary>
    public void SprayPerfume(bool sprayScent)
    {
        if (myParticleSystem != null)
        {
            if (sprayScent)
            {
                if (numberOfUses > 0)
                {
                    myParticleSystem.Play();
                    numberOfUses--;
                }
            }
            else if (!sprayScent)
            {
                myParticleSystem.Stop();
                if (numberOfUses <= 0 && !isEmpty)
                {
                    isEmpty = true;
                    transform.Rotate(new Vector3(0f, 0f, 90f));
                }
            }
        }
    }
    #endregion
}
