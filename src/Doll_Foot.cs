/*
 * Reports the floor a doll's foot touches to its Doll_Controller. Entering a collider on layer 10
 * copies that floor's level, collision setting and position and the staircase state to the parent,
 * then calls SetFloorLayer. Leaving one clears the floor contact only when no other layer-10
 * collider is still overlapped.
 */
using UnityEngine;

public class Doll_Foot : MonoBehaviour
{

    public Vector3 floorColliderVector;
    public Doll_Controller dollParent;
    public int level;
    public ENV_FloorCollider.FloorCollidesWith x;
    /// <summary>
    /// Number of layer-10 colliders the foot overlaps right now.
    /// </summary>
    int counter;

    void Awake()
    {
        dollParent = GetComponentInParent<Doll_Controller>();
        counter = 0;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 10)
        {
            // A layer-10 collider without ENV_FloorCollider leaves level and x at the previous
            // floor's values, and those values are still sent to the parent below.
            if (col.gameObject.GetComponent<ENV_FloorCollider>())
            {
                level = col.gameObject.GetComponent<ENV_FloorCollider>().floorColliderLevel;
                x = col.gameObject.GetComponent<ENV_FloorCollider>().collidesWith;
            }

            counter++;
            floorColliderVector = col.gameObject.transform.position;
            dollParent.collidingWithFloor = true;
            dollParent.FloorLayer = level;
            dollParent.FloorCollisionEnum = x;
            dollParent.floorVector = floorColliderVector;

            if (col.gameObject.tag == "Staircase")
            {
                dollParent.collidingWithStaircase = true;
            }
            dollParent.SetFloorLayer(x);

        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 10)
        {
            // the foot may already stand on the next floor, entered before this one was left
            if (--counter <= 0)
            {
                // Only this foot's level and the parent's floor flag are reset; FloorLayer and
                // floorVector on the parent keep their last values, and the staircase flag is
                // cleared whatever the counter says.
                level = 0;
                dollParent.collidingWithFloor = false;
            }

            if (col.gameObject.tag == "Staircase")
            {
                dollParent.collidingWithStaircase = false;
            }
        }
    }
}
