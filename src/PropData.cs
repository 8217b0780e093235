using UnityEngine;

[System.Serializable]

// This is where we will insert what we want to remember about a prop
public class PropData
{
    // location data
    public Vector3 position;

    // held by a doll (its dollID)
    public bool isBeingHeld;
    public int dollBeingHeldBy;

    // thrown away (bin or toilet)
    public bool isDisabled;
}
