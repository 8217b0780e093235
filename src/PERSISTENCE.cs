/*
 * Holds game-wide state on a single object that survives scene loads: washing-machine slots, bed
 * occupancy, toilet paper counts, fur and outfit lists, school cabinet flags and the gym setup.
 * Awake keeps the first instance and destroys later copies, so other scripts reach this data
 * through the static instance. After each load the reward meter is pointed at the new scene's main
 * camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class PERSISTENCE : MonoBehaviour
{
    public static PERSISTENCE instance;

	public GameObject Screen01;
	public GameObject Screen02;
	public GameObject FullScreenPanel;
    public UI_Star_Meter myStarMeter;
	public UI_Reward_Meter myRewardMeter;
	public Button PlayAdButton;
	public GameObject LoadingCurtain;
	public Transform PropsParent;
    public GameObject CDButton;
    public GameObject SceneChangeButton;

	[Header("Washing Machine Container Slots")]

	public GameObject firstProp;
	public GameObject secondProp;
	public GameObject thirdProp;
	public GameObject fourthProp;
	public GameObject fifthProp;
	public int slotsFilled;
	public GameObject WashingMachine;

    [Header("Occupied bed slots")]

    public bool isOccupiedBed01;
    public bool isOccupiedBed02;
    public bool isOccupiedBed03;
    public bool isOccupiedBed04;
    public bool isOccupiedBed05;
    public bool isOccupiedBed06;

    public int dollInBed01;
    public int dollInBed02;
    public int dollInBed03;
    public int dollInBed04;
    public int dollInBed05;
    public int dollInBed06;

    public Transform transformBed01;
    public Transform transformBed02;
    public Transform transformBed03;
    public Transform transformBed04;
    public Transform transformBed05;
    public Transform transformBed06;

    [Header("Toilet Paper")]
    public int sheetsLeftDownstairs01;
    public int sheetsLeftDownstairs02;
    public int sheetsLeftUpstairs01;
    public int sheetsLeftUpstairs02;

    [Space(10)]
    public ENV_ToiletRollHolder toiletRollHolderUpstairsLeft;
    public ENV_ToiletRollHolder toiletRollHolderUpstairsRight;
    public ENV_ToiletRollHolder toiletRollHolderDownstairsLeft;
    public ENV_ToiletRollHolder toiletRollHolderDownstairsRight;

	[Header("Fur Colour Lists")]
    public List<Color> furColours;

    [Header("Worn Outfit Lists")]
    public List<Sprite> OutfitListForStandingOutfit;
    public List<Sprite> OutfitListForSittingOutfit;

    public List<bool> showingFurBehindCostumes;
    public List<bool> wearingCapeWithCostume;

    public List<Sprite> OutfitListForCapes;

    [Header("Outfit sleeve Lists")]
    public List<Sprite> OutfitListForStraightArm;
    public List<Sprite> OutfitListForBentArm;

    [Header("Unworn Outfit Lists")]
    public List<Sprite> foldedOutfitList;
    public List<Sprite> unfoldedOutfitList;

    [Header("Crumpled Outfit Settings")]
    public List<Color> crumpledOutfitColors;
    public Sprite crumpledOutfitSprite;

    [Header("School Cabinets")]
    public bool LabCabinetIsOpen;
    public bool SanCabinetIsOpen;
    public bool TrophyCabinetIsOpen;
    public bool SportEquipmentCabinetIsOpen;
    public bool CanteenIsOpen;
    public bool tennisShopOpen;
    public bool poolShopOpen;

    [Header("Gym Configuration")]
    public SCHOOL_GymController.gymConfiguration currentGym;

    [Header("Front Door Present Animator")]
    public Animator frontDoorAnimator;

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) // What to do when a new scene is loaded
    {
        // Camera.main finds the camera tagged MainCamera in the loaded scene, or null if none is
        // tagged. The reference is refreshed on every load because a camera belonging to the
        // previous scene is destroyed along with that scene.
        myRewardMeter.mainCamera = Camera.main;
    }

    private void PressButton()
    {
        // FindObjectOfType returns the first active MON_Ads, or null; with none present, the next
        // call throws.
        MON_Ads ads = FindObjectOfType<MON_Ads> ();
        ads.ShowRewardedAd ();
    }

    private void Awake() 
    {
        if (instance == null)
        {
            // The survivor keeps its inspector values for the whole session; copies arriving with
            // later scenes are destroyed together with theirs.
            DontDestroyOnLoad(gameObject);
            instance = this;
            PlayAdButton.onClick.AddListener(PressButton);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
	}

    private void Start() 
    {
        // Runs once on this persistent object, so the gym begins as basketball each launch and any
        // later change carries across scene loads.
        currentGym = SCHOOL_GymController.gymConfiguration.basketball;
    }

}
