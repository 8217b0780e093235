/*
 * Persists one doll through scene changes and repositions it after each load from its
 * Doll_Controller state. Awake keeps the first instance of this class as the singleton under
 * DontDestroyOnLoad and destroys duplicates, while OnEnable and OnDisable hook
 * OnLevelFinishedLoading to SceneManager.sceneLoaded. On a load, a doll whose currentLevel equals
 * the active build index goes back to lastPosition, and one from the other level has its position
 * saved and is handed to DollInCDOnSceneChange. Staircase dolls are shifted by a fixed offset per
 * FloorLayer, and dolls over the character drawer are released back into the scene. Build indexes
 * other than 1 and 2 cause no move.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PERSIST_Doll_05 : MonoBehaviour
{
    /// <summary>
    /// Static per class, so this singleton is independent of the other doll scripts.
    /// </summary>
    public static PERSIST_Doll_05 instance;
    public int dollIsOnLevel;
    /// <summary>
    /// Set in Awake from the placed position; read back when the doll's level is loaded and
    /// rewritten each time it is absent from that level.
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
        // Taken before the duplicate check, so the kept instance starts from its placement in the
        // first scene.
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
        // Refreshed on each load, then replaced by the build index if the doll is on the
        // staircase.
        dollIsOnLevel = MyDoll.currentLevel;

        if (MyDoll.overCharacterDrawer == false)
        {
            if (MyDoll.isOnStaircase == false)
            {
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    if (dollIsOnLevel == 1)
                    {
                        // Back on its own level: the saved spot is restored, and the two-argument
                        // Vector3 gives a z scale of 0.
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1f, 1f);
                    }

                    else if (dollIsOnLevel == 2)
                    {
                        // Recorded first, so DollInCDOnSceneChange cannot change the spot a later
                        // return restores.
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
                // The staircase moves the doll onto the loaded floor; arriving in build index 1
                // sets dollIsOnLevel to 1.
                dollIsOnLevel = SceneManager.GetActiveScene().buildIndex;

                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    Vector3 oldPosition = transform.position;

                    // Only 54, 55 and 56 move the doll; each keeps x relative to where it was and
                    // sets y and z outright. Example: x 12 with FloorLayer 54 going into build
                    // index 1 gives (4.18, 0.56, -3).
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

                    // Arriving in build index 2 adds the same x shifts, paired with different y
                    // values.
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
                // Restored only when the doll is on this level and not already in the drawer;
                // other combinations on this level do nothing.
                if (dollIsOnLevel == 1 && MyDoll.isInCD == false)
                {
                    // Parent cleared before moving, so the position and scale are not taken
                    // relative to the drawer.
                    transform.parent = null;
                    transform.position = lastPosition;
                    transform.localScale = new Vector3(1f, 1f);

                    // Reset so the following load goes through the ordinary branch.
                    MyDoll.overCharacterDrawer = false;

                    // Chair and bed states are applied again once the doll is back in place.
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
                        // Here ResetDollInBed runs before the sorting layer becomes HiddenDoll.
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
