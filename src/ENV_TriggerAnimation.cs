/*
 * Each call fires the animator's activate trigger. When canBeSwitchedOff is set, calls instead
 * alternate between activate and deactivate, and animationIsActive records which was last sent.
 * Without that option animationIsActive is never changed.
 */
using UnityEngine;

public class ENV_TriggerAnimation : MonoBehaviour
{
    public bool canBeSwitchedOff = false;
    public bool animationIsActive = false;

    public Animator myAnimator;

    public void TriggerAnimation()
    {
        if (canBeSwitchedOff == false)
        {
            myAnimator.SetTrigger("activate");
        }
        else if (canBeSwitchedOff == true)
        {
            if (animationIsActive == false)
            {
                myAnimator.SetTrigger("activate");
                animationIsActive = true;
            }
            else if (animationIsActive == true)
            {
                myAnimator.SetTrigger("deactivate");
                animationIsActive = false;
            }
        }
    }
}
