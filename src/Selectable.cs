/*
 * Lets the player drag a prop with the pointer and drop it back inside the visible playspace,
 * snapping it onto a chair it overlaps. Mouse down enlarges the prop, lifts it to z -1 and moves
 * it to the Selected sorting layer. That layer name also serves as the dragging flag that lets
 * edge triggers raise the static camera-pan events. Mouse up recomputes the screen bounds, clamps
 * the position, restores scale and layer, and then applies the chair snap recorded by the trigger
 * callbacks.
 */
using UnityEngine;

public class Selectable : MonoBehaviour
{
	//An identifier for identifying Seat objects so the doll knows to sit on it!
	public bool OnChair = false;
	public Transform ChairTransform;
	/// <summary>
	/// Scale used while dragging; oldScale is applied on release, so any other scale the object had
	/// is replaced after one drag.
	/// </summary>
	public Vector3 newScale = new Vector3(1.3f, 1.3f);
	public Vector3 oldScale = new Vector3(1f, 1f);
	private Vector3 doll_Position_ScreenSpace;
	private float doll_Position_X;
	private float doll_Position_Y;
	private Vector3 doll_Position_New;
	/// <summary>
	/// World units kept clear of the left and right screen edges when the drop position is clamped.
	/// </summary>
	public float padding = 1f;
	private Vector2 leftmost;
	private Vector2 rightmost;
	public float doll_Position_Z;
	private float xmin;
	private float xmax;
	private float ymin;
	/// <summary>
	/// Only the top clamp is fixed; the bottom clamp is the screen's bottom edge, recomputed on
	/// each release.
	/// </summary>
	private float ymax = 100f;
	private float newX;
	private float newY;
	public SpriteRenderer mySpriteRenderer;

	//Delegates used to call the Camera Controller
	public delegate void myDelegate01();
	public delegate void myDelegate02();

	//New Screen Edge Camera Controllers
	public static event myDelegate01 MoveCameraLeft;
	public static event myDelegate02 MoveCameraRight;

	void Awake()
	{
		//Set Boundaries for OnMOuseDrag
		leftmost = Camera.main.ScreenToWorldPoint(Vector2.zero);
		rightmost = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
	}

	//Drag Behaviour
	void OnMouseDown()
	{
		//Send change to the physics engine
		GetComponent<Rigidbody2D>().gravityScale = 1;

		//Make the doll slightly bigger to indicate that it is active
		transform.localScale = newScale;

		//Make sure the doll is always on top by clamping its Z position value (2D perspective)
		this.transform.position = new Vector3(transform.position.x, transform.position.y, -1f);

		//Set the sort order to be above all non-selected props
		mySpriteRenderer.sortingLayerName = "Selected";

		//Get the Screen Position of the main camera
		doll_Position_ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
		// Stores the pointer's screen offset from the object, so the drag keeps that grip instead
		// of snapping the object's centre to the pointer.
		doll_Position_X = Input.mousePosition.x - doll_Position_ScreenSpace.x;
		doll_Position_Y = Input.mousePosition.y - doll_Position_ScreenSpace.y;
	}

	//Second part of the OnMouseDown behaviour, called as soon as the player holds down the tap
	void OnMouseDrag()
	{
		//Calculate where to move the doll to
		Vector3 currentScreeSpace = new Vector3(Input.mousePosition.x - doll_Position_X, Input.mousePosition.y - doll_Position_Y, doll_Position_ScreenSpace.z);
		// Reuses the screen depth measured after the lift to -1, so the converted point stays in
		// that same plane while dragging.
		doll_Position_New = Camera.main.ScreenToWorldPoint(currentScreeSpace);

		//Move the doll to the new position
		transform.position = doll_Position_New;
	}

	void OnMouseUp()
	{
		//Set Boundaries for OnMOuseDrag
		leftmost = Camera.main.ScreenToWorldPoint(Vector2.zero);
		// Bounds are read again here because the camera may have panned during the drag. Example:
		// if the view spans x -10 to 10 with padding 1, x is clamped to -9..9 and y to the range
		// from the screen bottom up to 100.
		rightmost = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		xmin = leftmost.x + padding;
		xmax = rightmost.x - padding;
		ymin = leftmost.y;

		//Put back original size
		transform.localScale = oldScale;

		//Then, run a check to see if the current position is inside the playspace's boundaries
		newX = Mathf.Clamp(transform.position.x, xmin, xmax);
		newY = Mathf.Clamp(transform.position.y, ymin, ymax);
		// z returns to 0 here, undoing the -1 lift from mouse down.
		transform.position = new Vector3(newX, newY, 0);

		//Set the sort order to be above the Default Layer
		mySpriteRenderer.sortingLayerName = "Default";

		//Check if the doll is running over a chair
		CheckDollPosition(OnChair, ChairTransform);
	}

	/////PROP POSITION CHECKS AND BEHAVIOUR/////
	//Trigger Behaviors
	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		//Chair Check
		if (otherCollider.gameObject.tag == "Chair")
		{
			//Check of the tag is the same as the one for the chairs
			OnChair = true;
			// The last chair entered is remembered; on release the doll snaps to its position.
			ChairTransform = otherCollider.transform;
		}
	}

	//Trigger Stay Behaviours
	void OnTriggerStay2D(Collider2D otherCollider)
	{
		//Camera Movement Controller Here
		if (mySpriteRenderer.sortingLayerName == "Selected")
		{
			// Runs only while dragging, because only mouse down sets the Selected layer. It fires
			// on every physics step that the edge collider is overlapped, so the pan event keeps
			// being raised for as long as the prop is held there.
			switch (otherCollider.gameObject.tag)
			{
				case "RightEdge":
					//Send Call to the Delegate Event to Start the Camera Controller
					MoveCameraRight?.Invoke();
					break;

				case "LeftEdge":
					//Send Call to the Delegate Event to Start the Camera Controller
					MoveCameraLeft?.Invoke();
					break;
			}
		}
	}

	//Trigger Exit
	void OnTriggerExit2D(Collider2D otherCollider)
	{
		// ChairTransform stays set after leaving, but OnChair being false stops the snap on
		// release.
		if (otherCollider.gameObject.tag == "Chair")
		{
			//Do not null the value since it needs to be used for the return-to-standing position
			OnChair = false;
		}
	}

	//At the end of the Selectable Dragging, run a check on the doll's position
	public void CheckDollPosition(bool sittingDown, Transform chairTransform)
	{
		// Both arguments are the fields, so the snap uses whatever chair last set OnChair.
		if (sittingDown) //OnChair
		{
			//Send the position
			transform.position = chairTransform.position;
		}
	}

	//Called by the school vending machine
	public void GetEaten()
	{
		// Deactivates rather than destroys the object, so it stays in the scene hierarchy.
		gameObject.SetActive (false);
	}
}
