using System.Collections.Generic;
using UnityEngine;

public class SCHOOL_CabinetController_TopFloor : MonoBehaviour
{
    [Header("References to Components")]
    public UI_Star_Meter myStarMeter;
    public Transform propsParent;
    public ParticleSystem myPE01, myPE02;
    public AudioSource mySE;

    [Header("Props to be cloned")]
    public List<GameObject> SanCabinetProps;
    public List<GameObject> LabCabinetProps;

    

    //The Window Doors for each of these cabinets
    [Header("Cabinet Windows")]
    public GameObject SanCabinetWindow;
    public GameObject LabCabinetWindow;

    //The "Play Ad" images to unlock each cabinet
    [Header("Ad Buttons")]
    public GameObject SanCabinetAdButton;
    public GameObject LabCabinetAdButton;

    //Colliders for each prop
    [Header("Shelf Colliders")]
    public GameObject SanCabinetColliders;
    public GameObject LabCabinetColliders;


    // Start is called before the first frame update
    void Start()
    {
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        propsParent = PERSISTENCE.instance.PropsParent;

        //If the PERSISTENCE records that the cabinet has already been opened
        if (PERSISTENCE.instance.SanCabinetIsOpen == true)
        {
            //Disable the Window and the AdButton
            SanCabinetWindow.SetActive(false);
            SanCabinetAdButton.SetActive(false);

            //...and enable the colliders
            SanCabinetColliders.SetActive(true);
        }

        if (PERSISTENCE.instance.LabCabinetIsOpen == true)
        {
            //Disable the Window and the AdButton
            LabCabinetWindow.SetActive(false);
            LabCabinetAdButton.SetActive(false);

            //...and enable the colliders
            LabCabinetColliders.SetActive(true);
        }

    }

    public void GenerateSanCabinet()
    {

        //Disable the Window and the AdButton
        SanCabinetWindow.SetActive(false);

        //...and enable the colliders
        SanCabinetColliders.SetActive(true);

        foreach (GameObject _prop in SanCabinetProps)
        {
            GameObject _clone = GameObject.Instantiate(_prop);
            PERSIST_PROPS.instance.allProps.Add(_clone); //Add the clone to the PERSIST_PROPS list for easy tracking and switching
            _clone.transform.parent = propsParent;
        }

        myPE01.Play(); //Plays the FX
        mySE.Play();   //Play the SFX
        myStarMeter.AddStarToMeterFromWorldSpace(myPE01.transform); //Adding a star to the meter
        SanCabinetAdButton.SetActive(false); //Hiding the Ad Button
        PERSISTENCE.instance.SanCabinetIsOpen = true; //Recording this cabinet as open
    }

    public void GenerateLabCabinet()
    {
        //Disable the Window and the AdButton
        LabCabinetWindow.SetActive(false);

        //...and enable the colliders
        LabCabinetColliders.SetActive(true);

        foreach (GameObject _prop in LabCabinetProps)
        {
            GameObject _clone = GameObject.Instantiate(_prop);
            PERSIST_PROPS.instance.allProps.Add(_clone); //Add the clone to the PERSIST_PROPS list for easy tracking and switching
            _clone.transform.parent = propsParent;
        }

        myPE02.Play(); //Plays the FX
        mySE.Play();   //Play the SFX
        myStarMeter.AddStarToMeterFromWorldSpace(myPE02.transform); //Adding a star to the meter
        LabCabinetAdButton.SetActive(false); //Hiding the Ad Button
        PERSISTENCE.instance.LabCabinetIsOpen = true; //Recording this cabinet as open

    }







}
