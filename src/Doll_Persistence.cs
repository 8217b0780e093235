/*
 * Puts a doll back where it belongs after a scene change, using the doll's stored level, the
 * active scene's build index, and whether the doll was on a staircase or over the character
 * drawer. A doll whose level matches the scene gets its saved position, sorting layer and unit
 * scale back; a doll belonging to another level is handed to DollInCDOnSceneChange. A doll on the
 * staircase is carried across by shifting its x and setting a fixed height per floor layer. Scene
 * and level combinations not listed leave the doll as it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Doll_Persistence : MonoBehaviour
{
    /// <summary>
    /// Copied from the controller's currentLevel at the start of NINJAkitty, and overwritten with
    /// the scene build index when the doll is on the staircase.
    /// </summary>
    public int dollIsOnLevel;
    /// <summary>
    /// The saved position and sorting layer restored below; this class reads them but never assigns
    /// them.
    /// </summary>
    public Vector3 lastPosition;
    public string lastSortingLayer;
    public Doll_Controller MyDoll;

    void Awake()
    {
        MyDoll = GetComponent<Doll_Controller>();
    }

    public void NINJAkitty()
    {
        dollIsOnLevel = MyDoll.currentLevel;

        if (!MyDoll.overCharacterDrawer)
        {
            //IF THE DOLL IS NOT ON THE STAIRCASE
            if (MyDoll.isOnStaircase == false)
            {
                // Scene 3 sends every doll to DollInCDOnSceneChange whatever its level; scenes 1
                // and 2 restore only their own level's dolls, and a level outside 1 to 4 takes
                // neither branch.
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    if (dollIsOnLevel == 1)
                    {
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1f, 1f);
                        MyDoll.mySortingGroup.sortingLayerName = lastSortingLayer;
                    }
                    else if (dollIsOnLevel == 2 || dollIsOnLevel == 3 || dollIsOnLevel == 4)
                    {
                        MyDoll.DollInCDOnSceneChange();
                    }
                }

                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    if (dollIsOnLevel == 2)
                    {
                        transform.position = lastPosition;
                        transform.localScale = new Vector3(1f, 1f);
                        MyDoll.mySortingGroup.sortingLayerName = lastSortingLayer;
                    }
                    else if (dollIsOnLevel == 1 || dollIsOnLevel == 3 || dollIsOnLevel == 4)
                    {
                        MyDoll.DollInCDOnSceneChange();
                    }
                }

                else if (SceneManager.GetActiveScene().buildIndex == 3)
                {
                    MyDoll.DollInCDOnSceneChange();
                }
            }

            //IF THE DOLL IS ON THE STAIRCASE
            else
            {
                // On the staircase the doll counts as belonging to the scene it now stands in.
                dollIsOnLevel = SceneManager.GetActiveScene().buildIndex;

                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    // FloorLayer 54, 55 and 56 each give a fixed y with z = -3; any other layer
                    // leaves the doll where it is. Example: arriving from scene 2 at x = 30 on
                    // layer 55, the doll moves to (6.68, -0.98, -3).
                    Vector3 dollCurrentPosition = transform.position;

                    // The shift depends on the previous scene: 23.32 when coming from scene 2,
                    // 23.30 from scene 3; any other previous scene moves nothing.
                    if (PERSIST_DOLLS.instance.lastScene == 2)
                    {
                        switch (MyDoll.FloorLayer)
                        {
                            case 54:
                                transform.position = new Vector3(dollCurrentPosition.x - 23.32f, -0.66f, -3f);
                                break;

                            case 55:
                                transform.position = new Vector3(dollCurrentPosition.x - 23.32f, -0.98f, -3f);
                                break;

                            case 56:
                                transform.position = new Vector3(dollCurrentPosition.x - 23.32f, -1.29f, -3f);
                                break;

                            default:
                                break;
                        }
                    }
                    else if (PERSIST_DOLLS.instance.lastScene == 3)
                    {
                        switch (MyDoll.FloorLayer)
                        {
                            case 54:
                                transform.position = new Vector3(dollCurrentPosition.x - 23.30f, -0.66f, -3f);
                                break;

                            case 55:
                                transform.position = new Vector3(dollCurrentPosition.x - 23.30f, -0.98f, -3f);
                                break;

                            case 56:
                                transform.position = new Vector3(dollCurrentPosition.x - 23.30f, -1.29f, -3f);
                                break;

                            default:
                                break;
                        }
                    }
                }

                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    Vector3 dollCurrentPosition = transform.position;
                    // Scenes 2 and 3 shift x the other way, by +23.32 and +23.30, without checking
                    // the previous scene.
                    switch (MyDoll.FloorLayer)
                    {
                        case 54:
                            transform.position = new Vector3(dollCurrentPosition.x + 23.32f, -0.62f, -3f);
                            break;

                        case 55:
                            transform.position = new Vector3(dollCurrentPosition.x + 23.32f, -0.92f, -3f);
                            break;

                        case 56:
                            transform.position = new Vector3(dollCurrentPosition.x + 23.32f, -1.25f, -3f);
                            break;

                        default:
                            break;
                    }

                }
                else if (SceneManager.GetActiveScene().buildIndex == 3)
                {
                    Vector3 dollCurrentPosition = transform.position;
                    switch (MyDoll.FloorLayer)
                    {
                        case 54:
                            transform.position = new Vector3(dollCurrentPosition.x + 23.30f, -0.59f, -3f);
                            break;

                        case 55:
                            transform.position = new Vector3(dollCurrentPosition.x + 23.30f, -0.91f, -3f);
                            break;

                        case 56:
                            transform.position = new Vector3(dollCurrentPosition.x + 23.30f, -1.22f, -3f);
                            break;

                        default:
                            break;
                    }
                }

                else if (SceneManager.GetActiveScene().buildIndex == 4)
                {
                    // Scene 4 sends a staircase doll to DollInCDOnSceneChange instead of moving
                    // it.
                    MyDoll.DollInCDOnSceneChange();
                }
            }
        }

        //IF THE DOLL IS OVER THE CHARACTER DRAWER
        else if (MyDoll.overCharacterDrawer)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                // A level-1 doll already inside the drawer (isInCD true) matches neither branch
                // and stays untouched.
                if (dollIsOnLevel == 1 && MyDoll.isInCD == false)
                {
                    // Unparenting first makes the unit localScale set below apply in world terms
                    // rather than relative to the former parent.
                    gameObject.transform.parent = null;
                    transform.position = lastPosition;
                    MyDoll.mySortingGroup.sortingLayerName = lastSortingLayer;
                    transform.localScale = new Vector3(1f, 1f);
                    // Clearing the flag sends a later call through the non-drawer branch.
                    MyDoll.overCharacterDrawer = false;

                    if (MyDoll.OnChair)
                    {
                        MyDoll.myBody.DollHasBeenSeated(true);
                    }

                    if (MyDoll.OnBed)
                    {
                        // Set after lastSortingLayer, so a doll in bed always ends on HiddenDoll.
                        MyDoll.mySortingGroup.sortingLayerName = "HiddenDoll";
                    }

                    MyDoll.UpdateDollOccupancyCD();
                }
                else if (dollIsOnLevel == 2 || dollIsOnLevel == 3 || dollIsOnLevel == 4)
                {
                    MyDoll.DollInCDOnSceneChange();
                }
            }

            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                if (dollIsOnLevel == 2 && MyDoll.isInCD == false)
                {
                    gameObject.transform.parent = null;
                    transform.position = lastPosition;
                    MyDoll.mySortingGroup.sortingLayerName = lastSortingLayer;
                    transform.localScale = new Vector3(1f, 1f);
                    MyDoll.overCharacterDrawer = false;

                    if (MyDoll.OnChair)
                    {
                        MyDoll.myBody.DollHasBeenSeated(true);
                    }

                    if (MyDoll.OnBed)
                    {
                        // Only scene 2 calls ResetDollInBed before hiding the doll; scene 1 just
                        // changes the sorting layer.
                        MyDoll.ResetDollInBed();
                        MyDoll.mySortingGroup.sortingLayerName = "HiddenDoll";
                    }

                    MyDoll.UpdateDollOccupancyCD();
                }
                else if (dollIsOnLevel == 1 || dollIsOnLevel == 3 || dollIsOnLevel == 4)
                {
                    MyDoll.DollInCDOnSceneChange();
                }
            }

            else if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                // In scene 3 a doll over the drawer always goes to DollInCDOnSceneChange.
                MyDoll.DollInCDOnSceneChange();
            }
        }
    }

}
