/*
 * Switches the oven light sprite on or off; the door reference is only held.
 */
using UnityEngine;

public class Machine_Kitchen_Oven : MonoBehaviour
{
    // External references
    public ENV_Door OvenDoor;
    public SpriteRenderer OvenLight;

	public void TriggerLights(bool lightsOn)
    {
        OvenLight.enabled = lightsOn;
    }
}
