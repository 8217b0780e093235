/*
 * Holds up to five prop prefabs in fixed slots. AddItemToBag fills the next slot in order, and
 * RemoveItemsFromBag spawns every stored prop at the bag's position, then hides the bag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prop_ShoppingBag : MonoBehaviour
{
    public int itemCount;

    [Header("Contents of Bag")]

    public GameObject item01;
    public GameObject item02;
    public GameObject item03;
    public GameObject item04;
    public GameObject item05;

    public void RemoveItemsFromBag()
    {

        if (item01 != null)
        {
            // Each copy spawns unrotated at the bag's position, so all items start on top of one
            // another.
            Instantiate(item01, transform.position, Quaternion.identity);
        }
        if (item02 != null)
        {
            Instantiate(item02, transform.position, Quaternion.identity);
        }
        if (item03 != null)
        {
            Instantiate(item03, transform.position, Quaternion.identity);
        }
        if (item04 != null)
        {
            Instantiate(item04, transform.position, Quaternion.identity);
        }
        if (item05 != null)
        {
            Instantiate(item05, transform.position, Quaternion.identity);
        }

        // The bag is deactivated, not destroyed, and neither itemCount nor the slots are cleared
        // here.
        gameObject.SetActive(false);
    }

    public void AddItemToBag(GameObject newProp)
    {
        // itemCount is the next free slot: after three adds it is 3 and items 01 to 03 are set;
        // once it reaches 5 a new item is not stored and only a log line is written.
        switch (itemCount)
        {
            case 0:
                item01 = newProp;
                itemCount ++;
                break;

            case 1:
                item02 = newProp;
                itemCount ++;
                break;

            case 2:
                item03 = newProp;
                itemCount ++;
                break;

            case 3:
                item04 = newProp;
                itemCount ++;
                break;

            case 4:
                item05 = newProp;
                itemCount ++;
                break;

            case 5:
            Debug.Log("Problem inside : Prop_ShoppingBag");
                break;
        }
    }

}
