/*
 * Each call alternates the burner animation between the activate and deactivate triggers. It
 * reports the new state to the hob through BurnersTapped, true when starting and false when
 * stopping.
 */
using UnityEngine;

public class ENV_Hob_Burners : MonoBehaviour {
    public bool animationIsActive = false;

    public Machine_Kitchen_Hob myHob;
    public Animator myAnimator;

    public void ActivateBurners()
    {
        if (animationIsActive == false)
        {
            myAnimator.SetTrigger("activate");
            animationIsActive = true;

            myHob.BurnersTapped(true);
        }
        else if (animationIsActive == true)
        {
            myAnimator.SetTrigger("deactivate");
            animationIsActive = false;

            myHob.BurnersTapped(false);
        }
    }
}
