/*
 * Tapping this collider calls ActivateDoor on the assigned door.
 */
using UnityEngine;

public class bullshitScript : MonoBehaviour
{

    public ENV_Door myDoor;

    private void OnMouseDown()
    {
        myDoor.ActivateDoor();
    }
}
