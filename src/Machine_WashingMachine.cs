/*
 * Fires Animator triggers for the wash cycle: open false sets Activate and open true sets
 * Deactivate; the door reference is only held.
 */
using UnityEngine;

public class Machine_WashingMachine : MonoBehaviour
{
    // External references
    public ENV_Door WashingMachineDoor;
    public Animator washCycleAnimator;

    // Method triggered
    public void TriggerWashCycle(bool open)
    {
        if (!open)
        {
            washCycleAnimator.SetTrigger("Activate");
        }
        else if (open)
        {
            washCycleAnimator.SetTrigger("Deactivate");
        }
    }
}
