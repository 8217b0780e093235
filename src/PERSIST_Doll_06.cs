/*
 * Carries one doll across scene loads and places it again once each new scene has loaded. Awake
 * keeps a single DontDestroyOnLoad instance of this class and destroys extras, and the sceneLoaded
 * subscription made in OnEnable is removed in OnDisable. OnLevelFinishedLoading reads the doll's
 * currentLevel and flags. A doll on its own level is restored to lastPosition, while one that
 * belongs to the other level is saved in place and passed to DollInCDOnSceneChange. Staircase and
 * character-drawer dolls follow separate branches, and only build indexes 1 and 2 move anything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PERSIST_Doll_06 : MonoBehaviour
{
    /// <summary>
    /// Static per class, so this doll's singleton does not clash with the other doll scripts.
    /// </summary>
    public static PERSIST_Doll_06 instance;
    public int dollIsOnLevel;
    /// <summary>
    /// Holds the placed position from Awake, later the spot saved when the doll's level was not the
    /// one loaded.
    /// </summary>
    public Vector3 lastPosition;
    public Vector3 hiddenPosition;
    public Doll_Controller MyDoll;

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    private void Awake()
    {
        // Read before the singleton check, so the instance that survives begins with its
        // first-scene placement.
        lastPosition = transform.position;

        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Reset from the controller every load; the staircase branch replaces it with the build
        // index.
        dollIsOnLevel = MyDoll.currentLevel;

        if (MyDoll.overCharacterDrawer == false)
        {
            if (MyDoll.isOnStaircase == false)
            {
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    if (dollIsOnLevel == 1)
                    {
                        // The doll is home on this level, so it goes back to the saved spot; the
                        // two-argument Vector3 makes the z scale 0.
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1f, 1f);
                    }

                    else if (dollIsOnLevel == 2)
                    {
                        // Stored before the controller call, so returning to this doll's level
                        // later restores this spot.
                        lastPosition = transform.position;
                        MyDoll.DollInCDOnSceneChange();
                    }
                }

                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    if (dollIsOnLevel == 2)
                    {
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1f, 1f);
                    }

                    else if (dollIsOnLevel == 1)
                    {
                        lastPosition = transform.position;
                        MyDoll.DollInCDOnSceneChange();
                    }
                }
            }

            else if (MyDoll.isOnStaircase == true)
            {
                // The doll now counts as being on whichever floor scene has just loaded.
                dollIsOnLevel = SceneManager.GetActiveScene().buildIndex;

                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    Vector3 oldPosition = transform.position;

                    // FloorLayer 54, 55 or 56 each give a fixed x shift and y, with z set to -3;
                    // other layers skip the move. Example: x 15 with FloorLayer 56 going into
                    // build index 1 becomes (5.95, -1.53, -3).
                    switch(MyDoll.FloorLayer)
                    {
                        case 54:
                            transform.position = new Vector3(oldPosition.x - 7.82f, 0.56f, -3f);
                            break;

                        case 55:
                            transform.position = new Vector3(oldPosition.x - 8.42f, -0.39f, -3f);
                            break;

                        case 56:
                            transform.position = new Vector3(oldPosition.x - 9.05f, -1.53f, -3f);
                            break;
                        default:
                            break;
                    }
                }

                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    Vector3 oldPosition = transform.position;

                    // Going into build index 2 the x shift is added, with a separate y for each
                    // layer.
                    switch(MyDoll.FloorLayer)
                    {
                        case 54:
                            transform.position = new Vector3(oldPosition.x + 7.82f, -1.34f, -3f);
                            break;

                        case 55:
                            transform.position = new Vector3(oldPosition.x + 8.42f, -1.86f, -3f);
                            break;

                        case 56:
                            transform.position = new Vector3(oldPosition.x + 9.05f, -2.34f, -3f);
                            break;
                        default:
                            break;
                    }
                }

            }
        }

        else if (MyDoll.overCharacterDrawer == true)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                // Only a doll on this level that is not in the drawer is restored; if isInCD is
                // true nothing happens on this level.
                if (dollIsOnLevel == 1 && MyDoll.isInCD == false)
                {
                    // Unparented before the move, so the world position and unit scale are not
                    // affected by the drawer's transform.
                    transform.parent = null;
                    transform.position = lastPosition;
                    transform.localScale = new Vector3(1f, 1f);

                    // Turned off so later loads use the non-drawer branch.
                    MyDoll.overCharacterDrawer = false;

                    // Seated and bed dolls get their state re-applied after being placed.
                    if (MyDoll.OnChair == true)
                    {
                        MyDoll.myBody.DollHasBeenSeated(true);
                    }

                    if (MyDoll.OnBed == true)
                    {
                        MyDoll.mySortingGroup.sortingLayerName = "HiddenDoll";
                    }
                }

                else if (dollIsOnLevel == 2)
                {
                    lastPosition = transform.position;
                    MyDoll.DollInCDOnSceneChange();
                }
            }

            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                if (dollIsOnLevel == 2 && MyDoll.isInCD == false)
                {
                    transform.parent = null;
                    transform.position = lastPosition;
                    transform.localScale = new Vector3(1f, 1f);

                    MyDoll.overCharacterDrawer = false;

                    if (MyDoll.OnChair == true)
                    {
                        MyDoll.myBody.DollHasBeenSeated(true);
                    }
                    if (MyDoll.OnBed == true)
                    {
                        // This path calls ResetDollInBed before switching the sorting layer to
                        // HiddenDoll.
                        MyDoll.ResetDollInBed();
                        MyDoll.mySortingGroup.sortingLayerName = "HiddenDoll";
                    }
                }

                else if (dollIsOnLevel == 1)
                {
                    lastPosition = transform.position;
                    MyDoll.DollInCDOnSceneChange();
                }
            }
        }

    }
}
