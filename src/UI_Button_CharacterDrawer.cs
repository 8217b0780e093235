/*
 * Shifts this object up by moveUpBy world units each time MoveButtonUp runs, and repeated calls
 * add up.
 */
using UnityEngine;

public class UI_Button_CharacterDrawer : MonoBehaviour
{
    public float moveUpBy;

    public void MoveButtonUp()
    {
        Vector3 newPosition = new Vector3(transform.position.x, transform.position.y + moveUpBy, transform.position.z);
        transform.position = newPosition;
    }
}
