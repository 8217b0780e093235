/*
 * Drives one covered dish on the dinner table. XMAS_DinnerController calls RevealDishCover(true)
 * to make the cover appear with animation, particles and sound. Tapping it calls UncoverDish,
 * which hides the cover, spawns the thisDish prefab at the cover's position and lets that dish be
 * served from if it is a table dish.
 */
using UnityEngine;

public class XMAS_Dinner_CoveredDish : MonoBehaviour
{
    public XMAS_DinnerController myXMASDinnerController;
    [Header("References to Gift Box Components")]
    public SpriteRenderer mySpriteRenderer;
    public BoxCollider2D myBoxCollider2D;
    public ParticleSystem GiftBoxParticleSystemPoof;
    public ParticleSystem GiftBoxParticleSystemSparkle;
    public AudioSource AudioSourceSparkle;
    public Animator myAnimator;
    public AudioSource AudioSourcePoof;
   


   
    public GameObject thisDish;
    GameObject newDish;

    /// <summary>
    /// true shows the cover and makes it clickable; false hides it, stops the sparkle and plays the
    /// poof sound.
    /// </summary>
    public void RevealDishCover(bool showDish)
    {
        if (showDish == true)
        {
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
            AudioSourcePoof.Play();
        }
    }

    public void UncoverDish()
    
    {
        RevealDishCover(false);
        // The spawned dish is placed at the cover's world position with no rotation and is not
        // parented to the cover.
        newDish = Instantiate(thisDish, this.transform.position, Quaternion.identity);
        // For oven dishes this call does nothing, because UncoverDishOnTable only enables the
        // portion collider when foodSource is table.
        newDish.GetComponent<XMAS_Dinner_Dish>().UncoverDishOnTable();
    }
}
