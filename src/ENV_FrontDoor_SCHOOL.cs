/*
 * Handles school deliveries. Each ActivateDelivery call cycles through ice cream, pizza and
 * burger, swapping the courier sprite and spawning the matching prefab taken from PERSIST_PROPS at
 * DeliveryBoxPosition. CompleteDelivery turns the delivery controller's button back on.
 */
using UnityEngine;

public class ENV_FrontDoor_SCHOOL : MonoBehaviour
{
    [Header("Packages")]
    public Vector3 DeliveryBoxPosition;

    [Header("Sprites for Delivery Guys")]
    public Sprite iceCreamGuySprite;
    public Sprite pizzaGuySprite;
    public Sprite burgerGuySprite;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public SCHOOL_DeliveryController myController;
    public Animator frontDoorAnimator;
    public Transform propsParent;
    public Animator myAnimator;
    /// <summary>
    /// Static and separate from ENV_FrontDoor's counter, so the school rotation keeps its own place
    /// across all instances and scene loads.
    /// </summary>
    static int deliveryPersonCounter = 1;

    void Awake()
    {
        PERSISTENCE.instance.frontDoorAnimator = frontDoorAnimator;
    }

    void Start()
    {
        propsParent = PERSIST_PROPS.instance.gameObject.transform;
    }

    public void ActivateDelivery()
    {
        switch (deliveryPersonCounter)
        {
            case 1:
                mySpriteRenderer.sprite = iceCreamGuySprite;
                GameObject iceCream = Instantiate(PERSIST_PROPS.instance.iceCreamBag, DeliveryBoxPosition, Quaternion.identity);
                // Each spawned package is recorded in allProps and parented under the props
                // object, so every delivery stays tracked with the other props.
                PERSIST_PROPS.instance.allProps.Add(iceCream);
                iceCream.transform.parent = propsParent;
                deliveryPersonCounter++;
                break;

            case 2:
                mySpriteRenderer.sprite = pizzaGuySprite;
                GameObject pizza = Instantiate(PERSIST_PROPS.instance.pizzaBox, DeliveryBoxPosition, Quaternion.identity);
                PERSIST_PROPS.instance.allProps.Add(pizza);
                pizza.transform.parent = propsParent;
                deliveryPersonCounter++;
                break;

            case 3:
                mySpriteRenderer.sprite = burgerGuySprite;
                GameObject burger = Instantiate(PERSIST_PROPS.instance.burgerBag, DeliveryBoxPosition, Quaternion.identity);
                PERSIST_PROPS.instance.allProps.Add(burger);
                burger.transform.parent = propsParent;
                deliveryPersonCounter = 1;
                break;

            // Counter values outside 1 to 3 spawn nothing.
            default:
                break;
        }
    }

    public void CompleteDelivery()
    {
        myController.ReactivateButton();
    }
}
