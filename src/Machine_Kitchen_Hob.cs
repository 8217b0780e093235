/*
 * Stores the burner state from each tap and raises the matching static event; being static,
 * listeners hear taps from every hob instance.
 */
using UnityEngine;

public class Machine_Kitchen_Hob : MonoBehaviour {
    public delegate void BurnersSwitchedOn();
    public static event BurnersSwitchedOn OnActivateBurners;

    public delegate void BurnersSwitchedOff();
    public static event BurnersSwitchedOff OnDeactivateBurners;

    public bool isOn;

    public void BurnersTapped(bool switchedOn)
    {
        isOn = switchedOn;
        // The null checks skip raising an event when nothing has subscribed.
        if (isOn && OnActivateBurners != null)
        {
            OnActivateBurners();
        }
        else if (!isOn && OnDeactivateBurners != null)
        {
            OnDeactivateBurners();
        }
    }
}
