/*
 * Handles one draggable prop: it reacts to touch, tracks which scene objects it overlaps, and
 * settles it on a floor with a sorting layer and depth. OnTouchBegan lifts the prop into the
 * "Selected" layer and detaches it from any doll arm, plate, container or machine.
 * OnTriggerEnter2D and OnTriggerExit2D keep the over* flags and target references current.
 * OnTouchEnded reads those flags to hand the prop to a bin, toilet, plate, container, machine,
 * doll head, face or paw, then calls SetFloorLayer. All enabled props share the static
 * OnPropSortingGroupIncrement event, so a prop brought to the front makes every other prop step
 * back one place, with FSM.propCount as the top order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

[RequireComponent(typeof(Collider2D))]
public class Prop_Controller : MonoBehaviour
{
	/// <summary>
	/// When propRotates is set, OnTouchBegan applies rotationWhenSelected. ChildPropToPaw reuses
	/// it, adding 180 degrees on y when the prop goes to a right arm.
	/// </summary>
	[Header("Prop Rotation    (Rotation value is calculated in Left paw)")]
	public bool propRotates;
	[Tooltip("Rotation when in Left Paw")]
	public Vector3 rotationWhenSelected;

	[Space(10)]
	public int propIsOnLevel;
	/// <summary>
	/// Parent transform for loose props: many checks treat "transform.parent == Props" as "not held
	/// or worn". Start fills it from PERSIST_PROPS unless propIsOnLevel is 3.
	/// </summary>
	public Transform Props;
	public GameObject presentSlot;
	public bool presentReceivedFromSanta;
	public GameObject myFoot;
	public bool isChildedToDoll;
	public bool isInStocking;
	public bool isCandy;
	public bool isToiletPaper;
	public bool isKitchenPaper;
	public bool isTray;
	public bool isportion;
	public bool isDish;
	public bool isSliceOfPizza;
	public bool isHalloweenCandy;
	public bool isHalloweenPotion;
	public AudioSource myAudioSource;
	[Header("Prop Information")]
	public int propID;
	public int currentLevel;
	/// <summary>
	/// Persisted record of this prop. SetFloorLayer writes the position, ChildPropToPaw the holding
	/// doll, and ThrowPropInToilet the disabled flag.
	/// </summary>
	public PropData propSavedState;
	[Space(20)]
	[Header("Reference to Components")]
	public SpriteRenderer mySpriteRenderer;
	public Rigidbody2D myRigidbody2D;
	public SortingGroup mySortingGroup;
	public ParticleSystem myParticleSystem;
	public BoxCollider2D myBoxCollider2D;
	public Vector3 moveUpByVector;
	Vector3 newScale;
	/// <summary>
	/// Built in Awake from scaleFrom rather than read from the transform, so scaleFrom 1 restores
	/// (1, 1, 1) on release whatever the scene scale was.
	/// </summary>
	Vector3 OriginalScale;
	/// <summary>
	/// Collider size and offset captured in Awake and written back on both touch begin and touch
	/// end, so whatever the collider was changed to meanwhile is undone.
	/// </summary>
	Vector2 originalSize;
	Vector2 originalOffset;
	[Header("Scale Object When Selected")]
	public bool scalesWhenSelected = true;
	public float scaleFrom = 1f;
	public float scaleTo = 1.1f;
	public float moveUpBy = -1f;
	[Header("Expand Object When Selected")]
	public bool ExpandWhenSelected;
	public bool ExpandWhileHeld;
	public Sprite ExpandedStateSprite;
	public Sprite CompressedStateSprite;
	[Header("Held Prop Offsets")]
	public float xPosInPaw = -0.5f;
	public float yPosInPaw;
	/// <summary>
	/// Local position used when the prop is parented to a doll arm. Its z is the prop's world z at
	/// Awake.
	/// </summary>
	Vector3 heldPropOffsetVector;
	[Header("Floor Collisions")]
	public float floorOffset;
	public bool isSelected;
	public bool collidingWithFloor;
	public Vector3 floorVector;
	/// <summary>
	/// Picks the sorting layer in SetFloorLayer (-3 to 36) and sets the integer part of z to
	/// -FloorLayer - 10. For example, FloorLayer 2 puts the prop near z -12.
	/// </summary>
	public int FloorLayer;
	public ENV_FloorCollider.FloorCollidesWith FloorCollisionEnum;
	public int myOrderInLayer;
	/// <summary>
	/// True only while this prop broadcasts OnPropSortingGroupIncrement, so its own handler skips
	/// the step-back that every other prop takes.
	/// </summary>
	public bool boolFlag;
	float CDX;
	Vector3 currentMousePositionInScreenSpace;
	Vector3 currentMousePositionInWorldSpace;
	[Header("Trigger Collision Notifiers")]
	public bool overLeftPaw;
	public bool overRightPaw;
	public bool overOpenBin;
	public bool overDollHead;
	public bool overDoll;
	public bool overPlate;
	public bool onPlate;
	public bool overHiddenShelfDoor;
	/// <summary>
	/// Number of closed cupboard or closet doors the prop currently overlaps. Any value above zero
	/// stops SetFloorLayer from snapping the prop.
	/// </summary>
	public int cupboardCount;
	public bool overCD;
	public bool overDollFace;
	public bool overContainer;
	public bool inContainer;
	public bool overMachine;
	public bool inMachine;
	public bool overToilet;
	/// <summary>
	/// Set on touch end and consumed by SetFloorLayer to bounce only once per drop. It also gates
	/// overDoll when a "Doll" collider is entered.
	/// </summary>
	public bool hasBeenReleased;
	public float timeWhenReleased;
	[Header("Reference to Parent Gameobjects")]
	public GameObject leftPawGameobject;
	public GameObject rightPawGameobject;
	public GameObject binGameobject;
	public GameObject dollHeadGameobject;
	public GameObject dollGameobject;
	public GameObject dollFaceGameobject;
	public GameObject containerGameobject;
	public GameObject plateGameobject;
	public GameObject machineGameobject;
	public GameObject toiletGameobject;


	public delegate void SortingGroupAdjustment();

	public delegate void myDelegate01(); //MoveCameraLeft

	public delegate void myDelegate02(); //MoveCameraRight


	/// <summary>
	/// Static events: every subscriber hears them from any prop. OnTriggerStay2D raises them while
	/// a dragged prop touches an edge trigger.
	/// </summary>
	public static event myDelegate01 MoveCameraLeft;

	public static event myDelegate02 MoveCameraRight;

	/// <summary>
	/// Raised by AdjustPropOrderInLayer. Each enabled prop handles it with
	/// ReducePositionInOrderInLayer.
	/// </summary>
	public static event SortingGroupAdjustment OnPropSortingGroupIncrement;


	/// <summary>
	/// Subscribing on enable and unsubscribing on disable means props deactivated by the bin or
	/// toilet stop shifting their order when others come to the front.
	/// </summary>
	void OnEnable()
	{
		OnPropSortingGroupIncrement += ReducePositionInOrderInLayer;
	}

	void OnDisable()
	{
		OnPropSortingGroupIncrement -= ReducePositionInOrderInLayer;
	}

	/// <summary>
	/// Shows or hides the prop for the active scene, by build index, and leaves props childed to a
	/// doll alone. In scene 1, a level-1 prop gets OriginalScale, collider and physics back, and
	/// its door count restarts at zero. Level-2 or level-3 props are hidden by zero scale with
	/// collider and simulation off. Scene 2 mirrors this for level 2, and scene 3 hides every prop.
	/// A propIsOnLevel outside 1 to 3, or any other build index, changes nothing.
	/// </summary>
	public void SAMURAIkitty()
	{
		if (!isChildedToDoll)
		{
			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				if (propIsOnLevel == 1)
				{
					this.gameObject.transform.localScale = OriginalScale;
					myBoxCollider2D.enabled = true;
					myRigidbody2D.simulated = true;
					cupboardCount = 0;

					// A prop that was inside a machine is re-pointed at the persistent washing
					// machine, so a later touch can call RemoveProp on it.
					if (inMachine) {
						machineGameobject = PERSISTENCE.instance.WashingMachine;
					}

				}
				else if (propIsOnLevel == 2 || propIsOnLevel == 3)
				{
					this.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
					myBoxCollider2D.enabled = false;
					myRigidbody2D.simulated = false;
				}
			}

			else if (SceneManager.GetActiveScene().buildIndex == 2)
			{
				if (propIsOnLevel == 2)
				{
					this.gameObject.transform.localScale = OriginalScale;
					myBoxCollider2D.enabled = true;
					myRigidbody2D.simulated = true;
					cupboardCount = 0;
				}
				else if (propIsOnLevel == 1 || propIsOnLevel == 3)
				{
					this.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
					myBoxCollider2D.enabled = false;
					myRigidbody2D.simulated = false;
				}
			}

			else if (SceneManager.GetActiveScene().buildIndex == 3)
			{
				this.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
				myBoxCollider2D.enabled = false;
				myRigidbody2D.simulated = false;
			}
		}
	} 


////######################################################################################////

    void Awake()
	{
		// Needs a Prop_Foot component on this object or a child; otherwise .gameObject is read
		// from null.
		myFoot = GetComponentInChildren<Prop_Foot>().gameObject;



		myBoxCollider2D = GetComponent<BoxCollider2D> ();

		// If no SortingGroup is found on this object or its children, the inspector value of
		// mySortingGroup is kept.
		if (GetComponentInChildren<SortingGroup> ()) {
			mySortingGroup = GetComponentInChildren<SortingGroup> ();
		}


		OriginalScale = new Vector3 (scaleFrom, scaleFrom, 1f);	
		originalSize = myBoxCollider2D.size;
		originalOffset = myBoxCollider2D.offset;
		heldPropOffsetVector = new Vector3(xPosInPaw, yPosInPaw, this.transform.position.z);
		// Reference fields start empty so inspector values are not mistaken for overlaps. The doll
		// head is kept for a prop that starts on a doll, so OnTouchBegan can still untuck ears for
		// a hat worn from the start.
		leftPawGameobject = null;
		rightPawGameobject = null;
		binGameobject = null;
		if(!isChildedToDoll){
			dollHeadGameobject = null;
		}
		dollFaceGameobject = null;
		dollGameobject = null;
		containerGameobject = null;
		machineGameobject = null;
		moveUpByVector = new Vector3 (0, moveUpBy, this.gameObject.transform.position.z);

		// Each prop adds one to the shared count in Awake, and nothing here subtracts.
		// AdjustPropOrderInLayer uses the count as the front-most sorting order.
		FSM.propCount++;

		//########  AUDIO   ###########
		myAudioSource = GetComponent<AudioSource>();

	}

    void Start()
    {
		// Level-3 props keep whatever Props reference the inspector gave them. All other props
		// take the transform of the PERSIST_PROPS singleton.
		if (propIsOnLevel != 3)
		{
			Props = PERSIST_PROPS.instance.gameObject.transform;
		}


		if (propSavedState.isBeingHeld)
		{
			Doll_Controller[] dolls = FindObjectsOfType(typeof(Doll_Controller)) as Doll_Controller[];
			for (int i = 0; i < dolls.Length; i++)
			{
				if (dolls[i].dollID == propSavedState.dollBeingHeldBy)
				{	
           		}
			}
		}
    }


	/// <summary>
	/// Moves this prop in front of all others by both sortingOrder and depth. Example: propCount 12
	/// and z -11.3 give order 12 and z = floor(-11.3) - 0.12 = -12.12. boolFlag is raised around
	/// the broadcast, so only the other props step back.
	/// </summary>
	public void AdjustPropOrderInLayer()
	{
		myOrderInLayer = FSM.propCount;
		mySortingGroup.sortingOrder = myOrderInLayer;
		this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, Mathf.Floor (this.transform.position.z) - (myOrderInLayer / 100f));
		boolFlag = true;
		if (OnPropSortingGroupIncrement != null) 
		{
			OnPropSortingGroupIncrement();
		}
		boolFlag = false;
	}

	/// <summary>
	/// Runs on every other prop when one comes to the front. The order drops by one, but never
	/// below zero.
	/// </summary>
	public void ReducePositionInOrderInLayer()
	{
		if (!boolFlag) {
			if (myOrderInLayer > 0) {
				myOrderInLayer--;
				mySortingGroup.sortingOrder = myOrderInLayer;
			}
			// Example: with FloorLayer 2 the band base is -12, so a prop at z -12.12 moves to
			// -12.11. It gives up one hundredth toward the base and stays behind the new front
			// prop. A prop already at or above the base is left where it is.
			if (transform.position.z < -FloorLayer - 10) {
				transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z + 0.01f);
			} 

		}
	}

	/// <summary>
	/// Settles a loose, unselected prop only when the mask includes props, it is touching a floor,
	/// it is not over a doll, and it is not behind a closed door. Any one failure leaves the prop
	/// where it is.
	/// </summary>
	public void SetFloorLayer(ENV_FloorCollider.FloorCollidesWith CollisionMask)
	{
		if (!isSelected)
		{
			if (CollisionMask == ENV_FloorCollider.FloorCollidesWith.Both || CollisionMask == ENV_FloorCollider.FloorCollidesWith.Prop)
			{
				if (transform.parent == Props)
				{
					var temp = transform.position;
					if (collidingWithFloor && !overDoll && cupboardCount == 0)
					{
						// Freezes physics so the prop stays at the snapped spot instead of falling
						// further.
						myRigidbody2D.isKinematic = true;
						myRigidbody2D.velocity = Vector2.zero;

						//SET ORDER IN LAYER


						AdjustPropOrderInLayer ();


						
						// Each case names a sorting layer, snaps y to floorVector.y + floorOffset,
						// and rebuilds z as the band base plus the old fraction. Example: z -12.12
						// gives result -12.12 - ceil(-12.12) = -0.12, so FloorLayer 5 yields z
						// -15.12.
						switch (FloorLayer)
						{
						case -3:	mySortingGroup.sortingLayerName = "HiddenShelves03"; temp.y = floorVector.y + floorOffset;float result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case -2:	mySortingGroup.sortingLayerName = "HiddenShelves02"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case -1:	mySortingGroup.sortingLayerName = "Shelves00"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  0:	mySortingGroup.sortingLayerName = "Shelves"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  1:	mySortingGroup.sortingLayerName = "Floor01"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  2:	mySortingGroup.sortingLayerName = "Floor02"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  3:	mySortingGroup.sortingLayerName = "Floor03"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  4:	mySortingGroup.sortingLayerName = "Floor04"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  5:	mySortingGroup.sortingLayerName = "Floor05"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  6:	mySortingGroup.sortingLayerName = "Floor06"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  7:	mySortingGroup.sortingLayerName = "Floor07"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  8:	mySortingGroup.sortingLayerName = "Floor08"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  9:	mySortingGroup.sortingLayerName = "Floor09"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  10:	mySortingGroup.sortingLayerName = "Floor10"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  11:	mySortingGroup.sortingLayerName = "Floor11"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  12:	mySortingGroup.sortingLayerName = "Floor12"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  13:	mySortingGroup.sortingLayerName = "Floor13"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  14:	mySortingGroup.sortingLayerName = "Floor14"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  15:	mySortingGroup.sortingLayerName = "Floor15"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  16:	mySortingGroup.sortingLayerName = "Floor16"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  17:	mySortingGroup.sortingLayerName = "Floor17"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  18:	mySortingGroup.sortingLayerName = "Floor18"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  19:	mySortingGroup.sortingLayerName = "Floor19"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  20:	mySortingGroup.sortingLayerName = "Floor20"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  21:	mySortingGroup.sortingLayerName = "Floor21"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  22:	mySortingGroup.sortingLayerName = "Floor22"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  23:	mySortingGroup.sortingLayerName = "Floor23"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  24:	mySortingGroup.sortingLayerName = "Floor24"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  25:	mySortingGroup.sortingLayerName = "Floor25"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  26:	mySortingGroup.sortingLayerName = "Floor26"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  27:	mySortingGroup.sortingLayerName = "Floor27"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  28:	mySortingGroup.sortingLayerName = "Floor28"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  29:	mySortingGroup.sortingLayerName = "Floor29"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  30:	mySortingGroup.sortingLayerName = "Floor30"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  31:	mySortingGroup.sortingLayerName = "Floor31"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  32:	mySortingGroup.sortingLayerName = "Floor32"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  33:	mySortingGroup.sortingLayerName = "Floor33"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  34:	mySortingGroup.sortingLayerName = "Floor34"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  35:	mySortingGroup.sortingLayerName = "Floor35"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;
						case  36:	mySortingGroup.sortingLayerName = "Floor36"; temp.y = floorVector.y + floorOffset; result = transform.position.z - Mathf.Ceil(transform.position.z); temp.z = -FloorLayer- 10 + result; transform.position = temp; break;

						// An unlisted FloorLayer logs and skips the snap, but the order change
						// above and the saved position below still happen.
						default:	Debug.Log("Prop_Controller Switch error !!"); break;
						}



						// Bounces only the first settle after a release. Clearing the flag stops
						// later calls from bouncing again.
						if (hasBeenReleased)
						{
							StartCoroutine(BounceProp());
							hasBeenReleased = false;
							timeWhenReleased = 0;
						}

						propSavedState.position = transform.position;
					}
				}
			}
		}
	}

	//Touch Events

	public void OnTouchBegan()
	{
		if (this.propRotates)
		{
			transform.rotation = Quaternion.Euler(rotationWhenSelected);
		}

		if (isDish)
		{
			GetComponent<XMAS_Dinner_Dish>().RemoveDishFromOven();
		}


		if (isportion)
		{
			GetComponent<XMAS_Dinner_Serving>().SelectPortion();

		}

		if (isSliceOfPizza)
		{
			GetComponent<Prop_Food_PizzaSlice>().SelectPortion();

		}




		isSelected = true;
		myAudioSource.Play();

		// A gift lifted from its tree slot is removed from the tree once. The flag and the cleared
		// slot stop that from repeating on later touches.
		if(presentSlot != null && !presentReceivedFromSanta){
			presentSlot.GetComponent<XMAS_Present>().RemoveGiftFromTree();
			presentReceivedFromSanta = true;
			presentSlot = null;
		}



		isChildedToDoll = false;
		myBoxCollider2D.size  = originalSize;
		myBoxCollider2D.offset = originalOffset;

        // The prop is drawn in the "Selected" layer while dragged. OnTriggerStay2D uses this same
        // layer name to tell that the prop is being dragged.
        mySortingGroup.enabled = true;
		mySortingGroup.sortingLayerName = "Selected";
		if (scalesWhenSelected) 
		{
			newScale = new Vector3 (scaleTo, scaleTo, 1f);
			transform.localScale = newScale;
		}
		if (ExpandWhenSelected) 
		{
			mySpriteRenderer.sprite = ExpandedStateSprite;
		}
        if (GetComponentInChildren<Prop_Stackable>())
        {
            GetComponentInChildren<Prop_Stackable>().UnStackProp();
        }
        // If the prop was held by a doll arm, that arm is told it is now empty before the prop
        // leaves it.
        if (transform.parent != null)
		{
			if (transform.parent != Props && transform.parent.gameObject.tag == "DollArm")
			{
				transform.parent.gameObject.GetComponent<Doll_Arm>().UpdateHoldingStatus(false);
			}
		}


        // Detaches the prop from any plate, container or machine holding it. Only the plate flag
        // is cleared here.
        if (onPlate)
        {
            if (plateGameobject != null)
            {
                onPlate = false;
                plateGameobject.GetComponent<XMAS_Plate>().RemoveFoodProp(this.gameObject);
            }
        }


        if (inContainer)
		{
			if (containerGameobject != null)
			{
				containerGameobject.GetComponent<Prop_Container>().RemoveProp(gameObject);

			}
		}
        if (inMachine)
        {
            if (machineGameobject != null)
            {
				machineGameobject.GetComponent<MACHINE_Container>().RemoveProp(gameObject);

            }
        }



		// A hat coming off a head untucks the doll's ears. A hat turned to match a bed direction
		// is rotated back by 90 degrees the opposite way, and the rotated flag is cleared.
		if (gameObject.tag == "Hat") 
		{
			if (GetComponentInChildren<Prop_Hat> () && dollHeadGameobject)
			{
				GetComponentInChildren<Prop_Hat> ().TuckDollEars (false);
			}
			if(GetComponentInChildren<Prop_Hat>().isRotated){

				if(GetComponentInChildren<Prop_Hat>().hatDirection == ENV_Bed.bedDirection.left){
					transform.Rotate(new Vector3(0,0,-90.0f));
				}  else if(GetComponentInChildren<Prop_Hat>().hatDirection == ENV_Bed.bedDirection.right){
					transform.Rotate(new Vector3(0,0,90.0f));
				}

				GetComponentInChildren<Prop_Hat>().isRotated = false;
			}
		}



		// Keeps the frying pan's particles one order above the pan, inside the "Selected" layer.
		if (GetComponentInChildren<Prop_FryingPan>()) 
		{
			myParticleSystem = GetComponentInChildren<ParticleSystem> ();
			myParticleSystem.GetComponent<Renderer >().sortingLayerName = "Selected";
			myParticleSystem.GetComponent<Renderer>().sortingOrder = GetComponentInChildren<Prop_FryingPan> ().mySortingGroup.sortingOrder + 1;

		}

		// Kinematic with zero velocity, so the drag, not physics, moves the prop.
		myRigidbody2D.isKinematic = true;
		myRigidbody2D.velocity = Vector2.zero;



		transform.parent = Props;

		// A prop carried into another scene now belongs to that scene for SAMURAIkitty.
		propIsOnLevel = SceneManager.GetActiveScene().buildIndex;



		// Accessories undo their bed rotation the same way hats do.
		if (gameObject.tag == "Accessory")
		{
			if (GetComponentInChildren<Prop_Accessory>().isRotated){
				
				if(GetComponentInChildren<Prop_Accessory>().accessoryDirection == ENV_Bed.bedDirection.left){
					transform.Rotate(new Vector3(0,0,-90.0f));
				}  else if(GetComponentInChildren<Prop_Accessory>().accessoryDirection == ENV_Bed.bedDirection.right){
					transform.Rotate(new Vector3(0,0,90.0f));
				}
				
				GetComponentInChildren<Prop_Accessory>().isRotated = false;
			}
		}


		if (gameObject.tag == "Perfume")
		{
			if (GetComponent<Prop_Toiletry>())
			{
				GetComponent<Prop_Toiletry> ().SprayPerfume (true);
			}
		}


        if (gameObject.tag == "Trolley")
        {
            GetComponentInChildren<Shop_Trolley>().UpdateAppearance();
        }


        // Per-type select hooks. Each flag or tag expects the matching component on this object
        // or, for the trolley, a child.
        if (isCandy == true)
        {
            GetComponent<Prop_Candy>().OnSelect();
        }

        if (isHalloweenCandy == true)
        {
            GetComponent<HALLOWEEN_Candy>().OnSelect();
        }
        if (isHalloweenPotion == true)
        {
            GetComponent<HALLOWEEN_Potion>().OnSelect();
        }
        if (isTray == true)
        {
            GetComponent<Prop_Tray>().OnSelect();
        }

        if (isToiletPaper == true)
        {
            GetComponent<Prop_ToiletPaper>().OnSelect();
        }

        if (isKitchenPaper == true)
        {
            GetComponent<Prop_KitchenPaper_Sheet>().OnSelect();
        }

        if (isInStocking == true)
        {
            GetComponent<XMAS_Stocking>().OnSelect();
        }

        if (isportion == true)
        {
            GetComponent<XMAS_Dinner_Serving>().CheckIfLastPortion();
        }
        if (isSliceOfPizza == true)
        {
            GetComponent<Prop_Food_PizzaSlice>().CheckIfLastPortion();
        }

        if (this.gameObject.tag == "DeliveryBox")
        {
            GetComponent<Prop_DeliveryBox>().OnSelect();
        }

        if (this.gameObject.tag == "PizzaBox")
        {
            GetComponent<Prop_PizzaBox_Closed>().OnSelect();
        }

		if (gameObject.tag == "GroceryBag")
		{
			if (GetComponent<Prop_GroceryBag>())
			{
				GetComponent<Prop_GroceryBag>().OnSelect();
				
			}
			else if (GetComponent<Prop_GroceryBag_SCHOOL>())
			{
				GetComponent<Prop_GroceryBag_SCHOOL>().OnSelect();
				
			}
		}

    }


	/// <summary>
	/// The order matters: trigger flags choose the drop target, then sprite, physics, floor snap
	/// and rotation are settled. "Floor20" is an interim layer until SetFloorLayer picks the real
	/// one.
	/// </summary>
	public void OnTouchEnded()
	{		
		isSelected = false;
		myAudioSource.Play();
		hasBeenReleased  = true;
		timeWhenReleased = Time.time;
		this.mySortingGroup.sortingLayerName = "Floor20";
		transform.localScale = OriginalScale;
		myBoxCollider2D.size  = originalSize;
		myBoxCollider2D.offset = originalOffset;

        if (GetComponentInChildren<Prop_FryingPan>()) 
		{
			myParticleSystem = GetComponentInChildren<ParticleSystem> ();
			myParticleSystem.GetComponent<Renderer >().sortingLayerName = "Props";
			myParticleSystem.GetComponent<Renderer>().sortingOrder = GetComponentInChildren<Prop_FryingPan> ().mySortingGroup.sortingOrder + 1;
		}



		// Bin, toilet, plate and container checks are independent ifs, so more than one can fire.
		// The chain that follows picks only one branch.
		if (overOpenBin)
		{
			if (binGameobject != null)
			{
				ThrowPropInBin();
			}
		}
		if (overToilet && gameObject.tag == "ToiletPaper")
		{
			ThrowPropInToilet();
		}
		if (overPlate)
		{
			if (plateGameobject != null)
			{
				AddFoodToPlate();
			}
		}
		if (overContainer)
		{
			if (containerGameobject != null)
			{
				AddPropToContainer();
			}
		}
        // Machine takes precedence. Then hats and accessories try the doll head or face before the
        // paws. Other props try the left paw, then the right, then roll holders and perfume.
        if (overMachine && machineGameobject != null)
        {
            AddPropToMachine();
        }
        else if (gameObject.tag == "Hat") 
		{
			if (GetComponentInChildren<Prop_Hat>() != null)
			{
				// A hat keeps dollHeadGameobject after leaving the head without being reparented,
				// so Prop_Hat gets overDollHead to decide whether the doll wears it.
				if (dollHeadGameobject != null) 
				{
					GetComponentInChildren<Prop_Hat> ().CheckIfDollShouldWearHat (dollHeadGameobject, overDollHead);

				}
                else if (overLeftPaw)
                {
                    if (leftPawGameobject != null)
                    {
                        ChildPropToPaw(leftPawGameobject);
                    }
                }
                else if (overRightPaw)
                {
                    if (rightPawGameobject != null)
                    {
                        ChildPropToPaw(rightPawGameobject);
                    }
                }
            }
		} else if (gameObject.tag == "Accessory")
		{
			if (GetComponentInChildren<Prop_Accessory>() != null)
			{
                if (dollFaceGameobject != null) 
				{
					GetComponentInChildren<Prop_Accessory> ().CheckIfDollShouldWearAccessory (dollFaceGameobject, overDollFace);
					
				} 
				else if (overLeftPaw )
				{
					if (leftPawGameobject != null)
					{
						ChildPropToPaw (leftPawGameobject);
					}
				}
				else if (overRightPaw )
				{
					if (rightPawGameobject != null)
					{
						ChildPropToPaw (rightPawGameobject);
					}
				}
			}
		}else if (overLeftPaw && leftPawGameobject != null)
		{
			ChildPropToPaw (leftPawGameobject);
		}else if (overRightPaw && rightPawGameobject != null)
		{
			ChildPropToPaw (rightPawGameobject);
		}
		else if (gameObject.tag == "ToiletRoll")
		{
			if (GetComponent<Prop_Toiletry> ()) 
			{
				GetComponent<Prop_Toiletry> ().CheckIfRollSHouldGoInHolder ();
			}
		} 
		else if (gameObject.tag == "KitchenRoll")
		{
			if (GetComponent<Prop_KitchenPaper_Roll> ()) 
			{
				GetComponent<Prop_KitchenPaper_Roll> ().CheckIfRollSHouldGoInHolder ();
			}
		} else if (gameObject.tag == "Perfume")
		{
			if (GetComponent<Prop_Toiletry> ()) 
			{
				GetComponent<Prop_Toiletry> ().SprayPerfume (false);
			}
		}

		// A prop parented elsewhere (on a head or held) shows the expanded sprite when on a
		// Doll_Head or when ExpandWhileHeld is set. Otherwise it shows the compressed sprite, as
		// does a loose prop.
		if (ExpandWhenSelected)
		{
			if (transform.parent != Props)
			{
				if (transform.parent.GetComponent<Doll_Head>())
				{
					mySpriteRenderer.sprite = ExpandedStateSprite;
				} 
				else if (ExpandWhileHeld)
				{
					mySpriteRenderer.sprite = ExpandedStateSprite;
				}
				else
				{
					mySpriteRenderer.sprite = CompressedStateSprite;
				}
			}
			else
			{
				mySpriteRenderer.sprite = CompressedStateSprite;
			}
		}


		if (overCD  && !isChildedToDoll) 
		{
			// Slides the prop straight down to a fixed y over 0.2 seconds.
			StartCoroutine(OnDroppedOverCD());
		}

		if (gameObject.tag == "Trolley" && !overCD)
		{
			GetComponentInChildren<Shop_Trolley>().CheckIfTrolleyBeingHeld();
		}

		// Physics resumes only for a loose prop that is not over the character drawer and not in a
		// machine. A held or worn prop stays kinematic.
		if(transform.parent == Props && !overCD && !inMachine) {
			myRigidbody2D.isKinematic = false;
		}

		// Snaps right away if the prop is already touching a floor; otherwise the floor state
		// gates it out.
		SetFloorLayer(FloorCollisionEnum);

		// Held props keep the rotation ChildPropToPaw gave them. Everything else is stood upright.
		if(!isChildedToDoll){
			transform.rotation = Quaternion.Euler(Vector3.zero);
		}

    }


	/// <summary>
	/// While dragging, the first matching tag records a target flag and its GameObject for
	/// OnTouchEnded. Paws count only for loose props not over a plate, and trolleys ignore arms.
	/// The checks below run whether or not the prop is selected.
	/// </summary>
	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		if (isSelected) 
		{
			if (otherCollider.tag == "DollArm" && gameObject.tag != "Trolley") {
				if (this.transform.parent == Props) {

					if (otherCollider.GetComponent<Doll_Arm> ().thisArm == Doll_Arm.side.left && !overPlate){
						overLeftPaw = true;
						leftPawGameobject = otherCollider.gameObject;
					}
		
					else if (otherCollider.GetComponent<Doll_Arm>().thisArm == Doll_Arm.side.right && !overPlate){
						overRightPaw = true;
						rightPawGameobject = otherCollider.gameObject;
					}	
				}
		
			} else if (otherCollider.tag == "Bin")
			{
				overOpenBin = true;
				binGameobject = otherCollider.gameObject;
			}else if (otherCollider.tag == "Toilet")
			{
				overToilet = true;
				toiletGameobject = otherCollider.gameObject;
			}else if (otherCollider.tag == "DollHead") {
				if (this.transform.parent == Props)
				{
					overDollHead = true;
					dollHeadGameobject = otherCollider.gameObject;
				}else if (this.transform.parent != Props && isSelected) 
				{
					overDollHead = true;
					dollHeadGameobject = otherCollider.gameObject;
				}
			} else if (otherCollider.tag == "DollFace") {
				if (this.transform.parent == Props)
				{
					overDollFace = true;
					dollFaceGameobject = otherCollider.gameObject;
				}
				else if (this.transform.parent != Props && isSelected) 
				{
					overDollFace = true;
					dollFaceGameobject = otherCollider.gameObject;
				}
			}
			else if (otherCollider.tag == "Container") {
				overContainer = true;
				containerGameobject = otherCollider.gameObject;
			}
			else if (otherCollider.tag == "Plate") {
				overPlate = true;
				plateGameobject = otherCollider.gameObject;
			}
			else if (otherCollider.tag == "Machine") {
				overMachine = true;
				machineGameobject = otherCollider.gameObject;
			}
		}

		if (otherCollider.tag == "PropMask") 
		{
			overDoll = true;
		}

		// A released prop landing on a doll that is not on a chair counts as over the doll, which
		// blocks SetFloorLayer from snapping it.
		if (hasBeenReleased && otherCollider.tag == "Doll" && !otherCollider.GetComponentInParent<Doll_Controller>().OnChair)
		{
			overDoll = true;
			dollGameobject = otherCollider.gameObject;
		}

		// Only doors closed at the moment of entry add to cupboardCount.
		if (otherCollider.tag == "CupboardDoor") 
		{
			if(!otherCollider.GetComponent<ENV_Door>().doorOpen){
				cupboardCount++;
			}

		}
        if (otherCollider.tag == "ClosetDoor")
        {
			if(!otherCollider.GetComponent<ENV_DoubleDoor>().doorOpen){
                cupboardCount++;
            }
        }

        if (otherCollider.tag == "CharacterDrawer") 
		{
			overCD = true;
		}
	}


    void OnTriggerStay2D(Collider2D otherCollider)
	{
		// Fires the camera events on every physics step that the dragged prop stays on an edge
		// trigger.
		if (this.mySortingGroup.sortingLayerName == "Selected")
		{
			switch (otherCollider.gameObject.tag)
			{
			case "RightEdge": MoveCameraRight();break;
			case "LeftEdge":  MoveCameraLeft();break;
			default: break;
			}
		
		}
    }


	/// <summary>
	/// Flags for paws, bin, toilet, head, face, container, plate and machine are cleared only for
	/// loose props, so a held prop keeps them. Paws, head and face are matched by the stored
	/// GameObject, the others by tag.
	/// </summary>
	void OnTriggerExit2D(Collider2D otherCollider)
	{
		if (transform.parent == Props) 
		{
			if (otherCollider.gameObject == leftPawGameobject) {
				overLeftPaw = false;
			} else if (otherCollider.gameObject == rightPawGameobject) 
			{
				overRightPaw = false;
			} else if (otherCollider.tag == "Bin")
			{
				overOpenBin = false;
			}else if (otherCollider.tag == "Toilet")
			{
				overToilet = false;
			}else if (otherCollider.gameObject == dollHeadGameobject) 
			{
				overDollHead = false;
				// A hat leaving the head it was over goes back to Props and forgets the head, so
				// OnTouchEnded falls through to the paw checks.
				if (this.gameObject.tag == "Hat") {
					transform.parent = Props;
					dollHeadGameobject = null;
				}
			} else if (otherCollider.gameObject == dollFaceGameobject) 
			{
				overDollFace = false;
				if (this.gameObject.tag == "Accessory") {
					transform.parent = Props;
					dollFaceGameobject = null;
				}
			}
			else if (otherCollider.tag == "Container") {
				overContainer = false;
			}
			else if (otherCollider.tag == "Plate") {
				overPlate = false;
			}
			else if (otherCollider.tag == "Machine") {
				overMachine = false;
			}
		}
		if (otherCollider.tag == "Doll" || otherCollider.tag == "PropMask")
		{
			overDoll = false;
		}
	
		// Leaving either door type subtracts one whatever the door's state. The zero floor keeps
		// the count from going negative.
		if (otherCollider.tag == "CupboardDoor" || otherCollider.tag == "ClosetDoor")
		{
			if (cupboardCount > 0)
			{
				cupboardCount--;
			}
		}

		if (otherCollider.tag == "CharacterDrawer") 
		{
			overCD = false;
		}
	}
		

	/// <summary>
	/// Deactivating the prop also fires OnDisable, which drops it from the sorting-order event.
	/// Then the bin plays its sound and particles.
	/// </summary>
	void ThrowPropInBin()
	{
		if (overOpenBin) 
		{
			if (binGameobject != null)
			{
				gameObject.SetActive(false);
                binGameobject.GetComponent<AudioSource>().Play();
                binGameobject.GetComponent<ParticleSystem>().Play();
			}
		}
	}
	/// <summary>
	/// Same as the bin, but it also records isDisabled in the saved state.
	/// </summary>
	void ThrowPropInToilet()
	{
		if (overToilet) 
		{
			if (toiletGameobject != null)
			{
				gameObject.SetActive(false);
				propSavedState.isDisabled = true;
                toiletGameobject.GetComponent<AudioSource>().Play();
                toiletGameobject.GetComponent<ParticleSystem>().Play();
			}
		}
	}
	/// <summary>
	/// This check, and the same checks in AddPropToMachine and AddFoodToPlate, repeat the caller's
	/// guard before handing the prop to the target component.
	/// </summary>
	void AddPropToContainer()
	{
		if (overContainer)
		{
			if (containerGameobject != null)
			{
				containerGameobject.GetComponent<Prop_Container>().AddProp(gameObject);
			}
		}
	}
    void AddPropToMachine()
    {
        if (overMachine)
        {
            if (machineGameobject != null)
            {
                machineGameobject.GetComponent<MACHINE_Container>().AddProp(gameObject);
            }
        }
    }

	void AddFoodToPlate()
	{
		if (overPlate)
		{
			if (plateGameobject != null)
			{
				plateGameobject.GetComponent<XMAS_Plate>().AddFoodProp(gameObject);
			}
		}
	}
	/// <summary>
	/// Parents the prop to a free doll arm on layer 15. A costume qualifies only when stacked. A
	/// rejected prop, or one offered to an arm already holding something, gets physics back and the
	/// "Floor20" layer so it falls.
	/// </summary>
	public void ChildPropToPaw(GameObject newParent)
	{
		if (newParent.layer == 15) {


				bool propOk = true;


					if (gameObject.tag == "Costume")
					{

						if (gameObject.GetComponent<Prop_Costume>().isStacked)
						{
							propOk = true;
						}

                    	else if (!(gameObject.GetComponent<Prop_Costume>().isStacked))
                    	{
							propOk = false;
						}
					}


				if (propOk) {

					if (!newParent.GetComponent<Doll_Arm> ().currentlyHoldingProp) {
						this.transform.parent = newParent.transform;
						// The hierarchy is assumed to be arm, then its parent carrying a
						// SortingGroup, then a root with Doll_Controller, which supplies dollID
						// and isInCD.
						this.transform.localPosition = heldPropOffsetVector;
					
						propSavedState.isBeingHeld = true;
						propSavedState.dollBeingHeldBy = newParent.transform.parent.parent.GetComponent<Doll_Controller> ().dollID;

						isChildedToDoll = true;

				

						// Clears the other paw's flag. A right arm mirrors the prop:
						// rotationWhenSelected (0, 0, 20) becomes (0, 180, 20).
						if (newParent.GetComponent<Doll_Arm> ().thisArm == Doll_Arm.side.left) {

							overRightPaw = false;	
						} 
						else if (newParent.GetComponent<Doll_Arm> ().thisArm == Doll_Arm.side.right)
						{
							overLeftPaw = false;
							transform.rotation = Quaternion.Euler(new Vector3(rotationWhenSelected.x, rotationWhenSelected.y + 180, rotationWhenSelected.z));
						}

						if (gameObject.tag == "Unpurchased")
						{
							newParent.GetComponent<Doll_Arm>().isPropUnpurchased = true;
						}

					// The arm records the prop and bends to hold it.
					newParent.GetComponent<Doll_Arm>().UpdateHoldingStatus(true);
                        newParent.GetComponent<Doll_Arm>().itemBeingHeld = this.gameObject;
						newParent.GetComponent<Doll_Arm> ().BendArm (true);


						// A held prop follows the doll's layer: "Selected" while the doll is
						// dragged, otherwise "Characters".
						if (this.transform.parent.parent.GetComponent<SortingGroup> ().sortingLayerName == "Selected") {
							mySortingGroup.sortingLayerName = "Selected";
						} else {
							mySortingGroup.sortingLayerName = "Characters";
						}

						// Props held by a doll that is in the character drawer shrink to 0.8
						// scale.
						if (this.transform.parent.parent.parent.GetComponent<Doll_Controller> ().isInCD) 
						{
							Vector3 small = new Vector3 (0.8f, 0.8f, 0.8f);
							this.transform.localScale = small;
						}


					} 
					else if (newParent.GetComponent<Doll_Arm> ().currentlyHoldingProp) 
					{
						myRigidbody2D.isKinematic = false;
						mySortingGroup.sortingLayerName = "Floor20";
					}
				} 
				else if(!propOk)
				{
					myRigidbody2D.isKinematic = false;
					mySortingGroup.sortingLayerName = "Floor20";
				}
		}
	}

	IEnumerator OnDroppedOverCD()
	{
		// The two-argument Vector3 constructor sets z to 0.
		Vector3 newV3 = new Vector3(this.transform.position.x, -7);
		StartCoroutine(MoveProp(this.transform.position, newV3,0.2f,false, 0f));
		yield return new WaitForSeconds(0.2f);
	}

	IEnumerator BounceProp()
	{
		// targetDOWN is captured before the rise, so the prop returns exactly to its snapped spot.
		Vector3 targetUP = new Vector3(this.transform.position.x, this.transform.position.y + 0.1f, this.transform.position.z);
		Vector3 targetDOWN = this.transform.position;

		float bounceDuration = 0.1f;

		// Each yield waits for its move to finish, so the prop rises 0.1 over 0.1 seconds, then
		// falls back over another 0.1 seconds.
		yield return StartCoroutine(MoveProp(this.transform.position,targetUP, bounceDuration, false, 1f));
		yield return StartCoroutine(MoveProp(this.transform.position,targetDOWN, bounceDuration, false, 1f));
	}

	/// <summary>
	/// Moves linearly by elapsed/overTime each frame, then sets the exact target, because the last
	/// frame's fraction is below 1. With overTime 0 the loop is skipped and the prop jumps straight
	/// to the target.
	/// </summary>
	public IEnumerator MoveProp(Vector3 source, Vector3 target, float overTime, bool scaleProp, float targetScale)
	{
		float startTime = Time.time; 

		if (scaleProp)
		{

			// Scale runs from Vector3.one, not the current scale, and endScale gets z 0 from the
			// two-argument constructor.
			Vector3 endScale = new Vector3(targetScale, targetScale);

			while (Time.time < startTime + overTime)
			{
				transform.position = Vector3.Lerp(source, target, (Time.time - startTime)/overTime);
				transform.localScale = Vector3.Lerp(Vector3.one, endScale, (Time.time - startTime)/overTime);
				yield return null;
			}
			transform.position = target;

		}else if (!scaleProp)
		{
			while (Time.time < startTime + overTime)
			{
				transform.position = Vector3.Lerp(source, target, (Time.time - startTime)/overTime);
				yield return null;
			}
			transform.position = target;
		}
	}
}
