/*
 * Routes a tap on an interactive scene object to one handler component. Inspector bools choose the
 * kind of object. Awake fetches the matching component once, and OnTap calls that component's
 * action. Both methods test the flags in the same else-if order, so if several flags are ticked,
 * only the first one in that order takes effect. Because the lookup happens only in Awake, a flag
 * has to be set before the object wakes for its component to be found.
 */
using UnityEngine;

public class Tap_Controller : MonoBehaviour
{
    // This script governs tap/click line and interactivity of level_0 CD.
    // Button types are bools in the inspector which enable single code adjust for all types:

    #region States of boolean
    public bool triggerAnimation;
    public bool triggerLamp;
    public bool triggerBin;
    public bool triggerPanel;
    public bool triggerDoor;
    public bool triggerHob;
    public bool triggerStaircaseButton;
    public bool triggerTab;
    public bool triggerWindow;
    public bool triggerSE;
    public bool triggerDoubleDoor;
    public bool triggerBathtub;
    public bool triggerToiletPaper;
    public bool triggerPurchase;
    public bool triggerOpenBag;
    public bool triggerXmasTree;
    public bool triggerFireplace;
    public bool triggerRadio;
    public bool triggerAd;
    public bool triggerXmasTreeAd;
    public bool triggerXmasPresent;
    public bool triggerXmasServingDish;
    public bool triggerStarCollection;
    public bool triggerElevator;
    public bool triggerATM;
    public bool triggerComputer;
    public bool triggerPE;
    #endregion

    /// <summary>
    /// Only the field matching the first ticked flag is assigned in Awake; the others stay null.
    /// </summary>
    ENV_TriggerAnimation myAnimation;
    ENV_Lamp myLamp;
    ENV_Bin myBin;
    MON_Ads myPanel;
    ENV_Door myDoor;
    ENV_Hob_Burners myBurners;
    UI_CharacterDrawer_Tab myTab;
    ENV_Window myWindow;
    ENV_SE mySE;
    ENV_DoubleDoor myDoubleDoor;
    ENV_Bathtub myBathtub;
    ENV_ToiletRollHolder myToiletRollHolder;
    ENV_XmasTree myXmasTree;
    ENV_Fireplace myFireplace;
    Prop_ShoppingBag myPropShoppingBag;
    ENV_Radio myRadio;
    XMAS_TV myXmasTv;
    XMAS_TreeButton myXmasTreeButton;
    XMAS_Present myXmasPresent;
    XMAS_Dinner_CoveredDish myCoveredDish;
    UI_SceneChange mySceneChange;
    ECON_StarGameObject myStarGameObject;
    HOTEL_Ad_ATM myATM;
    SCHOOL_Ad_Computer myComputer;
    ENV_TriggerPE myPE;

    void Awake()
    {
        // The chain order here must match OnTap's; otherwise a ticked flag could call a field that
        // was never fetched.
        if (triggerAnimation)
        {
            myAnimation = GetComponent<ENV_TriggerAnimation>();
        }
        else if (triggerLamp)
        {
            myLamp = GetComponent<ENV_Lamp>();
        }
        else if (triggerBin)
        {
            myBin = GetComponent<ENV_Bin>();
        }
        else if (triggerPanel)
        {
            myPanel = GetComponent<MON_Ads>();
        }
        else if (triggerDoor)
        {
            // The door, double door, bathtub, toilet paper and bag handlers are searched from this
            // object upward through its parents. This lets the tapped collider sit on a child of
            // the object it controls. Every other handler must be on this same GameObject.
            myDoor = GetComponentInParent<ENV_Door>();
        }
        else if (triggerHob)
        {
            myBurners = GetComponent<ENV_Hob_Burners>();
        }
        else if (triggerTab)
        {
            myTab = GetComponent<UI_CharacterDrawer_Tab>();
        }
        else if (triggerWindow)
        {
            myWindow = GetComponent<ENV_Window>();
        }
        else if (triggerSE)
        {
            mySE = GetComponent<ENV_SE>();
        }
        else if (triggerDoubleDoor)
        {
            myDoubleDoor = GetComponentInParent<ENV_DoubleDoor>();
        }
        else if (triggerBathtub)
        {
            myBathtub = GetComponentInParent<ENV_Bathtub>();
        }
        else if (triggerToiletPaper)
        {
            myToiletRollHolder = GetComponentInParent<ENV_ToiletRollHolder>();
        }
        else if (triggerOpenBag)
        {
            myPropShoppingBag = GetComponentInParent<Prop_ShoppingBag>();
        }
        else if (triggerXmasTree)
        {
            myXmasTree = GetComponent<ENV_XmasTree>();
        }
        else if (triggerFireplace)
        {
            myFireplace = GetComponent<ENV_Fireplace>();
        }
        else if (triggerRadio)
        {
            myRadio = GetComponent<ENV_Radio>();
        }
        else if (triggerAd)
        {
            myXmasTv = GetComponent<XMAS_TV>();
        }
        else if (triggerXmasTreeAd)
        {
            myXmasTreeButton = GetComponent<XMAS_TreeButton>();
        }
        else if (triggerXmasPresent)
        {
            myXmasPresent = GetComponent<XMAS_Present>();
        }
        else if (triggerXmasServingDish)
        {
            myCoveredDish = GetComponent<XMAS_Dinner_CoveredDish>();
        }
        else if (triggerStaircaseButton)
        {
            // The staircase and elevator flags share mySceneChange; OnTap tells them apart by
            // calling ChangeScene or ChangeSceneWithElevator.
            mySceneChange = GetComponent<UI_SceneChange>();
        }
        else if (triggerStarCollection)
        {
            myStarGameObject = GetComponent<ECON_StarGameObject>();
        }
        else if (triggerElevator)
        {
            mySceneChange = GetComponent<UI_SceneChange>();
        }
        else if (triggerATM)
        {
            myATM = GetComponent<HOTEL_Ad_ATM>();
        }
        else if (triggerComputer)
        {
            myComputer = GetComponent<SCHOOL_Ad_Computer>();
        }
        else if (triggerPE)
        {
            myPE = GetComponent<ENV_TriggerPE>();
        }
    }

