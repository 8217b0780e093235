/*
 * Toggles the bathtub on each ActivateBathtub call, firing the matching animator trigger, starting
 * or stopping the particles, and flipping bathtubIsActive to choose the next action.
 */
using UnityEngine;

public class ENV_Bathtub : MonoBehaviour
{
    public bool bathtubIsActive;
    public Animator myAnimator;
    public ParticleSystem myParticleSystem;

    public void ActivateBathtub()
    {
        if (!bathtubIsActive)
        {
            myAnimator.SetTrigger("activate");
            myParticleSystem.Play();
            bathtubIsActive = true;
        }

        else if (bathtubIsActive)
        {
            myAnimator.SetTrigger("deactivate");
            myParticleSystem.Stop();
            bathtubIsActive = false;
        }

    }

}
