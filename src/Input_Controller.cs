/*
 * Turns touches into drags of dolls and props, horizontal camera pans and taps. Each frame Update
 * walks every touch. On Began it ray-casts from the finger, stores any hit object in a slot keyed
 * by fingerId and records an offset for dolls and props. On Moved or Stationary it moves that
 * object within the bounds, or pans the camera for a layer-21 hit. On Ended or Canceled it
 * notifies the object and frees the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Input_Controller : MonoBehaviour {
    public bool drawerOpen = false;

    [Header("Bounds for Selectable Objects")]
    public float xScreenMin;
    public float xScreenMax;
    public float yScreenMin;
    public float yScreenMax;

    [Header ("Edges for Playspace Boundaries for 4:3 aspect ratio")]
    public float LeftEdgeBoundary4x3;
    public float RightEdgeBoundary4x3;
    
    public float ScreenAspectRatio;
    private float LeftEdgeBoundary;
    private float RightEdgeBoundary;

    private Vector3 newPositionalVector;

    /// <summary>
    /// Indexed by fingerId. The stored offset is subtracted from the finger's world position to get
    /// the dragged object's new centre.
    /// </summary>
    private Vector3[] TouchOffset = new Vector3 [10]; // assuming there's a maximum of 10 fingers for any reason.}

    GameObject[] touchedGameObjects;
    GameObject gameObjectBeingDragged;
    public Vector3 GOcenter;

    Vector3 touchPosition;
    Vector3 offset;
    Vector3 newGOcenter;

    RaycastHit hit;

    bool draggingMode;

    Vector3 Origin;
    Vector3 Diference;
    Vector3 TargetCameraPosition;
    Vector3 newTargetCameraPosition;

    void Awake()
    {
        // Camera_Controller.instance must already be set when this runs, or the dereference
        // throws.
        Camera_Controller.instance.UIManager = this;
        // One slot per fingerId, matching TouchOffset; a null slot means that finger holds
        // nothing.
        touchedGameObjects = new GameObject[10];
        CalculateEdgeBoundaries();
    }

    /// <summary>
    /// Narrows the camera pan range equally on both sides as the display gets wider, starting from
    /// the 4:3 limits. For 1920x1080 the ratio is about 1.78, so each edge moves 3 units inward.
    /// For 1024x768 the ratio is 1.33 and the 4:3 limits are kept.
    /// </summary>
    void CalculateEdgeBoundaries()
    {
        // Screen.currentResolution is the display's resolution, not the window size.
        float screenWidth = Screen.currentResolution.width;
        float screenHeight = Screen.currentResolution.height;

        ScreenAspectRatio = screenWidth / screenHeight;

        if (ScreenAspectRatio <= 1.4f)
        {
            LeftEdgeBoundary = LeftEdgeBoundary4x3;
            RightEdgeBoundary = RightEdgeBoundary4x3;
        }
        else if (ScreenAspectRatio > 1.4f && ScreenAspectRatio <= 1.6f)
        {
            LeftEdgeBoundary = LeftEdgeBoundary4x3 + 2f;
            RightEdgeBoundary = RightEdgeBoundary4x3 - 2f;
        }
        else if (ScreenAspectRatio > 1.6f && ScreenAspectRatio <= 1.8f)
        {
            LeftEdgeBoundary = LeftEdgeBoundary4x3 + 3f;
            RightEdgeBoundary = RightEdgeBoundary4x3 - 3f;
        }
        else if (ScreenAspectRatio > 1.8f)
        {
            LeftEdgeBoundary = LeftEdgeBoundary4x3 + 5f;
            RightEdgeBoundary = RightEdgeBoundary4x3 - 5f;
        }
    }

    // Use this for initialization
    void Start () {
        
	}

    /// <summary>
    /// Both helpers map a screen point into world space through Camera.main.
    /// </summary>
    Vector3 MousePos() {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    Vector3 TouchPos(Touch t)
    {
        return Camera.main.ScreenToWorldPoint(t.position);
    }

    // Update is called once per frame
    void Update () {

        foreach (Touch t in Input.touches) {
            switch (t.phase)
            {
                case TouchPhase.Began:
                    // Touches that begin over a UI element fill no slot, so that finger's later
                    // phases do nothing.
                    if(EventSystem.current.IsPointerOverGameObject (t.fingerId))
                    {
                        break;
                    }

                    touchPosition = Camera.main.ScreenToWorldPoint(t.position);
                    Ray ray = Camera.main.ScreenPointToRay(t.position);
                    RaycastHit2D hit = Physics2D.Raycast( ray.origin, ray.direction);

                
                    // Hits on layers other than 17, 12, 21 or 8 are ignored and leave the slot
                    // empty.
                    if (hit.collider != null) // if something is hit
                    {
                    if (hit.collider.gameObject.layer == 17 || hit.collider.gameObject.layer == 12 || hit.collider.gameObject.layer == 21 || hit.collider.gameObject.layer == 8) // 17 and 12 are the layers for props and dolls
                        {
                            int fingerIndex = t.fingerId;
                            GameObject touchedObject = hit.collider.gameObject;
                            touchedGameObjects[fingerIndex] = touchedObject;

                            if (hit.transform.gameObject.layer == 12) // If the object being touched is a doll
                            {
                                // yScreenMin is shared by all fingers and is set again on every
                                // move, so this value only holds until the next Moved or
                                // Stationary phase.
                                if (touchedObject.GetComponent<Doll_Controller>().isPushingTrolley)
                                {
                                    yScreenMin = -4.5f;
                                }
                                else
                                {
                                    yScreenMin = -6.5f;
                                }

                                touchedObject.GetComponent<Doll_Controller>().OnTouchBegan();
                                // Keeps the grab point under the finger. A touch at (2,1) on a
                                // doll at (1.5,0) gives an offset of (0.5,1), so moving the finger
                                // to (4,3) places the doll at (3.5,2) before clamping.
                                TouchOffset[fingerIndex] = touchPosition - touchedObject.transform.position;
                            }

                            else if (hit.collider.gameObject.layer == 17) // If the object being touched is a prop
                            {
                                touchedObject.GetComponent<Prop_Controller>().OnTouchBegan();

                                if (touchedObject.tag == "Costume")
                                {
                                    touchedObject.GetComponentInChildren<Prop_Costume>().OnTouchBegan();
                                }

                                // Props use their own moveUpByVector instead, so a dragged prop's
                                // centre sits at the finger position minus that vector rather than
                                // at the grab point.
                                TouchOffset[fingerIndex] = touchedObject.GetComponent<Prop_Controller>().moveUpByVector;
                            }

                            else if(hit.collider.gameObject.layer == 21)
                            {
                                // Records where the pan began in world space with y dropped; each
                                // move derives the camera's x from this.
                                Origin = TouchPos(t);
                                Origin.y = 0;
                            }


                        }

                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // Fingers whose touch hit nothing usable have a null slot and are skipped.
                    if (touchedGameObjects[t.fingerId] != null)
                   {
                        
                        if (touchedGameObjects[t.fingerId].layer == 12)
                        {
                            touchedGameObjects[t.fingerId].GetComponent<Doll_Controller>().OnTouchEnded();
                        }

                        else if (touchedGameObjects[t.fingerId].layer == 17)
                        {
                            touchedGameObjects[t.fingerId].GetComponent<Prop_Controller>().OnTouchEnded();

                            if (touchedGameObjects[t.fingerId].tag == "Costume")
                            {
                                touchedGameObjects[t.fingerId].GetComponentInChildren<Prop_Costume>().OnTouchEnded();
                            }

                        // Food props get one more release notification after the generic one.
                        if (touchedGameObjects[t.fingerId].tag == "Food")
                            {
                                touchedGameObjects[t.fingerId].GetComponentInChildren<Prop_Food>().OnTouchEnded();
                            }
                        }
                        else if (touchedGameObjects[t.fingerId].layer == 8 && t.phase == TouchPhase.Ended) // a canceled touch is no tap
                        {
                            touchedGameObjects[t.fingerId].GetComponent<Tap_Controller>().OnTap();
                        }

                    // Clearing the slot stops further moves for this fingerId, so a later touch
                    // with the same id starts clean.
                    touchedGameObjects[t.fingerId] = null;
                    }

                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (touchedGameObjects[t.fingerId] != null)
                    {
                        if (touchedGameObjects[t.fingerId].layer == 17 || touchedGameObjects[t.fingerId].layer == 12)
                        {
                            newGOcenter = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0)) - TouchOffset[t.fingerId];

                            // x uses fixed bounds, while the y limit depends on what is dragged
                            // and whether the drawer is open.
                            newGOcenter.x = Mathf.Clamp(newGOcenter.x, xScreenMin, xScreenMax);

                            if (touchedGameObjects[t.fingerId].layer == 12) // If the selected item is a doll
                            {
                                if (touchedGameObjects[t.fingerId].GetComponent<Doll_Controller>().isPushingTrolley)
                                {
                                    yScreenMin = -4.5f;
                                }
                                else
                                {
                                    yScreenMin = -6.5f;
                                }
                            }
                            else if (touchedGameObjects[t.fingerId].layer == 17) // If the selected item is a prop
                            {
                                yScreenMin = -6.5f;
                            }

                            if (drawerOpen == false)
                            {
                                newGOcenter.y = Mathf.Clamp(newGOcenter.y, yScreenMin, yScreenMax);
                            }

                            else if (drawerOpen == true)
                            {
                                // With the drawer open the lower limit drops by 5.2, so -6.5
                                // becomes -11.7. This is the same 5.2 the camera pan uses as its y
                                // while the drawer is open.
                                newGOcenter.y = Mathf.Clamp(newGOcenter.y, yScreenMin - 5.2f, yScreenMax);
                            }


                            // Every dragged object is placed at z -3 whatever its previous depth.
                            newGOcenter.z = -3;

                            touchedGameObjects[t.fingerId].transform.position = new Vector3(newGOcenter.x, newGOcenter.y, newGOcenter.z);
                        }


                    }

                    // This is a separate check, so a layer-21 slot pans the camera on both Moved
                    // and Stationary frames.
                    if (touchedGameObjects[t.fingerId] != null && touchedGameObjects[t.fingerId].layer == 21)
                    {

                        // The camera's new x is Origin.x minus the finger's x offset from the
                        // camera, clamped to the edges from CalculateEdgeBoundaries. For example,
                        // with Origin.x 2, the camera at 0 and the finger now at world x 1, the
                        // offset is 1 and the camera moves to x 1.
                        Diference = TouchPos(t) - Camera.main.transform.position;
                        Diference.y = 0;
                        

                        newPositionalVector.x = Mathf.Clamp(Origin.x - Diference.x, LeftEdgeBoundary, RightEdgeBoundary);

                        if (drawerOpen == false)
                        {
                            newPositionalVector.y = 0;
                        }

                        else if (drawerOpen == true)
                        {
                            newPositionalVector.y = -5.2f;
                        }
                        
                        // Only x follows the finger: y is pinned to 0 or -5.2 and z to -100 on
                        // every pan.
                        newPositionalVector.z = -100f;
                        Camera.main.transform.position = newPositionalVector;


                    }


                    break;
            }
        }

    }

    private bool isSliding = false;
    private float startTime;
    private Vector2 startPos;
}
