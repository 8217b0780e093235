/*
 * Handles deliveries at the front door. Each ActivateDelivery call shows the next delivery person
 * in a fixed rotation and drops that person's package at DeliveryBoxPosition as a tracked prop,
 * and CompleteDelivery turns the reward meter's button back on.
 */
using UnityEngine;

public class ENV_FrontDoor : MonoBehaviour
{
    public Transform propsParent;
    public Animator myAnimator;

    [Header("Packages")]
    public GameObject DeliveryBox;
    public GameObject pizzaBox;
    public GameObject groceryBag;

    [Header("Sprites for Delivery Guys")]
    public Sprite postmanSprite;
    public Sprite pizzaGuySprite;
    public Sprite groceryGuySprite;

    /// <summary>
    /// Static, so the place in the rotation is shared by every front door and kept when the scene
    /// loads again; it runs 1, 2, 3 and back to 1.
    /// </summary>
    static int deliveryPersonCounter = 1;
    public SpriteRenderer mySpriteRenderer;
    public Vector3 DeliveryBoxPosition;
    public UI_Reward_Meter myRewardMeter;
    public Animator frontDoorAnimator;

    void Awake()
    {
        // Registers this door's animator with the PERSISTENCE singleton, which must already exist
        // when this Awake runs.
        PERSISTENCE.instance.frontDoorAnimator = frontDoorAnimator;
    }

    void Start()
    {
        // Packages are parented under the PERSIST_PROPS object, whose transform is cached here.
        propsParent = PERSIST_PROPS.instance.gameObject.transform;
        myRewardMeter = PERSISTENCE.instance.myRewardMeter;
    }
    public void ActivateDelivery()
    {
        switch (deliveryPersonCounter)
        {
            case 1: // postal worker
                mySpriteRenderer.sprite = postmanSprite;
                //spawn dropping mail package.
                GameObject parcel = Instantiate(DeliveryBox, DeliveryBoxPosition, Quaternion.identity);
                // Each package is also added to PERSIST_PROPS.allProps, so it is tracked together
                // with the other props.
                PERSIST_PROPS.instance.allProps.Add(parcel);
                parcel.transform.parent = propsParent;
                deliveryPersonCounter++;
                break;
            case 2: //pizzaBoy
                mySpriteRenderer.sprite = pizzaGuySprite;
                //spawn dropping pizza package.
                GameObject pizza = Instantiate(pizzaBox, DeliveryBoxPosition, Quaternion.identity);
                PERSIST_PROPS.instance.allProps.Add(pizza);
                pizza.transform.parent = propsParent;
                deliveryPersonCounter++;
                break;
            case 3:
                mySpriteRenderer.sprite = groceryGuySprite;
                //spawn dropping groceries package.
                GameObject groceries = Instantiate(groceryBag, DeliveryBoxPosition, Quaternion.identity);
                PERSIST_PROPS.instance.allProps.Add(groceries);
                groceries.transform.parent = propsParent;
                deliveryPersonCounter = 1;
                break;
            // A counter outside 1 to 3 spawns nothing and never advances.
            default:
                break;
        }
    }

    public void CompleteDelivery()
    {
        myRewardMeter.ReactivateButton();
    }
}
