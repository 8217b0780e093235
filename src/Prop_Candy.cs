/*
 * On the first OnSelect, clones this candy in place, shows its child sprite and disables the
 * in-unit collider; later selects do nothing.
 */
using UnityEngine;

public class Prop_Candy : MonoBehaviour
{
    // Variables
    private bool oneUse;
    public Collider2D inUnitCollider;
    public Collider2D outOfUnitCollider;
    private Vector3 spawnLocation;

    // function fires at level wakeup
    private void Awake()
    {
        spawnLocation = transform.position;
        oneUse = true;
    }

    public void OnSelect()
    {
        if(oneUse)
        {
            // The clone runs its own Awake, so it starts with oneUse true.
            Instantiate(gameObject);

            GetComponentInChildren<SpriteRenderer>().enabled = true;
            oneUse = false;
            inUnitCollider.enabled = false;
        }
    }
}
