/*
 * Each tap on the collider flips FT_active and fires the matching activate or deactivate trigger
 * on the assigned animator.
 */
using UnityEngine;

public class FixedTapable : MonoBehaviour
{
    public bool FT_active = false;
    public Animator myAnimator;

    private void OnMouseDown()
    {
        if (FT_active == true)
        {
            myAnimator.SetTrigger("deactivate");
            FT_active = false;
        }
        else if (FT_active == false)
        {
            myAnimator.SetTrigger("activate");
            FT_active = true;
        }
    }
}
