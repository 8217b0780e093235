/*
 * Detects floor colliders under a prop and pushes the floor's position, level and collision
 * setting to the parent Prop_Controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prop_Foot : MonoBehaviour
{

    public Vector3 floorColliderVector;
    public Prop_Controller propParent;

    public int level;
    public ENV_FloorCollider.FloorCollidesWith x;
public BoxCollider2D mycollider;
    void Awake()
    {
        propParent = GetComponentInParent<Prop_Controller>();
        mycollider = GetComponent<BoxCollider2D>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 10 || col.gameObject.layer == 9)
        {
            // A "ShopCounter" collider counts as floor only while the prop's parent is tagged
            // "Unpurchased"; other colliders on those two layers always count.
            if ((transform.parent.tag == "Unpurchased" && col.tag == "ShopCounter") || col.tag != "ShopCounter")
            {
				// Without an ENV_FloorCollider, level and x keep their previous values and those
				// are still sent to the parent.
				if (col.gameObject.GetComponent<ENV_FloorCollider>())
				{
					level=col.gameObject.GetComponent<ENV_FloorCollider>().floorColliderLevel;
					x = col.gameObject.GetComponent<ENV_FloorCollider>().collidesWith;
				}
                floorColliderVector = col.gameObject.transform.position;
				propParent.collidingWithFloor= true;

				propParent.FloorLayer=level;

				propParent.FloorCollisionEnum = x; 
				propParent.floorVector = floorColliderVector;
				propParent.SetFloorLayer(x);
            }
        }

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 10 || col.gameObject.layer == 9)
        {
          	// Exiting resets level to 30 but only clears the parent's collision flag; the parent's
          	// floor layer stays as last set.
          	level = 30;
            propParent.collidingWithFloor = false;
        }
    }
}
