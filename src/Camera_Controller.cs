/*
 * Drives a single persistent camera that survives scene loads, pans sideways when dragged props
 * report touching a screen-edge trigger, and slides down to show a character drawer. On each scene
 * load it picks that scene's edge values and start position by build index.
 * CalculateEdgeBoundaries then narrows those values by screen aspect ratio into leftScreenLimit
 * and rightScreenLimit, which the pan methods check. OpenCharacterDrawer toggles the drawer state,
 * UIManager's drawerOpen flag and the edge-collider offsets, then starts a timed lerp that
 * FixedUpdate advances on each physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Camera_Controller : MonoBehaviour
{
    //Special Positions for loading function
    public Vector3 SchoolUpstairsPosition;
    public Vector3 SchoolDownstairsPosition;
    public Vector3 HousePosition;
    public Vector3 GraduationCameraPosition;

    //Creates a singleton instance of Camera Controller so the GameManager class can have a reference to it
    public static Camera_Controller instance;

    //Camera controls
    //Colliders for On Trigger Movement
    public float cameraPanSpeed = 0.1f;
    [Header("Reference to Colliders")]
    public BoxCollider2D leftScreenCollider;
    public BoxCollider2D rightScreenCollider;
    public BoxCollider2D InputCollider;

    //Scene boundaries
    public float LeftEdgeBoundaryScene1 = -15.4f;
    /// <summary>
    /// Scene 1 and 2 edges are copied into the 4:3 fields on load; scenes 3 and 4 use the Scene3
    /// and Scene4 fields further down.
    /// </summary>
    public float RightEdgeBoundaryScene1 = 66.6f;
    public float LeftEdgeBoundaryScene2 = -15.7f;
    public float RightEdgeBoundaryScene2 = 52.08f;

    //Lerping Actions
    public bool _isLerping;
    private Vector3 _startPosition;
    private Vector3 _endPosition;
    private float _timeStartedLerping;
    /// <summary>
    /// Seconds for the drawer slide; FixedUpdate divides the elapsed time by this.
    /// </summary>
    public float timeTakenDuringLerp = 0.5f;

    //Character Drawer behaviour
    [Header("Character Drawer")]
    public Vector3 characterDrawerEND;
    public Vector3 CD_startPosition;
    public Input_Controller UIManager;
    public GameObject CharacterDrawer;
    /// <summary>
    /// True while the camera sits at, or is sliding toward, the lowered drawer view.
    /// </summary>
    public bool drawerIsOpen;
    public AudioSource myAudioSource;
    
    //Attempt to set boundaries to fit several aspect ratios
    [Header("Edges for Playspace Boundaries for 4:3 aspect ratio")]
    public float LeftEdgeBoundary4x3;
    /// <summary>
    /// Base edges for the current scene. They are overwritten on each scene load for build indexes
    /// 1 to 4 and kept as they are for any other index.
    /// </summary>
    public float RightEdgeBoundary4x3;
    public float LeftEdgeBoundaryScene3;
    public float RightEdgeBoundaryScene3;
    public float LeftEdgeBoundaryScene4;
    public float RightEdgeBoundaryScene4;
    public float ScreenAspectRatio;

    [Header("Calculated values")]
    public float leftScreenLimit;
    /// <summary>
    /// The camera x limits that the pan methods compare against, derived from the base edges.
    /// </summary>
    public float rightScreenLimit;

    private float newLeftX;
    private float newRightX;
    /// <summary>
    /// Only read by MoveCameraLeftMethod; while it is true, left panning is skipped.
    /// </summary>
    private bool cameraIsMoving = false;
    private Vector3 newCameraPosition;
    private Character_Drawer myCD;

    //On Enable function to subscrive to Delegate event call for the camera movement
    void OnEnable()
    {
        //Subscribe to the events
        Prop_Controller.MoveCameraLeft += MoveCameraLeftMethod;
        // The events are static, so the camera receives pan requests from every Prop_Controller
        // and Doll_Controller. Unsubscribing in OnDisable keeps a destroyed duplicate camera from
        // receiving them too.
        Prop_Controller.MoveCameraRight += MoveCameraRightMethod;
        Doll_Controller.MoveCameraLeft += MoveCameraLeftMethod;
        Doll_Controller.MoveCameraRight += MoveCameraRightMethod;
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    //Unsubscribe from events
    void OnDisable()
    {
        //Unsubscribe from the events
        Prop_Controller.MoveCameraLeft -= MoveCameraLeftMethod;
        Prop_Controller.MoveCameraRight -= MoveCameraRightMethod;
        Doll_Controller.MoveCameraLeft -= MoveCameraLeftMethod;
        Doll_Controller.MoveCameraRight -= MoveCameraRightMethod;
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    //This is called every time this object gets to spawn in a new level
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        //Scene 1 are the downstairs common areas
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            //Game Scene Edges
            LeftEdgeBoundary4x3 = LeftEdgeBoundaryScene1;
            RightEdgeBoundary4x3 = RightEdgeBoundaryScene1;

            // The camera is placed at the scene's stored start point, because the one persistent
            // camera carries over from the previous scene.
            transform.position = SchoolDownstairsPosition;
        }
        //Scene 2 are the upstairs common areas
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            //Game Scene Edges
            LeftEdgeBoundary4x3 = LeftEdgeBoundaryScene2;
            RightEdgeBoundary4x3 = RightEdgeBoundaryScene2;

            transform.position = SchoolUpstairsPosition;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            //Game Scene Edges
            LeftEdgeBoundary4x3 = LeftEdgeBoundaryScene3;
            RightEdgeBoundary4x3 = RightEdgeBoundaryScene3;

            transform.position = HousePosition;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            //Game Scene Edges
            LeftEdgeBoundary4x3 = LeftEdgeBoundaryScene4;
            RightEdgeBoundary4x3 = RightEdgeBoundaryScene4;

            transform.position = GraduationCameraPosition;
        }

        // Runs for every scene, including ones with no matching index, so the limits always
        // reflect the current edge values and aspect ratio.
        CalculateEdgeBoundaries();
    }

    private void Awake()
    {
        //Create reference to the child component to detect if its closed or opened for adjusting the camera position
        myCD = GetComponentInChildren<Character_Drawer>();

        //Sets the instance of this object to be in the project hierarchy
        if (instance == null)
        {
            // The first instance becomes the singleton and persists; any later camera that arrives
            // with a newly loaded scene destroys itself, so the persistent one keeps its drawer
            // state and position.
            instance = this;
            //Makes sure this singleton object is indestructible between scene changes, otherwise a new one would have to be instantiated every time a new scene is loaded
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            //Destroy the newly instatiated cameras automatically
            Destroy(gameObject);
        }

        // Gives the limits values from the current edge fields right away, before any scene-load
        // callback sets new ones.
        CalculateEdgeBoundaries();
    }

    //Function the calculates aspect ratios and boundaries for scrolling playspace
    void CalculateEdgeBoundaries()
    {
        //Get the aspect ratio
        float width = Screen.currentResolution.width;
        float height = Screen.currentResolution.height;
        // Example: 1920 by 1080 gives 1.78, the 16:9 band, so the scene 1 limits become -15.4 + 3
        // = -12.4 and 66.6 - 3 = 63.6. Wider screens show more of the world on each side, so the
        // camera centre gets a narrower range.
        ScreenAspectRatio = width / height;

        //Using 4:3 as a base default
        if (ScreenAspectRatio <= 1.4f)
        {
            //Make sure it's 4:3
            leftScreenLimit = LeftEdgeBoundary4x3;
            // Ratios up to 1.4 include 4:3 (1.33), and the base edges are used as they are.
            rightScreenLimit = RightEdgeBoundary4x3;
        }
        //16:10 ratio Scrolling
        else if (ScreenAspectRatio > 1.4f && ScreenAspectRatio <= 1.6f)
        {
            leftScreenLimit = LeftEdgeBoundary4x3 + 2.0f;
            // 16:10 is exactly 1.6 and falls in this band.
            rightScreenLimit = RightEdgeBoundary4x3 - 2.0f;
        }
        //16:9 ratio Scrolling
        else if (ScreenAspectRatio > 1.6f && ScreenAspectRatio <= 1.8f)
        {
            leftScreenLimit = LeftEdgeBoundary4x3 + 3.0f;
            rightScreenLimit = RightEdgeBoundary4x3 - 3.0f;
        }
        //18:9 and wider ratio Scrolling
        else if (ScreenAspectRatio > 1.8f)
        {
            leftScreenLimit = LeftEdgeBoundary4x3 + 5f;
            // 18:9 gives 2.0 and lands here, as does anything wider.
            rightScreenLimit = RightEdgeBoundary4x3 - 5f;
        }
    }

    void Start()
	{
    }

    //Two functions that are used as reference for the dragged objects of the selectable entity
    public void MoveCameraLeftMethod()
    {
        // The limit is checked before moving, so one step can pass it by up to cameraPanSpeed. For
        // example, x -12.35 with limit -12.4 moves to -12.45 and then stops.
        if (cameraIsMoving == false)
        {
            if (this.transform.position.x > leftScreenLimit)
            {
                newCameraPosition = this.transform.position;
                newCameraPosition.x = newCameraPosition.x - cameraPanSpeed;
                this.transform.position = newCameraPosition;
            }
        }
    }

    public void MoveCameraRightMethod()
    {
        // Moves right by cameraPanSpeed on each event call while x is below the limit, so the pan
        // speed depends on how often the edge trigger fires.
        if (this.transform.position.x < rightScreenLimit)
        {
            newCameraPosition = this.transform.position;
            newCameraPosition.x = newCameraPosition.x + cameraPanSpeed;
            this.transform.position = newCameraPosition;
        }
    }

    public void OpenCharacterDrawer()
    {
        //Play the drawer audio
        myAudioSource.Play();

        //Move Drawer Up when closed, move it down when open
        if (drawerIsOpen == false)
        {
            
            //Get the start position of this object's transform
            _startPosition = new Vector3(transform.position.x, 0f, -100);
            // Opening slides the camera from y 0 to -5.2, keeping x and the -100 depth, so the
            // view drops to where the drawer is shown.
            _endPosition = new Vector3(transform.position.x, -5.2f, -100);

            //Get the start and endpositions of the Character Drawer
            CD_startPosition = new Vector3(_startPosition.x, 0f, 0f);
            // Both drawer points are the same, at y 0 under the camera's x, so the drawer stays at
            // that point during the slide.
            characterDrawerEND = new Vector3(_startPosition.x, 0f, 0f);

            //Set flag to true - Meaning Character Drawer is OPEN
            drawerIsOpen = true;

            //Set flag here so the raycast assets don't work during character drawer usage
            UIManager.drawerOpen = true;

            //To prevent a bug relating to placing props inside the Character Drawer, move the Screen Impassable Colliders up
            MoveScreenCollidersUp(true);
        }
        else if (drawerIsOpen == true)
        {
            //Get the start position of this object's transform
            _startPosition = new Vector3(transform.position.x, -5.2f, -100);
            // Closing runs the same slide in reverse, from -5.2 back to 0.
            _endPosition = new Vector3(transform.position.x, 0f, -100);

            //Get the start and endpositions of the Character Drawer
            CD_startPosition = new Vector3(_startPosition.x, 0f, 0f);
            characterDrawerEND = new Vector3(_startPosition.x, 0f, 0f);

            //Set flag to false - Meaning Character Drawer is CLOSED
            drawerIsOpen = false;

            //Set flag here so the raycast assets don't work during character drawer usage
            UIManager.drawerOpen = false;

            //To prevent a bug relating to placing props inside the Character Drawer, move the Screen Impassable Colliders down
            MoveScreenCollidersUp(false);
        }

        //Starts the lerp
        _isLerping = true;
        // Calling this again mid-slide begins a new slide from the other state's fixed start
        // point, not from the camera's current position.
        _timeStartedLerping = Time.time;
    }

    public void CloseCDInOneFrame()
    {
        // Resets everything to the closed state at once instead of sliding: camera y 0, drawer at
        // the world origin, both open flags false and colliders lowered.
        myCD.ActivateCharacterDrawer();

        transform.position = new Vector3(transform.position.x, 0f, -100f);
        CharacterDrawer.transform.position = Vector3.zero;
        drawerIsOpen = false;
        UIManager.drawerOpen = false;
        MoveScreenCollidersUp(false);
    }

	private void FixedUpdate()
	{
        //If you are currently lerping, keep going on the lerping action
        if (_isLerping)
        {
            //Lerp action
            float timeSinceStarted = Time.time - _timeStartedLerping;
            // Example: with 0.5 s, 0.25 s after the start gives 0.5, which puts the camera
            // halfway, at y -2.6 when opening. Vector3.Lerp clamps the fraction to 1, so a late
            // step lands exactly on the end point.
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            transform.position = Vector3.Lerp(_startPosition, _endPosition, percentageComplete);

            //Change endPosition depending on the Drawer status
            characterDrawerEND = new Vector3(_startPosition.x, 0f, 0f);

            CharacterDrawer.transform.position = Vector3.Lerp(CD_startPosition, characterDrawerEND, percentageComplete);

            //Completes the lerping action - the camera doesn't have to lerp any more
            if (percentageComplete >= 1.0f)
            {
                // Ends the slide once the fraction reaches 1; until then, every physics step
                // overwrites the camera position.
                _isLerping = false;
            }
        }
    }
    
    //Bug fix requirement - when boths Character Drawer and Selected items are used on the same frame, 
    //Unity gets confused and doesn't realize that the character drawer should be focused
    //Method that Moves up the impassable Screen Colliders to accommodate for moving Character Drawer
	public void MoveScreenCollidersUp(bool moveUp)
	{
        if (moveUp == true)
        {
            // Shifts both edge triggers up 0.4 units while the drawer is open, and back to zero
            // when it closes.
            rightScreenCollider.offset = new Vector2(0, 0.4f);
            leftScreenCollider.offset = new Vector2(0, 0.4f);
        }
        else
        {
            rightScreenCollider.offset = new Vector2(0, 0f);
            leftScreenCollider.offset = new Vector2(0, 0);
        }
        
    }

    public void ResetCameraPosition()
    {
        // Puts the camera at the world origin at the -100 depth the drawer slide also uses,
        // without changing the drawer flags.
        transform.position = new Vector3(0f,0f,-100f);
    }
}
