using UnityEngine;
using UnityEngine.UI;

public class SCHOOL_DeliveryController : MonoBehaviour
{

    //References to the button
    public Button myButton;

    //Reference to Delivery Man Animator
    public Animator DeliveryManAnimator;


    [Header("References to Components")]
    public UI_Star_Meter myStarMeter;
    public Transform propsParent;
    public ParticleSystem myPE01;
    public AudioSource mySE;



    // Start is called before the first frame update
    void Start()
    {
        //Get Meter and Prop references from the PERSISTENCE
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        propsParent = PERSISTENCE.instance.PropsParent;

    }

    public void TriggerFoodDelivery()
    {
        myButton.interactable = false;
        DeliveryManAnimator.SetTrigger("OpenDoor");
        

    }

    public void ReactivateButton()
    {
        myButton.interactable = true;
    }




}
