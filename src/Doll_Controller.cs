/*
 * Drives one draggable doll: picking it up and dropping it, snapping it onto floor or staircase
 * sorting layers, chairs, beds, a character drawer slot and pushing a trolley. Trigger callbacks
 * only record what the doll overlaps as flags. OnTouchEnded acts on those flags in a fixed order
 * (SetFloorLayer, CheckIfDollIsSeated, CheckIfDollIsSleeping, then the drawer coroutines), so each
 * later step can override the position and layer an earlier one set. Depth among dolls rests on
 * the static FSM.dollCount counter and the static OnDollSortingGroupIncrement event that every
 * enabled doll hears. Bed occupancy is mirrored into six PERSISTENCE.instance slots keyed by
 * dollID, and placements are copied into dollSavedState and Doll_Persistence.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.U2D;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// RequireComponent makes Unity add a Collider2D when this script is attached; the trigger
/// callbacks below, which set every overlap flag this class acts on, only run with one present.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class Doll_Controller : MonoBehaviour
{
    /*
	 * This controls the dolls
	 */

    public int nextDollColour;
    public Color dollColour;
    public bool isGlowing;
    /// <summary>
    /// Set true only by the lower staircase cases (54 to 56) in SetFloorLayer, and reset to false
    /// at the start of every pickup in OnTouchBegan.
    /// </summary>
    public bool isOnStaircase;
    /// <summary>
    /// Read by SetFloorLayer for floors 8 and up and for staircases; it is not assigned in this
    /// class. On floors 8 to 36 it only changes the outcome for a trolley pusher, and staircases
    /// snap only while it is false.
    /// </summary>
    public bool isOverFloorMask;
    /// <summary>
    /// Shop dolls skip the drawer component lookups in Awake and are pushed back out when dropped
    /// over the drawer, never stowed.
    /// </summary>
    public bool isShopDoll;
    /// <summary>
    /// Set by PushTrolley. SetFloorLayer uses it to put the doll's pivot 2.6 units above
    /// floorVector.y instead of 0.9, matching the feet offset PushTrolley applies.
    /// </summary>
    public bool isPushingTrolley;
    public bool thisDollMovingCamera;
    public bool collidingWithStaircase;

    /// <summary>
    /// Identity used for beds: PutDollToBed writes it into a PERSISTENCE bed slot, and
    /// RemoveDollFromBed and ResetDollInBed find the doll's slot by comparing it against each slot
    /// in turn.
    /// </summary>
    public int dollID;
    bool dollDataLoaded = false;
    /// <summary>
    /// Written with the active scene's build index each time the doll is dropped outside the
    /// drawer.
    /// </summary>
    public int currentLevel;
    /// <summary>
    /// Copied to the body's outfit index in Start; later changes to this field are not pushed to
    /// the body by this class.
    /// </summary>
    public int currentCostume;
    /// <summary>
    /// Save record kept in step with the doll: the order in layer is written on every order change,
    /// and position and sorting layer each time SetFloorLayer records a placement.
    /// </summary>
    public DollData dollSavedState;


    // define enum with types of doll
    public enum species
    {
        cat,
        kitten,
        BunnyAdult,
        BunnyChild
    }
    /// <summary>
    /// Kind of doll from the species list; no behaviour in this class branches on it.
    /// </summary>
    public species thisDoll;

	/// <summary>
	/// True from OnTouchBegan to OnTouchEnded. SetFloorLayer does nothing while it is set, and the
	/// drawer trigger uses it to tell a doll being lifted out of its slot from one resting there.
	/// </summary>
	public bool isSelected;

	#region CharacterDrawerSettings

	[Header("Character Drawer Settings")]
	public GameObject myCharacterDrawerTab;
	/// <summary>
	/// The drawer slot this doll belongs to; it is the parent while the doll is stowed and the
	/// anchor for the shown position (1.4 below it) and the hidden one (13 below it).
	/// </summary>
	public GameObject myCharacterDrawerSlot;
	/// <summary>
	/// Set by entering the CharacterDrawer trigger and cleared on leaving it. On release it decides
	/// between stowing and pushing out, and while it is true no placement is written to
	/// Doll_Persistence.
	/// </summary>
	public bool overCharacterDrawer;
    /// <summary>
    /// Chooses the path in ReturnDollToCD: true moves the doll straight into its slot, false flies
    /// it to its tab and then hides it below the slot. Not assigned in this class.
    /// </summary>
    public bool myCDSlotActive;
    UI_CharacterDrawer_Slot myCDSlot_Component;
    UI_CharacterDrawer_Tab myCDTab_Component;
    /// <summary>
    /// True after a release over the drawer and false after a release elsewhere; only OnTouchEnded
    /// writes it.
    /// </summary>
    public bool isInCD;

    Vector3 newScale;
	/// <summary>
	/// Scale restored on every release; pickup replaces the scale with scaleTo, and stowing in the
	/// drawer sets 0.8.
	/// </summary>
	public Vector3 OriginalScale;

    #endregion

    #region Reference to Components

	[Header ("Reference to Components")]
    public Rigidbody2D myRigidbody2D;
    /// <summary>
    /// Toggled between kinematic (snapped, seated, sleeping, held, stowed) and dynamic (falling,
    /// trolley pushing, over a DollMask or a Prop mask); each switch to kinematic in this class
    /// also zeroes the velocity so no leftover motion remains.
    /// </summary>
    public SpriteRenderer mySpriteRenderer;
    public GameObject myLeftArm;
    public GameObject myRightArm;
    public GameObject myFeet;
    /// <summary>
    /// This object is what a seat's dollInChair and a bed's dollInBed store, and comparing against
    /// it is how the doll recognises a chair or bed that already holds it.
    /// </summary>
    public GameObject dollsArse;
    /// <summary>
    /// Reassigned in Awake from the first Doll_Body on this object or its children, so an inspector
    /// value is replaced.
    /// </summary>
    public Doll_Body myBody;
    public Doll_Head myHead;
    public Doll_Face myFace;
	/// <summary>
	/// Also reassigned in Awake with GetComponentInChildren. Its sortingLayerName doubles as state:
	/// OnTriggerStay2D checks it for Selected, and PushTrolley switches on the floor layer name.
	/// </summary>
	public SortingGroup mySortingGroup;
    public ParticleSystem myParticleSystem;
    /// <summary>
    /// Turned off while MoveAndRotateDoll slides the doll into bed and on again once the sleeping
    /// pose is complete.
    /// </summary>
    public Collider2D myCollider2D;
    /// <summary>
    /// Optional: fetched in Awake, and every write to it is guarded by a null check, so dolls
    /// without one still work.
    /// </summary>
    Doll_Persistence myDollPersistence;

	// left hand particles
	public ParticleSystem leftHandUnpurchased;
	// right hand particles
	public ParticleSystem rightHandUnpurchased;
    // Sparkles!
    public ParticleSystem Sparkles;

    // trolley feet
    public GameObject trolleyFeet;

    /// <summary>
    /// Capsule whose vertical offset and height PushTrolley switches between the walking shape
    /// (offset 0.9, height 3.8) and the trolley shape (offset 0, height 5.5); its horizontal values
    /// are kept.
    /// </summary>
    public CapsuleCollider2D myPropMask;
    /// <summary>
    /// Enabled only while pushing a trolley.
    /// </summary>
    public BoxCollider2D myDollMask;

    /// <summary>
    /// Set while overlapping a DollMask trigger. When true, a drop onto a floor leaves the body
    /// dynamic instead of snapping it.
    /// </summary>
    public bool overMask;

    #endregion
    
    #region Make this doll's sorting layer change
    
    [Header("Doll Positioning")]

    public bool collidingWithFloor;
    /// <summary>
    /// Case key for SetFloorLayer: -2 for the hidden layer, 1 to 36 for floors, 51 to 56 for
    /// staircases; any other value reaches the default case. Not assigned in this class.
    /// </summary>
    public int FloorLayer;
    /// <summary>
    /// Passed to SetFloorLayer on every release: 0 or Doll allow snapping, Prop makes the doll
    /// dynamic. Not assigned in this class.
    /// </summary>
    public ENV_FloorCollider.FloorCollidesWith FloorCollisionEnum;
	/// <summary>
	/// This doll's sortingOrder; AdjustDollOrderInLayer sets it to FSM.dollCount and each raise by
	/// another doll lowers it by one, never below 0.
	/// </summary>
	public int myOrderInLayer;
	/// <summary>
	/// Only its y is used: it is the floor line the doll's pivot is placed above when it snaps. Not
	/// assigned in this class.
	/// </summary>
	public Vector3 floorVector;

    // Need these to allow OnDollSortingGroupIncrement to reduce the position
    private bool raisingOwnIncrement = false;
    Vector3 offset;

    #endregion

    #region Sit in chair

    [Header ("Doll sitting behaviour")]

    public bool OnChair;
    /// <summary>
    /// Last chair trigger entered. Leaving the chair does not clear it, so CheckIfDollIsSeated can
    /// still find and free the seat later; that method sets it to null once the seat is released.
    /// </summary>
    public Transform ChairTransform;
    public Vector2 chairLocation;

    #endregion

    #region Sleep in bed

    [Header("Doll sleeping behaviour")]
    public bool OnBed;
    /// <summary>
    /// Bed counterpart of ChairTransform; CheckIfDollIsSleeping clears it after freeing the bed,
    /// and OnTouchBegan uses it to wake a sleeping doll.
    /// </summary>
    public Transform BedTransform;
    public Vector2 bedLocation;
    /// <summary>
    /// Blanket object shown only in the sleeping pose; its sprite comes from newBlanketColour and
    /// its vertical flip from newBedDirection.
    /// </summary>
    public GameObject myBlanket;
    /// <summary>
    /// True while in the sleeping pose; sleeping dolls ignore sorting-order broadcasts so they keep
    /// the bed's order and depth.
    /// </summary>
    public bool dollIsSleeping;
    /// <summary>
    /// Cached from the bed in PutDollToBed so ResetDollInBed and MoveAndRotateDoll can build the
    /// pose without a bed reference.
    /// </summary>
    public ENV_Bed.blanketColour newBlanketColour;
    /// <summary>
    /// Also cached in PutDollToBed; waking applies the opposite turn to undo the bed rotation (a
    /// left bed turned +90, so -90 is applied).
    /// </summary>
    public ENV_Bed.bedDirection newBedDirection;

    public Sprite redBlanket;
    public Sprite greenBlanket;
    public Sprite purpleBlanket;
    public Sprite blueBlanket;
    public Sprite lightBlueBlanket;

    /// <summary>
    /// Fetched in Awake from this object and played on each pickup and each drop.
    /// </summary>
    public AudioSource myAudioSource;

    #endregion

    #region holding props
    [Header ("Doll holding behaviour")]

    public bool holdingPropInRightPaw;
    /// <summary>
    /// Set only when a prop marked unpurchased is taken into that paw and cleared when the paw lets
    /// go; either paw's flag stops the doll being stowed in the drawer.
    /// </summary>
    public bool unpurchasedPropInRightPaw;
    public bool holdingPropInLeftPaw;
	public bool unpurchasedPropInLeftPaw;
    #endregion

    Vector3 currentMousePositionInScreenSpace;
    Vector3 currentMousePositionInWorldSpace;

	#region Scale Doll
	[Header("Scale Doll")]
	public bool scalesWhenSelected = true;
	/// <summary>
	/// Uniform x and y scale applied on pickup when scalesWhenSelected is set, e.g. 1.3 gives a
	/// local scale of (1.3, 1.3, 1); release restores OriginalScale.
	/// </summary>
	public float scaleTo = 1.3f;
	#endregion

    /// <summary>
    /// Turned off while ReturnDollToCD moves the doll into its active slot and back on once the
    /// move ends.
    /// </summary>
    public BoxCollider2D CameraCollider;

    #region Delegates
    // these delegates create an array of functions that directly link 
    // this command and then multiple other functions

    public delegate void myDelegate01();
    /// <summary>
    /// Raised every physics step in which a held doll overlaps a LeftEdge trigger, so listeners get
    /// a steady stream of calls while the doll is kept there.
    /// </summary>
    public static event myDelegate01 MoveCameraLeft;
    public delegate void myDelegate02();
    /// <summary>
    /// Same as MoveCameraLeft, for RightEdge triggers.
    /// </summary>
    public static event myDelegate02 MoveCameraRight;
    public delegate void SortingGroupAdjustment();
    /// <summary>
    /// Static, so one raise from any doll reaches every enabled doll, including the one raising it.
    /// </summary>
    public static event SortingGroupAdjustment OnDollSortingGroupIncrement;
    #endregion


    /// <summary>
    /// Paired with OnDisable: a disabled or destroyed doll must leave the static event, or every
    /// later broadcast would still call into it.
    /// </summary>
    void OnEnable() {
        OnDollSortingGroupIncrement += ReducePositionInOrderInLayer;
    }

    void OnDisable() {
        OnDollSortingGroupIncrement -= ReducePositionInOrderInLayer;
    }

	/// <summary>
	/// Moves this doll to the front of its sorting layer and pushes every other doll back by one.
	/// The order is also stored in z as hundredths below the integer part so depth agrees with it.
	/// Example: z at -5.2 with order 3 gives floor -6, and z becomes -6.03.
	/// </summary>
	public void AdjustDollOrderInLayer()
	{
        // All dolls share FSM.dollCount, so the doll placed last gets the highest order, and the
        // broadcast below lowers everyone else.
        myOrderInLayer = FSM.dollCount;

		mySortingGroup.sortingOrder = myOrderInLayer;
        dollSavedState.myOrderInLayer = myOrderInLayer;

        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Floor( transform.position.z) - (myOrderInLayer / 100f));

        // This doll listens to the same event, so the flag makes its own handler skip during this
        // broadcast; handlers run synchronously, so clearing the flag right after covers every one
        // of them.
        raisingOwnIncrement = true;
        if(OnDollSortingGroupIncrement != null)
            OnDollSortingGroupIncrement(); 

        raisingOwnIncrement = false;    
	}

    /// <summary>
    /// Handler for another doll's broadcast: lowers this doll's order by one, stopping at 0, and
    /// updates the saved record. It then nudges z up by 0.01 while z is below -FloorLayer - 10,
    /// matching the one-step drop in order; e.g. with FloorLayer 3 the limit is -13, so -13.05
    /// becomes -13.04.
    /// </summary>
    public void ReducePositionInOrderInLayer() {
        if(!raisingOwnIncrement) {
            // Sleeping dolls skip both the decrement and the z nudge, so their bed order and depth
            // stay put.
            if(!dollIsSleeping){
            if(myOrderInLayer > 0) {
                myOrderInLayer--;
                mySortingGroup.sortingOrder = myOrderInLayer;
                dollSavedState.myOrderInLayer = myOrderInLayer;
            }

//          we want this to make the doll slide down the stairs 
            if(transform.position.z < (-FloorLayer - 10))
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.01f);
            }
        }
    }

    #region Awake and Start

	/// <summary>
	/// Non-shop dolls cache their drawer slot and tab components here; OnTouchEnded,
	/// DollInCDOnSceneChange, ReturnDollToCD and UpdateDollOccupancyCD use them, so
	/// myCharacterDrawerSlot and myCharacterDrawerTab must be assigned for those dolls. Shop dolls
	/// skip this, and the release code guards on isShopDoll.
	/// </summary>
	void Awake()
	{
		// check if this doll is a shop prefab
        if(!isShopDoll){
		    myCDSlot_Component = myCharacterDrawerSlot.GetComponent<UI_CharacterDrawer_Slot>();
		    myCDTab_Component = myCharacterDrawerTab.GetComponent<UI_CharacterDrawer_Tab>();
        }

		// GetComponentInChildren also searches this object itself before its children.
		myBody = GetComponentInChildren<Doll_Body>();
		mySortingGroup = GetComponentInChildren<SortingGroup>();

        // Every doll that wakes adds one, so the count is the top sortingOrder that
        // AdjustDollOrderInLayer hands out.
        FSM.dollCount++;

        myAudioSource = GetComponent<AudioSource>();

        myDollPersistence = GetComponent<Doll_Persistence>();

	}

	/// <summary>
	/// Runs after every Awake in the scene. It applies the saved costume index to the body and runs
	/// the bed check with OnBed and BedTransform as they stand at that point.
	/// </summary>
	void Start()
	{
		myBody.currentOutfitIndex = currentCostume;
		CheckIfDollIsSleeping (OnBed, BedTransform);
	}

    #endregion

    #region Floor Layer
    // This is called by the Doll_Controller itself (on release)

    public void SetFloorLayer(ENV_FloorCollider.FloorCollidesWith CollisionMask)
	{

		// Snaps a dropped doll onto the layer named by FloorLayer. It acts only when the doll is
		// not held; with mask 0 or Doll it needs floor contact, and a DollMask overlap then makes
		// the body dynamic instead, while a Prop mask always does. Each snapping case freezes the
		// body, reorders the doll to the front, picks the sorting layer, puts the pivot xFeet
		// above floorVector.y and rebuilds z, and a shared tail then records the result.
		if (!isSelected ) {
			if (CollisionMask == 0 || CollisionMask == ENV_FloorCollider.FloorCollidesWith.Doll) {

				Vector3 positionToLookAt = transform.position;

				if (collidingWithFloor) {
					if (!overMask) {

						// The fraction of z below its ceiling carries the order hundredths written
						// by AdjustDollOrderInLayer and is read after that call. Example:
						// FloorLayer 3 and z -6.03 after the reorder: ceiling -6, fraction -0.03,
						// new z -3 - 10 - 0.03 = -13.03.
						float feetPos;
                        float xFeet;
                        // Pivot height above floorVector.y: 2.6 with a trolley, matching
                        // PushTrolley's lowered feet, otherwise 0.9; e.g. floorVector.y -2 gives y
                        // -1.1 on foot.
                        if(isPushingTrolley)
                        xFeet = 2.6f;
                        else
                        xFeet = 0.9f;

						// Floors 1 to 7 snap a walking doll but leave a trolley pusher dynamic.
						// Floors 8 to 36 snap when not over a floor mask; over one, a trolley
						// pusher stays dynamic and a walking doll still snaps. Staircases 51 to 56
						// snap only off a floor mask, at fixed depths.
						switch (FloorLayer) {
						// The hidden layer snaps whatever the trolley or floor mask state; its z
						// base is -(-2) - 10 = -8.
						case -2:
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "HiddenDoll";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;
							break;
						case 1:
                                // A trolley pusher is not snapped on these lower floors: its body
                                // just becomes dynamic and it keeps the sorting layer it already
                                // has.
                                if (!isPushingTrolley){
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor01";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                            }
                            else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }

							break;
						case 2:
                            if (!isPushingTrolley){
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "Floor02";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;
                            }
                            else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }
							break;
						case 3:
                            if (!isPushingTrolley){
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "Floor03";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;
                            }
                            else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }
							break;
						case 4:
                            if (!isPushingTrolley){
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "Floor04";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;
                            }
                            else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }
							break;
						case 5:
                            if (!isPushingTrolley){
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "Floor05";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;
                            }
                            else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }
							break;
						case 6:
                            if (!isPushingTrolley){
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "Floor06";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;}else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }
							break;
						case 7:
                            if (!isPushingTrolley){
							myRigidbody2D.isKinematic = true;
							myRigidbody2D.velocity = Vector2.zero;
							AdjustDollOrderInLayer ();
							mySortingGroup.sortingLayerName = "Floor07";
							positionToLookAt.y = floorVector.y + xFeet;
							feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
							positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
							transform.position = positionToLookAt;
                            }
                            else if (isPushingTrolley) {
                                myRigidbody2D.isKinematic = false;
                            }
							break;
						case 8:
							// From floor 8 on, each case also checks the floor mask; the two
							// branches that snap a walking doll are identical, so only a trolley
							// pusher over a floor mask behaves differently.
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor08";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor08";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 9:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor09";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor09";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 10:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor10";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor10";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 11:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor11";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                            } else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor11";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 12:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor12";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor12";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 13:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor13";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor13";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 14:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor14";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor14";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 15:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor15";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor15";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 16:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor16";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor16";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 17:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor17";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor17";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 18:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor18";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor18";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 19:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor19";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor19";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 20:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor20";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor20";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 21:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor21";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor21";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 22:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor22";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor22";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 23:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor23";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor23";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 24:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor24";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor24";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 25:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor25";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor25";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 26:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor26";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor26";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 27:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor27";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor27";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 28:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor28";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor28";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 29:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor29";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor29";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 30:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor30";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor30";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 31:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor31";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor31";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 32:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor32";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor32";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 33:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor33";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor33";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 34:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor34";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor34";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 35:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor35";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor35";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						case 36:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor36";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
							} else if (isOverFloorMask) {
                                if(isPushingTrolley) {
                                    myRigidbody2D.isKinematic = false;
                                } else if (!isPushingTrolley) {
  								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Floor36";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = (-FloorLayer - 10f) + feetPos;
								transform.position = positionToLookAt;
                                }
							}
							break;
						
						// #################### STAIRS ########################
						case 51:
							// Staircase z is fixed rather than taken from FloorLayer: 51 and 54
							// use -8, 52 and 55 use -9, 53 and 56 use -10, each plus the order
							// fraction. Over a floor mask nothing is snapped, but the shared tail
							// below still runs.
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Staircase01";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = -8f + feetPos;
								transform.position = positionToLookAt;
							}
							break;
						case 52:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Staircase02";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = -9f + feetPos;
								transform.position = positionToLookAt;
							}
							break;
						case 53:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Staircase03";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = -10f + feetPos;
								transform.position = positionToLookAt;
							}
							break;
						case 54:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Staircase01";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = -8f + feetPos;
								transform.position = positionToLookAt;
								// Only the lower three staircase cases mark the doll as on a
								// staircase; the flag is cleared again on the next pickup.
								isOnStaircase = true;
							}
							break;
						case 55:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Staircase02";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = -9f + feetPos;
								transform.position = positionToLookAt;
								isOnStaircase = true;
							}
							break;
						case 56:
							if (!isOverFloorMask) {
								myRigidbody2D.isKinematic = true;
								myRigidbody2D.velocity = Vector2.zero;
								AdjustDollOrderInLayer ();
								mySortingGroup.sortingLayerName = "Staircase03";
								positionToLookAt.y = floorVector.y + xFeet;
								feetPos = transform.position.z - Mathf.Ceil (transform.position.z);
								positionToLookAt.z = -10f + feetPos;
								transform.position = positionToLookAt;
								isOnStaircase = true;
							}
							break;
						default:
							// An unknown FloorLayer only logs; the tail below still runs with the
							// doll's own position.
							Debug.Log ("Doll_Controller Switch error !!");
							break;
						}

						// Runs for every case, including those that only made the body dynamic,
						// where positionToLookAt still holds the doll's current position.
						myBody.isStandingOnFloor = true;
						// floorYposition receives the snapped y, or the doll's current y when no
						// snap ran.
						myBody.floorYposition = positionToLookAt.y;
						myHead.dollSortingGroup = mySortingGroup.sortingLayerName;
						myFace.dollSortingGroup = mySortingGroup.sortingLayerName;

						dollSavedState.position = transform.position;
						dollSavedState.sortingLayerName = mySortingGroup.sortingLayerName;
						dollSavedState.myOrderInLayer = myOrderInLayer;
					
						// dollSavedState is always updated, but Doll_Persistence only when the
						// doll is not over the drawer and has that component, so its last position
						// stays outside the drawer.
						if (!overCharacterDrawer && myDollPersistence) {
							
							myDollPersistence.lastPosition = transform.position;
							myDollPersistence.lastSortingLayer = mySortingGroup.sortingLayerName;
						}

					} else if (overMask) {
						// Over a DollMask the doll is not snapped; a dynamic body lets physics
						// carry it.
						myRigidbody2D.isKinematic = false; 
					}


				} 


			} else if (!isSelected) {
				// Reached when the mask is neither 0 nor Doll. Only a Prop mask changes anything:
				// the doll becomes dynamic and is neither snapped nor recorded.
				if (CollisionMask == ENV_FloorCollider.FloorCollidesWith.Prop) {
					myRigidbody2D.isKinematic = false; 
				}
			}
		}
	}



    #endregion

    #region Calculated behaviour
    /// <summary>
    /// Pickup handler. It clears the staircase flag, plays the sound, marks the doll held so
    /// SetFloorLayer ignores it, optionally enlarges it, freezes the body and puts it on the
    /// Selected layer, which OnTriggerStay2D checks before panning the camera.
    /// </summary>
    public void OnTouchBegan()
	{
        // reset staircase
        isOnStaircase = false;

        myAudioSource.Play();

		isSelected = true;

		if (scalesWhenSelected) {
			newScale = new Vector3 (scaleTo, scaleTo, 1f);
			transform.localScale = newScale;
		}


		myRigidbody2D.isKinematic = true;
		myRigidbody2D.velocity = Vector2.zero;
		mySortingGroup.sortingLayerName = "Selected";
        // Unseating the body here makes a seated doll stand as soon as it is lifted; the seat
        // record is left for CheckIfDollIsSeated to handle on release.
        myBody.DollHasBeenSeated(false);

		// Detaching from any parent lifts a stowed doll out of its drawer slot, which
		// ReturnDollToCD and DollInCDOnSceneChange use as the parent.
		transform.parent = null;

        // check if doll is sleeping / in a bed
        if(dollIsSleeping && BedTransform) {
            // A sleeping doll is woken as soon as it is picked up, undoing its bed rotation and
            // restoring its body and arms.
            PutDollToBed(false, BedTransform);
        }
	}

    /// <summary>
    /// Drop handler. isSelected is cleared first because SetFloorLayer does nothing while it is
    /// set. The placement steps then run as floor snap, chair, bed and finally drawer, so a chair
    /// or bed overrides the floor placement and a drop over the drawer overrides all of them.
    /// </summary>
    public void OnTouchEnded()
    {
        myAudioSource.Play();

        isSelected = false;

        if (!overCharacterDrawer)
        {
            // Outside the drawer the doll takes the current scene's build index as its level.
            currentLevel = SceneManager.GetActiveScene().buildIndex;
            isInCD = false;

            // A doll flagged as over a bed whose bed reference has already been cleared gives up
            // its PERSISTENCE bed slot.
            if (OnBed && BedTransform == null)
            {
                RemoveDollFromBed();
            }
        }
        else if (overCharacterDrawer)
        {
            // Over the drawer the level is left as it was.
            isInCD = true;
        }

		// The pickup enlargement is undone before any placement step runs.
		transform.localScale = OriginalScale;

		// Without floor contact the doll is made dynamic so it falls, and with a mask of 0 or Doll
		// SetFloorLayer then makes no change.
		if (!collidingWithFloor) {
			myRigidbody2D.isKinematic = false;
		}

		SetFloorLayer (FloorCollisionEnum);
        CheckIfDollIsSeated(OnChair, ChairTransform);
        CheckIfDollIsSleeping(OnBed, BedTransform);


        if (overCharacterDrawer)
        {

			// Only a plain doll may be stowed: a trolley, an unpurchased prop in either paw, or a
			// shop doll gets pushed back out below the drawer instead.
			if (!isPushingTrolley && !unpurchasedPropInLeftPaw && !unpurchasedPropInRightPaw && !isShopDoll) {
                StartCoroutine(ReturnDollToCD());
                
            } else if (isPushingTrolley || unpurchasedPropInLeftPaw || unpurchasedPropInRightPaw || isShopDoll) {
                StartCoroutine(PushDollOutOfCD());

				// if these are true then we need to play the unpurchased prop particles
				if (unpurchasedPropInLeftPaw) {
					// The hand particles show which paw holds the unpurchased prop that blocked
					// stowing.
					leftHandUnpurchased.Play ();
				}
				if (unpurchasedPropInRightPaw) {
					rightHandUnpurchased.Play ();
				}
            }
        }
        // The slot is marked empty on every non-shop drop; when the doll is being stowed,
        // ReturnDollToCD marks it occupied again after its move.
        if(!isShopDoll)
            myCDSlot_Component.UpdateDollOccupancy(false, myCDTab_Component.tabNumber);
    }


    /// <summary>
    /// Marks this doll's slot empty on demand. Shop dolls never fetch the slot and tab components
    /// in Awake, so this is for non-shop dolls only.
    /// </summary>
    public void UpdateDollOccupancyCD(){
        myCDSlot_Component.UpdateDollOccupancy(false, myCDTab_Component.tabNumber);
    }

    /// <summary>
    /// Clears the first PERSISTENCE bed slot holding this doll's ID, writing 0 and marking that bed
    /// free; at most one slot is cleared per call, and nothing changes when no slot matches.
    /// </summary>
    void RemoveDollFromBed()
    {
        if (dollID == PERSISTENCE.instance.dollInBed01)
        {
            PERSISTENCE.instance.dollInBed01 = 0;
            PERSISTENCE.instance.isOccupiedBed01 = false;
        }
        else if (dollID == PERSISTENCE.instance.dollInBed02)
        {
            PERSISTENCE.instance.dollInBed02 = 0;
            PERSISTENCE.instance.isOccupiedBed02 = false;
        }
        else if (dollID == PERSISTENCE.instance.dollInBed03)
        {
            PERSISTENCE.instance.dollInBed03 = 0;
            PERSISTENCE.instance.isOccupiedBed03 = false;
        }
        else if (dollID == PERSISTENCE.instance.dollInBed04)
        {
            PERSISTENCE.instance.dollInBed04 = 0;
            PERSISTENCE.instance.isOccupiedBed04 = false;
        }
        else if (dollID == PERSISTENCE.instance.dollInBed05)
        {
            PERSISTENCE.instance.dollInBed05 = 0;
            PERSISTENCE.instance.isOccupiedBed05 = false;
        }
        else if (dollID == PERSISTENCE.instance.dollInBed06)
        {
            PERSISTENCE.instance.dollInBed06 = 0;
            PERSISTENCE.instance.isOccupiedBed06 = false;
        }
    }

    void RemoveDollFromChair()
    {
    }

    /// <summary>
    /// Chair, bed and drawer are checked as one chain, so one collider sets at most one of them;
    /// DollMask and HalloweenLaser are checked separately.
    /// </summary>
    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        // Entering a chair or bed only records the flag and the transform; seating and sleeping
        // wait for the next release.
        if (otherCollider.gameObject.tag == "Chair") {
            OnChair = true;
            ChairTransform = otherCollider.transform;
        } else if (otherCollider.gameObject.tag == "Bed") {
            OnBed = true;
            BedTransform = otherCollider.transform;
        } else if (otherCollider.tag == "CharacterDrawer") {
            // there is no doll parent
            if (transform.parent == null) {  
                overCharacterDrawer = true;
            } 
            // if there is a doll as a parent, but this is 'starting to pick this doll up', from a slot in the character drawer
            else if (transform.parent != null && isSelected) {
                // A doll parented to a slot and not held is resting in the drawer, and entering
                // the trigger then leaves the flag as it was.
                overCharacterDrawer = true;
            }
        }

        if (otherCollider.tag == "DollMask") {
            overMask = true;
        }

        if (otherCollider.tag == "HalloweenLaser") {
            // The laser supplies an index into PERSISTENCE.instance.furColours; the doll keeps the
            // index and is tinted with that colour.
            nextDollColour = otherCollider.GetComponent<HALLOWEEN_LaserBeam>().NextColour;
            ChangeFurColour(PERSISTENCE.instance.furColours[nextDollColour]);
        }
    }

    /// <summary>
    /// Fires every physics step while overlapping, but the camera is only panned while the doll's
    /// sorting layer is Selected, which OnTouchBegan sets.
    /// </summary>
    void OnTriggerStay2D(Collider2D otherCollider)
    {
        if (mySortingGroup.sortingLayerName == "Selected") {
            switch (otherCollider.gameObject.tag) {
                case "RightEdge":
                    MoveCameraRight();
                    break;

                case "LeftEdge":
                    MoveCameraLeft();
                    break;
                default:
                    break;
            }            
        }        
    }

    /// <summary>
    /// Leaving a chair or bed clears only the flag, keeping the transform so the Check methods can
    /// still release the seat or bed. Leaving the drawer while active clears the flag and detaches
    /// the doll from its slot.
    /// </summary>
    void OnTriggerExit2D(Collider2D otherCollider){
        if (otherCollider.gameObject.tag == "Chair") {
            OnChair = false; 
        }
        if (otherCollider.gameObject.tag == "Bed") {
            OnBed = false; 
        } else if (otherCollider.tag == "CharacterDrawer" && gameObject.activeSelf == true) {
            overCharacterDrawer = false;
            transform.parent = null;
        }

        if (otherCollider.tag == "DollMask") {
            overMask = false;
        }
    }

    /// <summary>
    /// Tints the head, both arms and the body sprite with one colour, then plays Sparkles together
    /// with its child particle systems.
    /// </summary>
    public void ChangeFurColour(Color newColour)
	{
		myHead.mySpriteRenderer.color = newColour;
		myLeftArm.GetComponent<SpriteRenderer> ().color = newColour;
		myRightArm.GetComponent<SpriteRenderer> ().color = newColour;
        myBody.myBodySpriteRenderer.color = newColour;
        Sparkles.Play(true);
	}

    /// <summary>
    /// Seats or unseats the doll on release. With no chair reference nothing happens. Over a chair,
    /// the doll is seated if the seat is free or already records this doll; a seat held by another
    /// doll is left alone. Away from the chair, a seat still holding this doll is released and
    /// ChairTransform cleared.
    /// </summary>
    public void CheckIfDollIsSeated(bool overChairCollider, Transform chairTransform)
    {      
        if (chairTransform != null) {
            if (overChairCollider) {
                // A seat records its doll by that doll's dollsArse object, so comparing against it
                // tells this doll from any other.
                if (chairTransform.GetComponent<ENV_Seat>().dollInChair != dollsArse) {
                    if (!chairTransform.GetComponent<ENV_Seat>().isOccupied) {
                        //Doll isn't seated
                        myRigidbody2D.isKinematic = true;
                        myRigidbody2D.velocity = Vector2.zero;

                        // A seat may name its own sorting layer; otherwise the doll goes onto
                        // Furniture.
                        if(chairTransform.GetComponent<ENV_Seat>().CustomLayer)
                            mySortingGroup.sortingLayerName = chairTransform.GetComponent<ENV_Seat>().CustomLayerName;
                        else
                            mySortingGroup.sortingLayerName = "Furniture";

                        // The seat's position replaces the floor snap SetFloorLayer made earlier
                        // in the same release, with z fixed at -10.
                        transform.position = new Vector3(chairTransform.GetComponent<ENV_Seat>().seatPosition.x, chairTransform.GetComponent<ENV_Seat>().seatPosition.y, -10f);

                        chairTransform.GetComponent<ENV_Seat>().isOccupied = true;
                        chairTransform.GetComponent<ENV_Seat>().dollInChair = dollsArse;

                        myBody.DollHasBeenSeated(true);

                        // As in SetFloorLayer, the seat position is saved to Doll_Persistence only
                        // when the doll is not over the drawer.
                        if (!overCharacterDrawer && myDollPersistence) {
                            myDollPersistence.lastPosition = transform.position;
                            myDollPersistence.lastSortingLayer = mySortingGroup.sortingLayerName;
						}
					}
                }
                else if (chairTransform.GetComponent<ENV_Seat>().dollInChair == dollsArse) {
                    //Doll is already seated
                    myRigidbody2D.isKinematic = true;
                    // Re-seating a doll the seat already records repeats the same steps, so
                    // dropping it back onto its own chair restores the seated pose.
                    myRigidbody2D.velocity = Vector2.zero;

                    if (chairTransform.GetComponent<ENV_Seat>().CustomLayer)
	                    mySortingGroup.sortingLayerName = chairTransform.GetComponent<ENV_Seat>().CustomLayerName;
                    else
                        mySortingGroup.sortingLayerName = "Furniture";

                    transform.position = new Vector3(chairTransform.GetComponent<ENV_Seat>().seatPosition.x, chairTransform.GetComponent<ENV_Seat>().seatPosition.y, -10f);

                    chairTransform.GetComponent<ENV_Seat>().isOccupied = true;
                    chairTransform.GetComponent<ENV_Seat>().dollInChair = dollsArse;

                    myBody.DollHasBeenSeated(true);

					if (!overCharacterDrawer && myDollPersistence) {
						myDollPersistence.lastPosition = transform.position;
						myDollPersistence.lastSortingLayer = mySortingGroup.sortingLayerName;
					}
						
				}
            }  

            // not colliding with chair, but that chair has this doll in it
            else if (!overChairCollider && chairTransform.GetComponent<ENV_Seat>().dollInChair != null &&  chairTransform.GetComponent<ENV_Seat>().dollInChair == dollsArse) {
                    // Releasing frees the seat for other dolls and drops the chair reference, so
                    // the next release with no chair does nothing here.
                    chairTransform.GetComponent<ENV_Seat>().isOccupied = false;
                    chairTransform.GetComponent<ENV_Seat>().dollInChair = null;
                    ChairTransform = null;
            }

        }
    }

	/// <summary>
	/// Bed counterpart of CheckIfDollIsSeated. Over a bed, the doll is put to bed whenever the bed
	/// is not marked occupied, whichever doll it last recorded; an occupied bed is left as it is,
	/// even one holding this doll. Away from the bed, a bed still holding this doll is freed and
	/// BedTransform cleared.
	/// </summary>
	public void CheckIfDollIsSleeping(bool overBedCollider, Transform bedTransform)
	{
		if(bedTransform != null){
			if (overBedCollider) {
				// dollInBed holds the dollsArse object of the doll in that bed, so this compares
				// the bed's doll with this one.
				if (bedTransform.GetComponent<ENV_Bed>().dollInBed != dollsArse) {
					if (!bedTransform.GetComponent<ENV_Bed>().isOccupied) {
                        PutDollToBed(true, bedTransform);
					}
				}
                else if (bedTransform.GetComponent<ENV_Bed>().dollInBed == dollsArse && !bedTransform.GetComponent<ENV_Bed>().isOccupied){
                    PutDollToBed(true, bedTransform);
				}
			}  
			// not colliding with bed, but that bed has this doll in it
			else if (!overBedCollider && bedTransform.GetComponent<ENV_Bed>().dollInBed != null &&  bedTransform.GetComponent<ENV_Bed>().dollInBed == dollsArse) {
				// This frees the bed object only; the PERSISTENCE slot for it is cleared
				// separately by RemoveDollFromBed.
				bedTransform.GetComponent<ENV_Bed>().isOccupied = false;
				bedTransform.GetComponent<ENV_Bed>().dollInBed = null;
				BedTransform = null;
			}
		}
	}

	/// <summary>
	/// Rebuilds the sleeping pose at once, with no movement, from the cached newBlanketColour and
	/// newBedDirection. The sorting order comes from the bed in the first PERSISTENCE slot whose
	/// doll ID matches, and stays unchanged with no match. Rotation is set absolutely to plus or
	/// minus 90 rather than turned, and position is not touched.
	/// </summary>
	public void ResetDollInBed()
	{
		myRigidbody2D.isKinematic = true;
		myRigidbody2D.velocity = Vector2.zero;
		mySortingGroup.sortingLayerName = "HiddenDoll";
		if (dollID == PERSISTENCE.instance.dollInBed01) {
			mySortingGroup.sortingOrder = PERSISTENCE.instance.transformBed01.GetComponent<ENV_Bed> ().OrderInBed;
		} else if (dollID == PERSISTENCE.instance.dollInBed02) {
			mySortingGroup.sortingOrder = PERSISTENCE.instance.transformBed02.GetComponent<ENV_Bed> ().OrderInBed;
		} else if (dollID == PERSISTENCE.instance.dollInBed03) {
			mySortingGroup.sortingOrder = PERSISTENCE.instance.transformBed03.GetComponent<ENV_Bed> ().OrderInBed;
		} else if (dollID == PERSISTENCE.instance.dollInBed04) {
			mySortingGroup.sortingOrder = PERSISTENCE.instance.transformBed04.GetComponent<ENV_Bed> ().OrderInBed;
		} else if (dollID == PERSISTENCE.instance.dollInBed05) {
			mySortingGroup.sortingOrder = PERSISTENCE.instance.transformBed05.GetComponent<ENV_Bed> ().OrderInBed;
		} else if (dollID == PERSISTENCE.instance.dollInBed06) {
			mySortingGroup.sortingOrder = PERSISTENCE.instance.transformBed06.GetComponent<ENV_Bed> ().OrderInBed;
		}

        if (newBedDirection == ENV_Bed.bedDirection.left) {
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
        } else if (newBedDirection == ENV_Bed.bedDirection.right) {
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
        }

        //Blanket switching
		switch (newBlanketColour)
		{
		    // Each known colour shows the blanket with its sprite; any other value leaves the
		    // blanket as it was.
		    case ENV_Bed.blanketColour.green :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = greenBlanket;
		        break;
		    case ENV_Bed.blanketColour.red :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = redBlanket;
		        break;
		    case ENV_Bed.blanketColour.purple :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = purpleBlanket;
		        break;
		    case ENV_Bed.blanketColour.blue :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = blueBlanket;
				break;
			case ENV_Bed.blanketColour.lightBlue:
				myBlanket.SetActive(true);
				myBlanket.GetComponent<SpriteRenderer>().sprite = lightBlueBlanket;
				break;
            default:
                break;
		}

		switch (newBedDirection) {
		    case ENV_Bed.bedDirection.left:
				myBlanket.GetComponent<SpriteRenderer>().flipY = false;
				break;
			case ENV_Bed.bedDirection.right:
                myBlanket.GetComponent<SpriteRenderer>().flipY = true;
				break;
            default:
                break;
		}


		// Body and arms are hidden, and the head and face switch to their sleeping state for the
		// bed's direction.
		myBody.gameObject.SetActive(false);
		myRightArm.SetActive(false);
		myLeftArm.SetActive (false);
        myHead.CloseEyes(true);
		dollIsSleeping = true;
		myFace.SleepyTime (true, newBedDirection);
		myHead.SleepyTime (true, newBedDirection);
	}

    /// <summary>
    /// With putToBed true it claims the bed: freezes the doll on HiddenDoll at the bed's order,
    /// marks the bed occupied by this doll, records dollID in the PERSISTENCE slot for bedNumber,
    /// caches colour and direction, and starts a 0.2 s slide and turn; MoveAndRotateDoll applies
    /// the blanket and pose when it ends, and only a left or right direction starts it. With false
    /// it wakes the doll without touching isOccupied, dollInBed or the slot.
    /// </summary>
    public void PutDollToBed(bool putToBed, Transform bedTransform)
    {
        if (putToBed) {
            myRigidbody2D.isKinematic = true;
            myRigidbody2D.velocity = Vector2.zero;
            mySortingGroup.sortingLayerName = "HiddenDoll";
            // The bed's OrderInBed fixes this doll's order, and while it sleeps, broadcasts from
            // other dolls do not lower it.
            mySortingGroup.sortingOrder = bedTransform.GetComponent<ENV_Bed>().OrderInBed;

            // Target of the slide: the bed's sleeping spot at z -10.
            Vector3 sleepingPosition = new Vector3(bedTransform.GetComponent<ENV_Bed>().bedPosition.x, bedTransform.GetComponent<ENV_Bed>().bedPosition.y, -10f);

            bedTransform.GetComponent<ENV_Bed>().isOccupied = true;
            bedTransform.GetComponent<ENV_Bed>().dollInBed = dollsArse;
            bedTransform.GetComponent<ENV_Bed>().ConnectDollWithBed(dollID);

            // bedNumber picks which PERSISTENCE slot records this doll; a number outside 1 to 6
            // only logs.
            switch (bedTransform.GetComponent<ENV_Bed>().bedNumber)
            {
                case 1:
                    PERSISTENCE.instance.dollInBed01 = dollID;
                    break;
                case 2:
                    PERSISTENCE.instance.dollInBed02 = dollID;
                    break;
                case 3:
                    PERSISTENCE.instance.dollInBed03 = dollID;
                    break;
                case 4:
                    PERSISTENCE.instance.dollInBed04 = dollID;
                    break;
                case 5:
                    PERSISTENCE.instance.dollInBed05 = dollID;
                    break;
                case 6:
                    PERSISTENCE.instance.dollInBed06 = dollID;
                    break;
                default:
                    Debug.Log("Problem inside Doll_Controller > PutDollToBed");
                    break;
            }

            // Cached so waking, ResetDollInBed and MoveAndRotateDoll can use the bed's look
            // without the bed reference.
            newBlanketColour = bedTransform.GetComponent<ENV_Bed>().thisBlanketColour;
            newBedDirection = bedTransform.GetComponent<ENV_Bed>().thisBedDirection;

            // Left beds turn the doll to +90 and right beds to -90; waking applies the opposite
            // turn.
            if (newBedDirection == ENV_Bed.bedDirection.left) {
	            StartCoroutine(MoveAndRotateDoll(transform.position, sleepingPosition, 0.2f, 90f));
            }
			else if (newBedDirection == ENV_Bed.bedDirection.right) {
	            StartCoroutine(MoveAndRotateDoll(transform.position, sleepingPosition, 0.2f, -90f));
			}
            
        }
        else if (!putToBed) {
            // The bed passed in is the one disconnected; OnTouchBegan passes BedTransform.
            bedTransform.GetComponent<ENV_Bed>().DisconnectDollFromBed();

            // Rotate turns relative to the current rotation, so the opposite turn of the cached
            // direction undoes the turn given when the doll went to bed.
            if (newBedDirection == ENV_Bed.bedDirection.left)
                transform.Rotate(new Vector3(0f, 0f, -90f));
            else if (newBedDirection == ENV_Bed.bedDirection.right)
                transform.Rotate(new Vector3(0f, 0f, 90f));

			// Restores what the sleeping pose hid: blanket off, body and arms on, eyes open.
			myBlanket.SetActive(false);
			myBody.gameObject.SetActive(true);
			myRightArm.SetActive(true);
			myLeftArm.SetActive(true);
            myHead.CloseEyes(false);
			dollIsSleeping = false;
			myFace.SleepyTime(false, newBedDirection);
			myHead.SleepyTime(false, newBedDirection);
        }
    }

	/// <summary>
	/// Places the doll relative to its slot at z -35: 13 units below to hide it off-screen, or 1.4
	/// units below to show it, the same offset ReturnDollToCD uses for an active slot.
	/// </summary>
	public void DollHiddenInCD(bool hideDoll)
	{
		if (hideDoll) {
			// move it just off screen so it can't be found
			Vector3 positionOffScreen = myCharacterDrawerSlot.transform.position;
			positionOffScreen.y -= 13f;
            positionOffScreen.z = -35f;
			transform.position = positionOffScreen;
		}
		else if (!hideDoll) {
            // move the doll back to its original position
            Vector3 positionOnScreen = myCharacterDrawerSlot.transform.position;

			positionOnScreen.y -= 1.4f;
            positionOnScreen.z = -35f;
            transform.position = positionOnScreen;
		}
	}

	/// <summary>
	/// Puts the doll straight into its drawer slot with no animation and without the trolley or
	/// prop checks. Only a doll whose tab is named Tab (1) is shown; others are hidden below their
	/// slot. It also marks the slot occupied, unseats the body and undoes any sleeping pose without
	/// disconnecting from the bed.
	/// </summary>
	public void DollInCDOnSceneChange()
	{
        // While this flag is set, placement code writes no positions to Doll_Persistence.
        overCharacterDrawer = true;

        // With floor contact cleared, SetFloorLayer makes no change for a mask of 0 or Doll until
        // a floor is touched again.
        collidingWithFloor = false;

        myRigidbody2D.isKinematic = true;
		myRigidbody2D.velocity = Vector2.zero;
		mySortingGroup.sortingLayerName = "CharacterDrawer";

		if (myCharacterDrawerTab.name == "Tab (1)")
			DollHiddenInCD (false);
		else
			DollHiddenInCD (true);

		transform.parent = myCharacterDrawerSlot.transform;

        // Stowed dolls are kept at 0.8 scale, the same scale ReturnDollToCD shrinks them to.
        transform.localScale = new Vector3(0.8f, 0.8f);

        // This method has no shop-doll guard, so it relies on the slot and tab components fetched
        // in Awake.
        myCDSlot_Component.UpdateDollOccupancy(true, myCDTab_Component.tabNumber);

        myBody.DollHasBeenSeated(false);
        // These steps repeat the wake-up branch of PutDollToBed except the bed disconnect.
        if (dollIsSleeping) {
            if (newBedDirection == ENV_Bed.bedDirection.left)
                transform.Rotate(new Vector3(0f, 0f, -90f));
            else if (newBedDirection == ENV_Bed.bedDirection.right)
                transform.Rotate(new Vector3(0f, 0f, 90f));

            myBlanket.SetActive(false);
            myBody.gameObject.SetActive(true);
            myRightArm.SetActive(true);
            myLeftArm.SetActive(true);
            myHead.CloseEyes(false);
            dollIsSleeping = false;
            myFace.SleepyTime(false, newBedDirection);
            myHead.SleepyTime(false, newBedDirection);
        }
	}

	/// <summary>
	/// Coroutine that flies a released doll into the drawer. Trip time is the horizontal distance
	/// over a speed of 20, e.g. 10 units take 0.5 s; a zero distance makes MoveDoll snap straight
	/// to the target. Each path waits for MoveDoll to finish, then parents the doll to its slot,
	/// and the slot is then marked occupied.
	/// </summary>
	public IEnumerator ReturnDollToCD ()
	{
        myRigidbody2D.isKinematic = true;
        myRigidbody2D.velocity = Vector2.zero;
        mySortingGroup.sortingLayerName = "CharacterDrawer";

		#region If this doll is in its slot

		if (myCDSlotActive) {
			Vector3 dollPositionInCD = myCharacterDrawerSlot.transform.position;
			dollPositionInCD.y -= 1.4f;
            dollPositionInCD.z = -35f;

			float lerpSpeed = 20f;
			float timeTaken = Mathf.Abs (dollPositionInCD.x - transform.position.x) / lerpSpeed;

            // The camera collider is off for the whole move and back on once the doll arrives.
            CameraCollider.enabled = false;

			// Yielding on the nested coroutine waits until the move has finished before the
			// collider and parent change.
			yield return StartCoroutine (MoveDoll (transform.position, dollPositionInCD, timeTaken, true, 0.8f));

            CameraCollider.enabled = true;

			// After parenting, the local position puts the doll 1.4 below the slot at depth -35 in
			// the slot's space.
			transform.parent = myCharacterDrawerSlot.transform;
			transform.localPosition = new Vector3 (0f, -1.4f, -35f);
		}

		#endregion

		#region Is moved to its tab, then switches to closed

		else if (!myCDSlotActive) {
			// With the slot inactive the doll flies to its tab instead; the tab is animated, and
			// the doll is parented and hidden 13 units below the slot.
			float lerpSpeed = 20f;
			float timeTaken = Mathf.Abs (myCharacterDrawerTab.transform.position.x - transform.position.x) / lerpSpeed;

			yield return StartCoroutine (MoveDoll (transform.position, myCharacterDrawerTab.transform.position, timeTaken, true, 0.8f));

			myCDTab_Component.AnimateTab ();
			transform.parent = myCharacterDrawerSlot.transform;
            transform.localScale = new Vector3(0.8f, 0.8f);
			DollHiddenInCD (true);
		}
        #endregion

            // Both paths end at 0.8 scale with the slot marked as holding a doll.
            transform.localScale = new Vector3(0.8f, 0.8f);
            myCDSlot_Component.UpdateDollOccupancy(true, myCDTab_Component.tabNumber);

	}

    /// <summary>
    /// Slides a doll that may not be stowed down over 0.2 s to y -5, or -4.5 with a trolley,
    /// keeping x; the two-value Vector3 constructor sets z to 0. MoveDoll is not waited on, and the
    /// fixed wait lasts as long as the slide.
    /// </summary>
    IEnumerator PushDollOutOfCD()
    {
        Vector3 newV3 = Vector3.zero;
        if(!isPushingTrolley)
            newV3 = new Vector3(transform.position.x, -5f);
           
        else if(isPushingTrolley)
            newV3 = new Vector3(transform.position.x, -4.5f);
        

        StartCoroutine (MoveDoll (transform.position, newV3, 0.2f, false , 0f));

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Switches the doll between walking and trolley pushing. Pushing lowers the feet, stretches
    /// the prop mask, enables the doll mask and turns off the arm colliders; stopping reverses each
    /// of these. The sorting layer moves up seven floors when pushing starts and down seven when it
    /// stops.
    /// </summary>
    public void PushTrolley(bool trolleyBeingPushed)
    {
        
        isPushingTrolley = trolleyBeingPushed;

        if (trolleyBeingPushed) {
            // move the feet down
            Vector3 feetPosition = new Vector3 (0f, -2.6f);
            // Feet sit 2.6 below the pivot while pushing and 0.9 otherwise, the same distances
            // SetFloorLayer puts between pivot and floor.
            myFeet.transform.localPosition = feetPosition;

            Vector2 offsetV2 = new Vector2 (myPropMask.offset.x, 0f);
            Vector2 sizeV2 = new Vector2 (myPropMask.size.x, 5.5f);


            myPropMask.offset = offsetV2;
            myPropMask.size = sizeV2;

            myDollMask.enabled = true;
            // Arm colliders stay off while pushing and come back on when pushing stops.
            myLeftArm.GetComponent<Collider2D> ().enabled = false;

            myRightArm.GetComponent<Collider2D> ().enabled = false;

            // Only Floor01 to Floor13 move up, e.g. Floor03 becomes Floor10; any other layer name
            // is kept.
            switch (mySortingGroup.sortingLayerName) {
            case "Floor01":
                    mySortingGroup.sortingLayerName = "Floor08";
                    break;
            case "Floor02":
                    mySortingGroup.sortingLayerName = "Floor09";
                    break;
            case "Floor03":
                    mySortingGroup.sortingLayerName = "Floor10";
                    break;
            case "Floor04":
                    mySortingGroup.sortingLayerName = "Floor11";
                    break;
            case "Floor05":
                    mySortingGroup.sortingLayerName = "Floor12";
                    break;
            case "Floor06":
                    mySortingGroup.sortingLayerName = "Floor13";
                    break;
            case "Floor07":
                    mySortingGroup.sortingLayerName = "Floor14";
                    break;
            case "Floor08":
                    mySortingGroup.sortingLayerName = "Floor15";
                    break;
            case "Floor09":
                    mySortingGroup.sortingLayerName = "Floor16";
                    break;
            case "Floor10":
                    mySortingGroup.sortingLayerName = "Floor17";
                    break;
            case "Floor11":
                    mySortingGroup.sortingLayerName = "Floor18";
                    break;
            case "Floor12":
                    mySortingGroup.sortingLayerName = "Floor19";
                    break;
            case "Floor13":
                    mySortingGroup.sortingLayerName = "Floor20";
                    break;
            default:
                break;

            }

        }
        else {
            // move the feet back up
            float wheelsPosition = 0.9f;
            Vector3 feetPosition = new Vector3 (0f, -wheelsPosition);
            myFeet.transform.localPosition = feetPosition;

            Vector2 offsetV2 = new Vector2 (myPropMask.offset.x, wheelsPosition);
            Vector2 sizeV2 = new Vector2 (myPropMask.size.x, 3.8f);


            myPropMask.offset = offsetV2;
            myPropMask.size = sizeV2;

            myDollMask.enabled = false;
            myLeftArm.GetComponent<Collider2D> ().enabled = true;

            myRightArm.GetComponent<Collider2D> ().enabled = true;

            // Floor08 to Floor20 move down seven, e.g. Floor10 becomes Floor03, so a layer raised
            // when pushing started returns to its floor when pushing stops.
            switch (mySortingGroup.sortingLayerName) {
            case "Floor08":
                    mySortingGroup.sortingLayerName = "Floor01";
                    break;
            case "Floor09":
                    mySortingGroup.sortingLayerName = "Floor02";
                    break;
            case "Floor10":
                    mySortingGroup.sortingLayerName = "Floor03";
                    break;
            case "Floor11":
                    mySortingGroup.sortingLayerName = "Floor04";
                    break;
            case "Floor12":
                    mySortingGroup.sortingLayerName = "Floor05";
                    break;
            case "Floor13":
                    mySortingGroup.sortingLayerName = "Floor06";
                    break;
            case "Floor14":
                    mySortingGroup.sortingLayerName = "Floor07";
                    break;
            case "Floor15":
                    mySortingGroup.sortingLayerName = "Floor08";
                    break;
            case "Floor16":
                    mySortingGroup.sortingLayerName = "Floor09";
                    break;
            case "Floor17":
                    mySortingGroup.sortingLayerName = "Floor10";
                    break;
            case "Floor18":
                    mySortingGroup.sortingLayerName = "Floor11";
                    break;
            case "Floor19":
                    mySortingGroup.sortingLayerName = "Floor12";
                    break;
            case "Floor20":
                    mySortingGroup.sortingLayerName = "Floor13";
                    break;
            default:
                    break;
            }

        }
    }

	/// <summary>
	/// Moves the doll from source to target over overTime seconds, one step per frame, with
	/// progress equal to elapsed time over overTime; e.g. with 0.5 s it is halfway at 0.25 s. With
	/// scaleDoll the local scale goes from Vector3.one toward targetScale at the same pace. The
	/// final assignment lands exactly on target whatever the frame timing, and an overTime of 0
	/// skips the loop.
	/// </summary>
	IEnumerator MoveDoll(Vector3 source, Vector3 target, float overTime, bool scaleDoll, float targetScale)
	{
		float startTime = Time.time;
        if (scaleDoll) {
            Vector3 endScale = new Vector3(targetScale, targetScale);
            while (Time.time < startTime + overTime) {
                transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
                transform.localScale = Vector3.Lerp(Vector3.one, endScale, (Time.time - startTime) / overTime);
                yield return null;
            }
            transform.position = target;
        } else if (!scaleDoll) {
			while (Time.time < startTime + overTime) {
				transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
				yield return null;
			}
			transform.position = target;
		}
	}

    /// <summary>
    /// Slides and turns the doll into bed over overTime, turning about z to targetRotation. Its
    /// collider is off throughout, so no trigger callbacks run for the doll until the pose is done.
    /// Afterwards it shows the blanket, hides body and arms, sets the sleeping state and, away from
    /// the drawer, saves the position to Doll_Persistence.
    /// </summary>
    IEnumerator MoveAndRotateDoll(Vector3 source, Vector3 target, float overTime, float targetRotation)
    {
        float startTime = Time.time;

		// The turn starts from no rotation, not from the doll's current rotation, and ends at the
		// bed angle.
		Quaternion rotationStart = Quaternion.Euler(0f,0f,0f);
		Quaternion rotationEnd = Quaternion.Euler(0f, 0f, targetRotation);

		myCollider2D.enabled = false;

        while (Time.time < startTime + overTime) {
            transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);

            transform.rotation = Quaternion.Lerp(rotationStart, rotationEnd , (Time.time - startTime) / overTime);
            yield return null;
        }
        // The loop stops on the last frame before overTime ends, so position and rotation are set
        // exactly here.
        transform.position = target;
        transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, targetRotation));

		//Blanket switching
		switch (newBlanketColour)
		{
		    case ENV_Bed.blanketColour.green :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = greenBlanket;
		        break;
		    case ENV_Bed.blanketColour.red :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = redBlanket;
		        break;
		    case ENV_Bed.blanketColour.purple :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = purpleBlanket;
		        break;
		    case ENV_Bed.blanketColour.blue :
		        myBlanket.SetActive(true);
		        myBlanket.GetComponent<SpriteRenderer>().sprite = blueBlanket;
				break;
			case ENV_Bed.blanketColour.lightBlue:
				myBlanket.SetActive(true);
				myBlanket.GetComponent<SpriteRenderer>().sprite = lightBlueBlanket;
				break;
		}

		switch (newBedDirection) {
		case ENV_Bed.bedDirection.left:
			myBlanket.GetComponent<SpriteRenderer>().flipY = false;
			break;
			case ENV_Bed.bedDirection.right:
				myBlanket.GetComponent<SpriteRenderer>().flipY = true;
				break;
		}

		myBody.gameObject.SetActive(false);

		myRightArm.SetActive(false);
		myLeftArm.SetActive (false);
        myHead.CloseEyes(true);

		dollIsSleeping = true;

		myFace.SleepyTime (true, newBedDirection);
        myHead.SleepyTime (true, newBedDirection);
        myCollider2D.enabled = true;

		// Saves the sleeping spot and the HiddenDoll layer to Doll_Persistence unless the doll is
		// over the drawer.
		if (!overCharacterDrawer && myDollPersistence) {
			myDollPersistence.lastPosition = transform.position;
			myDollPersistence.lastSortingLayer = mySortingGroup.sortingLayerName;
		}
    }

	/// <summary>
	/// Records what each paw holds. Picking up sets the holding flag and, for an unpurchased prop,
	/// the unpurchased flag; an unpurchased flag already set is not cleared by a later pickup.
	/// Letting go clears both flags for that paw. OnTouchEnded reads the unpurchased flags to
	/// refuse stowing.
	/// </summary>
	public void UpdateHeldPropStatus(Doll_Arm.side pawSide, bool isHoldingProp, bool propIsUnpurchased)
	{
		if (isHoldingProp) {
			if (pawSide == Doll_Arm.side.left) {
				holdingPropInLeftPaw = true;
				if (propIsUnpurchased)
					unpurchasedPropInLeftPaw = true;
			} else if (pawSide == Doll_Arm.side.right) {
				holdingPropInRightPaw = true;
				if (propIsUnpurchased)
					unpurchasedPropInRightPaw = true;
			}
		} else if (!isHoldingProp) {
			if (pawSide == Doll_Arm.side.left) {
				holdingPropInLeftPaw = false;
				unpurchasedPropInLeftPaw = false;
			} else if (pawSide == Doll_Arm.side.right) {
				holdingPropInRightPaw = false;
				unpurchasedPropInRightPaw = false;
			}
		}
	}
    #endregion
}
