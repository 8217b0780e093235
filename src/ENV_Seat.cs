/*
 * Holds a seat's occupancy, position and custom layer options. When dollInChair's own object
 * leaves the trigger, the seat is marked free and the reference is cleared. Any other exiting
 * object is ignored.
 */
using UnityEngine;

public class ENV_Seat : MonoBehaviour {
	public bool isOccupied;
	public Vector2 seatPosition;

    [Header("Doll Game Object")]
    public GameObject dollInChair;

    [Header("Custom Layer Options")]
    public bool CustomLayer;
    public string CustomLayerName;

	private void OnTriggerEnter2D (Collider2D otherCollider) 
	{
		if (otherCollider.gameObject.tag == "Butt")
		{
		}
	}
	
	private void OnTriggerExit2D (Collider2D otherCollider) 
	{
		if (otherCollider.gameObject == dollInChair)
		{
            isOccupied = false;
            dollInChair = null;
		}
	}
	
}
