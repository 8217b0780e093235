/*
 * Passes food and drink held over a doll's mouth to the item's Prop_Food or Prop_Drink script
 * together with the mouth collider, and plays the eating particles and sound when EatSomething is
 * called.
 */
using UnityEngine;

public class Doll_Mouth : MonoBehaviour
{

    [Header("Reference to Components")]
    public ParticleSystem myParticleSystem;
    public Collider2D myCollider;
    public AudioSource myAudioSource;


    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        if (otherCollider.tag == "Food")
        {
            otherCollider.GetComponentInChildren<Prop_Food>().OverMouth(true, myCollider);
        }

        else if (otherCollider.tag == "Drink")
        {
            otherCollider.GetComponentInChildren<Prop_Drink>().OverMouth(myCollider);
        }
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        // Exit is handled only for food, and skipped when the food object is no longer active in
        // the hierarchy.
        if (otherCollider.gameObject.activeInHierarchy == true && otherCollider.tag == "Food")
        {
            if (otherCollider.gameObject.activeInHierarchy == true)
            {
                otherCollider.GetComponentInChildren<Prop_Food>().OverMouth(false, myCollider);
            }
        }

    }

    public void EatSomething()
    {
        myParticleSystem.Play();
        myAudioSource.Play();
    }
}
