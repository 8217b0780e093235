/*
 * Shows or hides the dishwasher drawer sprite to match the open flag, and plays the particle
 * effect only when opening.
 */
using UnityEngine;

public class Machine_Kitchen_Dishwasher : MonoBehaviour {
    // External References
    public ENV_Door DishwasherDoor;
    public SpriteRenderer DishwasherDrawer;
    public ParticleSystem myParticleSystem;



    public void TriggerParticleEffect(bool open)
    {
        DishwasherDrawer.enabled = open;
        if (open)
        {
            myParticleSystem.Play();
        }
    }
}
