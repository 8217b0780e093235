/*
 * Keeps one doll alive across scene loads and, after each load, decides where it should be from
 * the flags on its Doll_Controller. Awake makes the first instance of this class the singleton and
 * marks it DontDestroyOnLoad, and it destroys any later copy. OnEnable and OnDisable attach
 * OnLevelFinishedLoading to SceneManager.sceneLoaded. On each load the doll's currentLevel is
 * compared with the active build index: a match restores lastPosition, and a mismatch saves the
 * current spot and passes the doll to DollInCDOnSceneChange. A doll on the staircase or over the
 * character drawer takes its own path, and only build indexes 1 and 2 are handled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PERSIST_Doll_04 : MonoBehaviour
{
    /// <summary>
    /// Static per class, so each numbered doll script keeps its own separate singleton.
    /// </summary>
    public static PERSIST_Doll_04 instance;
    public int dollIsOnLevel;
    /// <summary>
    /// Starts at the placed position in Awake. It is restored when the doll's level loads again and
    /// overwritten whenever the doll is away from that level.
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
        // Captured before the singleton check, so the surviving instance records where it was
        // placed in its first scene.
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
        // Copied fresh on every load; the staircase branch later overrides it with the build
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
                        // The doll belongs to this scene, so it returns to its saved spot; the
                        // two-argument Vector3 sets the z scale to 0.
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1f, 1f);
                    }

                    else if (dollIsOnLevel == 2)
                    {
                        // Saved before DollInCDOnSceneChange runs, so a later return to this
                        // doll's level restores the position it had at this load.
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
                // The doll adopts the floor it has arrived on; for example, a staircase trip into
                // build index 2 leaves dollIsOnLevel at 2.
                dollIsOnLevel = SceneManager.GetActiveScene().buildIndex;

                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    Vector3 oldPosition = transform.position;

                    // FloorLayer 54, 55 or 56 selects a fixed x shift and a fixed y, and z is
                    // forced to -3; any other value leaves the position unchanged. Example: x 10
                    // with FloorLayer 55 going into build index 1 becomes (1.58, -0.39, -3).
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

                    // Going into build index 2 the same x amounts are added instead of subtracted,
                    // with their own y values.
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
                // A doll over the drawer is put back only when it is on this level and isInCD is
                // false; with isInCD true this load leaves it alone.
                if (dollIsOnLevel == 1 && MyDoll.isInCD == false)
                {
                    // Detached first, so the restored position and scale apply free of the
                    // drawer's transform.
                    transform.parent = null;
                    transform.position = lastPosition;
                    transform.localScale = new Vector3(1f, 1f);

                    // Cleared so the next load takes the ordinary branch above.
                    MyDoll.overCharacterDrawer = false;

                    // Seating and the bed sorting layer are re-applied after the move.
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
                        // On build index 2 the bed state goes through ResetDollInBed before the
                        // doll is drawn on the HiddenDoll sorting layer.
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