    /// <summary>
    /// Performs at most one action per call, picked by the first ticked flag. With no flag ticked,
    /// a tap does nothing.
    /// </summary>
    public void OnTap()
    {
        if (triggerAnimation)
        {
            myAnimation.TriggerAnimation();
        }
        else if (triggerLamp)
        {
            myLamp.FlipLampState();
        }
        else if (triggerBin)
        {
            myBin.FlipBinLid();
        }
        else if (triggerPanel)
        {
            myPanel.ShowPanel();
        }
        else if (triggerDoor)
        {
            myDoor.ActivateDoor();
        }
        else if (triggerHob)
        {
            myBurners.ActivateBurners();
        }
        else if (triggerTab)
        {
            myTab.ShowPanel();
        }
        else if (triggerWindow)
        {
            myWindow.ActivateWindow();
        }
        else if (triggerSE)
        {
            mySE.ActivateSE();
        }
        else if (triggerDoubleDoor)
        {
            myDoubleDoor.ActivateDoubleDoor();
        }
        else if (triggerBathtub)
        {
            myBathtub.ActivateBathtub();
        }
        else if (triggerToiletPaper)
        {
            // press interaction by player disabled
        }
        else if (triggerOpenBag)
        {
            // Opening the bag empties it through the Prop_ShoppingBag found on this object or one
            // of its parents.
            myPropShoppingBag.RemoveItemsFromBag();
        }
        else if (triggerXmasTree)
        {
            myXmasTree.SwitchOnXmasLights();
        }
        else if (triggerFireplace)
        {
            myFireplace.ActivateFlame();
        }
        else if (triggerRadio)
        {
            myRadio.PlayRadio();
        }
        else if (triggerAd)
        {
            // The triggerAd flag drives ShowRewardedAd on the XMAS_TV component.
            myXmasTv.ShowRewardedAd();
        }
        else if (triggerXmasTreeAd)
        {
            myXmasTreeButton.PressButton();
        }
        else if (triggerXmasPresent)
        {
            myXmasPresent.UnWrapGift();
        }
        else if (triggerXmasServingDish)
        {
            myCoveredDish.UncoverDish();
        }
        else if (triggerStaircaseButton)
        {
            mySceneChange.ChangeScene();
        }
        else if (triggerStarCollection)
        {
            // Star collection passes the tap on to ECON_StarGameObject.SendInfo.
            myStarGameObject.SendInfo();
        }
        else if (triggerElevator)
        {
            mySceneChange.ChangeSceneWithElevator();
        }
        else if (triggerATM)
        {
            myATM.ShowRewardAd();
        }
        else if (triggerComputer)
        {
            myComputer.ShowRewardAd();
        }
        else if (triggerPE)
        {
            myPE.ActivatePE();
        }
    }
}
