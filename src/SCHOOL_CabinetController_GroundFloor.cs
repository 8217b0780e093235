using System.Collections.Generic;
using UnityEngine;

public class SCHOOL_CabinetController_GroundFloor : MonoBehaviour
{
    [Header("References to Components")]
    public UI_Star_Meter myStarMeter;
    public Transform propsParent;
    public ParticleSystem myPE01, myPE02, myPE03;
    public AudioSource mySE;

    [Header("Props to be cloned")]
    public List<GameObject> TrophyCabinetProps;
    public List<GameObject> SportsEquipmentCabinetProps;
    public List<GameObject> CanteenProps;

    //The Window Doors for each of these cabinets
    [Header("Cabinet Windows")]
    public GameObject TrophyCabinetWindow;
    public GameObject SportsEquipmentCabinetWindow;
    public GameObject CanteenWindow;

    //The "Play Ad" images to unlock each cabinet
    [Header("Ad Buttons")]
    public GameObject TrophyCabinetAdButton;
    public GameObject SportsEquipmentCabinetAdButton;
    public GameObject CanteenAdButton;

    //Colliders for each prop
    [Header("Shelf Colliders")]
    public GameObject TrophyCabinetColliders;
    public GameObject SportsEquipmentCabinetColliders;
    public GameObject CanteenColliders;


    // Start is called before the first frame update
    void Start()
    {
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        propsParent = PERSISTENCE.instance.PropsParent;

        //If the PERSISTENCE records that the cabinet has already been opened
        if (PERSISTENCE.instance.TrophyCabinetIsOpen == true)
        {
            //Disable the Window and the AdButton
            TrophyCabinetWindow.SetActive(false);
            TrophyCabinetAdButton.SetActive(false);

            //...and enable the colliders
            TrophyCabinetColliders.SetActive(true);
        }

        if (PERSISTENCE.instance.SportEquipmentCabinetIsOpen == true)
        {
            //Disable the Window and the AdButton
            SportsEquipmentCabinetWindow.SetActive(false);
            SportsEquipmentCabinetAdButton.SetActive(false);

            //...and enable the colliders
            SportsEquipmentCabinetColliders.SetActive(true);
        }

        if (PERSISTENCE.instance.CanteenIsOpen == true)
        {
            //Disable the Window and the AdButton
            CanteenWindow.SetActive(false);
            CanteenAdButton.SetActive(false);

            //...and enable the colliders
            CanteenColliders.SetActive(true);
        }

    }

    public void GenerateTrophyCabinet()
    {

        //Disable the Window and the AdButton
        TrophyCabinetWindow.SetActive(false);

        //...and enable the colliders
        TrophyCabinetColliders.SetActive(true);

        foreach (GameObject _prop in TrophyCabinetProps)
        {
            GameObject _clone = GameObject.Instantiate(_prop);
            PERSIST_PROPS.instance.allProps.Add(_clone); //Add the clone to the PERSIST_PROPS list for easy tracking and switching
            _clone.transform.parent = propsParent;
        }

        myPE01.Play(); //Plays the FX
        mySE.Play();   //Play the SFX
        myStarMeter.AddStarToMeterFromWorldSpace(myPE01.transform); //Adding a star to the meter
        TrophyCabinetAdButton.SetActive(false); //Hiding the Ad Button
        PERSISTENCE.instance.TrophyCabinetIsOpen = true; //Recording this cabinet as open
    }

    public void GenerateSportsEquipmentCabinet()
    {
        //Disable the Window and the AdButton
        SportsEquipmentCabinetWindow.SetActive(false);

        //...and enable the colliders
        SportsEquipmentCabinetColliders.SetActive(true);

        foreach (GameObject _prop in SportsEquipmentCabinetProps)
        {
            GameObject _clone = GameObject.Instantiate(_prop);
            PERSIST_PROPS.instance.allProps.Add(_clone); //Add the clone to the PERSIST_PROPS list for easy tracking and switching
            _clone.transform.parent = propsParent;
        }

        myPE02.Play(); //Plays the FX
        mySE.Play();   //Play the SFX
        myStarMeter.AddStarToMeterFromWorldSpace(myPE02.transform); //Adding a star to the meter
        SportsEquipmentCabinetAdButton.SetActive(false); //Hiding the Ad Button
        PERSISTENCE.instance.SportEquipmentCabinetIsOpen = true; //Recording this cabinet as open

    }

    public void GenerateCanteen()
    {
        //Disable the Window and the AdButton
        CanteenWindow.SetActive(false);

        //...and enable the colliders
        CanteenColliders.SetActive(true);


        foreach (GameObject _prop in CanteenProps)
        {
            GameObject _clone = GameObject.Instantiate(_prop);
            PERSIST_PROPS.instance.allProps.Add(_clone); //Add the clone to the PERSIST_PROPS list for easy tracking and switching
            _clone.transform.parent = propsParent;
        }

        myPE03.Play(); //Plays the FX
        mySE.Play();   //Play the SFX
        myStarMeter.AddStarToMeterFromWorldSpace(myPE03.transform); //Adding a star to the meter
        CanteenAdButton.SetActive(false); //Hiding the Ad Button
        PERSISTENCE.instance.CanteenIsOpen = true; //Recording this cabinet as open

    }







}
