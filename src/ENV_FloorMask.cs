/*
 * Sets isOverFloorMask on the Doll_Controller on or above any collider entering this trigger and
 * clears it on exit; colliders with no such parent are ignored.
 */
using UnityEngine;

public class ENV_FloorMask : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponentInParent<Doll_Controller>())
        {
            col.GetComponentInParent<Doll_Controller>().isOverFloorMask = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.GetComponentInParent<Doll_Controller>())
        {
            col.GetComponentInParent<Doll_Controller>().isOverFloorMask = false;
        }
    }
}
