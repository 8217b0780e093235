/*
 * Manages one gift-box slot under the tree. RevealGiftBox(true) marks the slot taken and shows the
 * box with effects. UnWrapGift hides the box, has XMAS_Controller pick a present, spawns it at the
 * box's position and records this slot in the present's Prop_Controller. RemoveGiftFromTree makes
 * the slot available again and lowers the controller's box count, so
 * XMAS_Controller.ReturnNextAvailableGiftBox can hand this slot out once more.
 */
using UnityEngine;

public class XMAS_Present : MonoBehaviour
{
   public bool isAvailable;
    public XMAS_Controller myXMASController;
    [Header("References to Gift Box Components")]
    public SpriteRenderer mySpriteRenderer;
    public BoxCollider2D myBoxCollider2D;
    public ParticleSystem GiftBoxParticleSystemPoof;
    public ParticleSystem GiftBoxParticleSystemSparkle;
    public AudioSource AudioSourceSparkle;
    public Animator myAnimator;

    [Header("References to Gift Components")]
    public ParticleSystem GiftGlow_PE;
    public ParticleSystem GiftConfetti_PE;
    public AudioSource AudioSourcePoof;
    GameObject newGift;
   
    /// <summary>
    /// Only the true branch clears isAvailable; hiding the box leaves the slot taken until
    /// RemoveGiftFromTree runs.
    /// </summary>
    public void RevealGiftBox(bool showbox)
    {
        if(showbox == true)
        {
            isAvailable = false;
            mySpriteRenderer.enabled = true;
            myBoxCollider2D.enabled = true;
            myAnimator.SetTrigger("true");
            GiftBoxParticleSystemPoof.Play();
            GiftBoxParticleSystemSparkle.Play();
            AudioSourceSparkle.Play();
        }
        else
        {
            mySpriteRenderer.enabled = false;
            myBoxCollider2D.enabled = false;
            GiftBoxParticleSystemSparkle.Stop();
            GiftConfetti_PE.Play();
            AudioSourcePoof.Play();
        }
    }

    public void UnWrapGift()
    
    {   
        RevealGiftBox(false);
        GiftGlow_PE.Play();
        // Must run before the next line, which reads the nextPresent value it sets.
        myXMASController.SelectNextGift();
        newGift = Instantiate(myXMASController.PresentList[myXMASController.nextPresent], this.transform.position, Quaternion.identity);
        // Records this slot on the spawned present.
        newGift.GetComponent<Prop_Controller>().presentSlot = this.gameObject;
    }

    public void RemoveGiftFromTree()
    {
        GiftGlow_PE.Stop();
        isAvailable = true;

        myXMASController.CheckBoxAvailable(false);
    }

}
