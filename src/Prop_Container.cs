/*
 * Sits on the "Container" trigger of a carry prop and holds the props dropped on it. AddProp
 * freezes the prop's physics, parents it to the container so it travels with it, one unit in
 * front of it so a touch there finds the prop before the container, and sets its inContainer
 * flag; RemoveProp clears the flag and forgets the prop. A prop that is itself a container is
 * never taken in.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prop_Container : MonoBehaviour
{
    public List<GameObject> propsInContainer;

    public void AddProp(GameObject GObeingAdded)
    {
        if (GObeingAdded.GetComponentInChildren<Prop_Container>() == false && !propsInContainer.Contains(GObeingAdded))
        {
            GObeingAdded.GetComponent<Rigidbody2D>().isKinematic = true;
            GObeingAdded.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GObeingAdded.transform.parent = transform;
            GObeingAdded.transform.localPosition = new Vector3(GObeingAdded.transform.localPosition.x, GObeingAdded.transform.localPosition.y, -1f);
            GObeingAdded.GetComponent<Prop_Controller>().inContainer = true;
            propsInContainer.Add(GObeingAdded);
        }
    }

    public void RemoveProp(GameObject GObeingRemoved)
    {
        GObeingRemoved.GetComponent<Prop_Controller>().inContainer = false;
        propsInContainer.Remove(GObeingRemoved);
    }
}
