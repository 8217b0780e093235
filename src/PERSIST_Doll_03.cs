/*
 * Carries one doll across scene loads as a single kept instance and places it again after each
 * load. Awake keeps the first copy with DontDestroyOnLoad and destroys later copies. OnEnable
 * subscribes the handler to sceneLoaded. After each load the handler reads MyDoll's state and
 * takes one of three paths. A free doll gets its saved spot back when its level matches scene 1 or
 * 2, or else is saved and sent through DollInCDOnSceneChange. A doll on the staircase is shifted
 * by its FloorLayer. A doll over the character drawer gets its spot back and is seated again on
 * its chair or bed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PERSIST_Doll_03 : MonoBehaviour
{

    /// <summary>
    /// Static and belonging to this class alone, so this doll class keeps its own single carried
    /// instance, apart from the other doll classes.
    /// </summary>
    public static PERSIST_Doll_03 instance;
    /// <summary>
    /// Copied from MyDoll.currentLevel on every load; on the staircase path it is then replaced by
    /// the new scene's build index.
    /// </summary>
    public int dollIsOnLevel;
    /// <summary>
    /// Starts as the spawn position from Awake. It is written whenever a load happens while the
    /// doll belongs to the other level, and read back when a scene of the doll's own level loads.
    /// </summary>
    public Vector3 lastPosition;
    public Vector3 hiddenPosition;
    public Doll_Controller MyDoll;

    void OnEnable()
    {
        //Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        //Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled. Remember to always have an unsubscription for every delegate you subscribe to!
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    /// <summary>
    /// Records the position before the instance check, then keeps this object alive across loads if
    /// it is the first one. Any later copy, such as one placed in a reloaded scene, is destroyed so
    /// the carried doll stays the only one.
    /// </summary>
    void Awake()
    {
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

    /// <summary>
    /// Runs after every scene load. Only build indexes 1 and 2 are handled; any other scene leaves
    /// the doll untouched on every path.
    /// </summary>
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        dollIsOnLevel = MyDoll.currentLevel;
        if (MyDoll.overCharacterDrawer == false)
        {
            if (MyDoll.isOnStaircase == false)
            {
                // For example, a doll on level 1 when scene 2 loads has its current position
                // stored and is handed to DollInCDOnSceneChange. When scene 1 loads again, the two
                // values match, so the stored position is restored and x and y scale are reset to
                // 1.
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    if (dollIsOnLevel == 1)
                    {
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1.0f, 1.0f);
                    }
                    else if (dollIsOnLevel == 2)
                    {
                        lastPosition = transform.position;
                        MyDoll.DollInCDOnSceneChange();
                    }
                }
                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    if (dollIsOnLevel == 2)
                    {
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1.0f, 1.0f);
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
                //{ Dolls Chaser Staircase }
                dollIsOnLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
                // The staircase path keeps the current x and replaces y and z. Loading scene 1
                // subtracts 7.82, 8.42 or 9.05 from x for FloorLayer 54, 55 or 56, and scene 2
                // adds the same amounts. With layer 56 and x = 0, scene 1 gives (-9.05, -1.53,
                // -3), and a later scene 2 load brings x back to 0. Other layers leave the
                // position as it is.
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    Vector3 DollChaserLevelOneHolder = transform.position;
                    switch (MyDoll.FloorLayer)
                    {
                        case 54:
                            transform.position = new Vector3(DollChaserLevelOneHolder.x - 7.82f, 0.56f, -3.0f);
                            break;
                        case 55:
                            transform.position = new Vector3(DollChaserLevelOneHolder.x - 8.42f, -0.39f, -3.0f);
                            break;
                        case 56:
                            transform.position = new Vector3(DollChaserLevelOneHolder.x - 9.05f, -1.53f, -3.0f);
                            break;
                        default:
                            break;
                    }
                }
                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    Vector3 DollChaserLevelTwoHolder = transform.position;
                    switch (MyDoll.FloorLayer)
                    {
                        case 54:
                            transform.position = new Vector3(DollChaserLevelTwoHolder.x + 7.82f, -1.34f, -3.0f);
                            break;
                        case 55:
                            transform.position = new Vector3(DollChaserLevelTwoHolder.x + 8.42f, -1.86f, -3.0f);
                            break;
                        case 56:
                            transform.position = new Vector3(DollChaserLevelTwoHolder.x + 9.05f, -2.34f, -3.0f);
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
                // A drawer doll is put back only when its level matches the scene and isInCD is
                // false. It is detached from any parent, restored to lastPosition and its drawer
                // flag is cleared. If isInCD is true on a matching level, nothing is changed.
                if (dollIsOnLevel == 1 && MyDoll.isInCD == false)
                {
                    transform.parent = null;
                    transform.position = lastPosition;
                    transform.localScale = new Vector3(1.0f, 1.0f);
                    MyDoll.overCharacterDrawer = false;
                    if (MyDoll.OnChair)
                    {
                        MyDoll.myBody.DollHasBeenSeated(true);
                    }
                    if (MyDoll.OnBed)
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
                    transform.localScale = new Vector3(1.0f, 1.0f);
                    MyDoll.overCharacterDrawer = false;
                    if (MyDoll.OnChair)
                    {
                        MyDoll.myBody.DollHasBeenSeated(true);
                    }
                    // In scene 2 a doll on the bed is first reset through ResetDollInBed and then
                    // moved to the HiddenDoll sorting layer; scene 1 only changes the layer.
                    if (MyDoll.OnBed)
                    {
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
