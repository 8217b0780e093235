/*
 * Links one of six numbered beds to the doll sleeping in it and keeps that link in the PERSISTENCE
 * singleton so it outlives scene loads. bedNumber picks which set of per-bed fields each method
 * reads or writes; a number outside 1 to 6 only logs a message. Each time a scene finishes
 * loading, the bed reloads its occupancy and, when occupied, looks up the doll object by number in
 * PERSIST_DOLLS. ConnectDollWithBed writes only the persistent record, while the trigger exit
 * clears only the local fields, so the two can differ until the next load or disconnect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//THIS SCRIPT APPLIES TO ALL THE BEDS IN THE PROJECT
public class ENV_Bed : MonoBehaviour
{

    //THE BEDS ARE NUMBERED FROM 1 TO 6
    public int bedNumber;
    /// <summary>
    /// Local occupancy, refreshed from PERSISTENCE on each scene load and cleared by the disconnect
    /// methods and the trigger exit.
    /// </summary>
    public bool isOccupied;
    public Vector2 bedPosition;
    /// <summary>
    /// The occupying doll's object, resolved from its stored number; null after a disconnect.
    /// </summary>
    public GameObject dollInBed;
    public int OrderInBed;

    public enum blanketColour
    {
        red,
        green,
        purple,
        blue,
        lightBlue
    }

    /// <summary>
    /// Passed to the SleepyTime methods of Doll_Head and Doll_Face so worn hats and accessories
    /// turn the same way as the bed.
    /// </summary>
    public enum bedDirection
    {
        left,
        right
    }

    public blanketColour thisBlanketColour;
    public bedDirection thisBedDirection;

    void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable keeps disabled or destroyed beds
        // from receiving later load events; the transform is also registered each time the bed is
        // enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
        PersistMyTransfrom();
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;

    }

    /// <summary>
    /// Runs for every scene loaded while the bed is enabled, not only its own.
    /// </summary>
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        switch (bedNumber)
        {
            // Cases 1 to 6 differ only in which PERSISTENCE pair they read; a new bed number needs
            // its own case here and in the four other switches.
            case 1:
                {
                    isOccupied = PERSISTENCE.instance.isOccupiedBed01;

                    // An unoccupied record sets only isOccupied; dollInBed is not changed here.
                    if (isOccupied == true)
                    {
                        ReconnectDollWithBed(PERSISTENCE.instance.dollInBed01);


                    }


                    break;
                }

            case 2:
                {
                    isOccupied = PERSISTENCE.instance.isOccupiedBed02;

                    if (isOccupied == true)
                    {
                        ReconnectDollWithBed(PERSISTENCE.instance.dollInBed02);


                    }
                    break;
                }

            case 3:
                {
                    isOccupied = PERSISTENCE.instance.isOccupiedBed03;

                    if (isOccupied == true)
                    {
                        ReconnectDollWithBed(PERSISTENCE.instance.dollInBed03);


                    }

                    break;
                }

            case 4:
                {
                    isOccupied = PERSISTENCE.instance.isOccupiedBed04;

                    if (isOccupied == true)
                    {
                        ReconnectDollWithBed(PERSISTENCE.instance.dollInBed04);


                    }

                    break;
                }

            case 5:
                {
                    isOccupied = PERSISTENCE.instance.isOccupiedBed05;

                    if (isOccupied == true)
                    {
                        ReconnectDollWithBed(PERSISTENCE.instance.dollInBed05);


                    }

                    break;
                }

            case 6:
                {
                    isOccupied = PERSISTENCE.instance.isOccupiedBed06;

                    if (isOccupied == true)
                    {
                        ReconnectDollWithBed(PERSISTENCE.instance.dollInBed06);


                    }

                    break;
                }

            // A bedNumber outside 1 to 6 leaves isOccupied and dollInBed unchanged and only writes
            // this log line.
            default:
                Debug.Log("Problem inside ENV_Bed > OnLevelFinishedLoading");
                break;
        }
    }

    void ReconnectDollWithBed(int dollNumber)
    {
        // The stored number is used directly as an index into allDolls, so it must be a valid
        // index there.
        dollInBed = PERSIST_DOLLS.instance.allDolls[dollNumber];
    }

    /// <summary>
    /// Records dollNumber as occupying this bed in PERSISTENCE only; isOccupied and dollInBed stay
    /// as they are until the next scene load runs OnLevelFinishedLoading. Calling it again replaces
    /// the stored doll without any check.
    /// </summary>
    public void ConnectDollWithBed(int dollNumber)
    {
        switch (bedNumber)
        {
            case 1:
                {
                    PERSISTENCE.instance.dollInBed01 = dollNumber;
                    PERSISTENCE.instance.isOccupiedBed01 = true;

                    break;
                }

            case 2:
                {
                    PERSISTENCE.instance.dollInBed02 = dollNumber;
                    PERSISTENCE.instance.isOccupiedBed02 = true;


                    break;
                }

            case 3:
                {
                    PERSISTENCE.instance.dollInBed03 = dollNumber;
                    PERSISTENCE.instance.isOccupiedBed03 = true;


                    break;
                }

            case 4:
                {
                    PERSISTENCE.instance.dollInBed04 = dollNumber;
                    PERSISTENCE.instance.isOccupiedBed04 = true;


                    break;
                }

            case 5:
                {
                    PERSISTENCE.instance.dollInBed05 = dollNumber;
                    PERSISTENCE.instance.isOccupiedBed05 = true;


                    break;
                }

            case 6:
                {
                    PERSISTENCE.instance.dollInBed06 = dollNumber;
                    PERSISTENCE.instance.isOccupiedBed06 = true;


                    break;
                }

            default:
                Debug.Log("Problem inside ENV_Bed > ReconnectDollWithBed");
                break;
        }

    }

    /// <summary>
    /// Stores this bed's Transform in the matching PERSISTENCE slot; when the singleton does not
    /// exist, nothing is stored.
    /// </summary>
    public void PersistMyTransfrom()
    {
        switch (bedNumber)
        {
            case 1:
                {
                    if (PERSISTENCE.instance)
                    {
                        PERSISTENCE.instance.transformBed01 = gameObject.transform;
                    }

                    break;
                }

            case 2:
                {
                    if (PERSISTENCE.instance)
                    {
                        PERSISTENCE.instance.transformBed02 = gameObject.transform;
                    }

                    break;
                }

            case 3:
                {
                    if (PERSISTENCE.instance)
                    {
                        PERSISTENCE.instance.transformBed03 = gameObject.transform;
                    }

                    break;
                }

            case 4:
                {
                    if (PERSISTENCE.instance)
                    {
                        PERSISTENCE.instance.transformBed04 = gameObject.transform;
                    }
                    break;
                }

            case 5:
                {
                    if (PERSISTENCE.instance)
                    {
                        PERSISTENCE.instance.transformBed05 = gameObject.transform;
                    }

                    break;
                }

            case 6:
                {
                    if (PERSISTENCE.instance)
                    {
                        PERSISTENCE.instance.transformBed06 = gameObject.transform;
                    }

                    break;
                }

            default:
                Debug.Log("Problem inside ENV_Bed > ReconnectDollWithBed");
                break;
        }
    }

    /// <summary>
    /// Clears the bed unconditionally, locally and in PERSISTENCE, writing 0 as the doll number
    /// with the flag false.
    /// </summary>
    public void DisconnectDollFromBed()
    {
        isOccupied = false;
        dollInBed = null;

        switch (bedNumber)
        {
            case 1:
                {
                    PERSISTENCE.instance.dollInBed01 = 0;
                    PERSISTENCE.instance.isOccupiedBed01 = false;

                    break;
                }

            case 2:
                {
                    PERSISTENCE.instance.dollInBed02 = 0;
                    PERSISTENCE.instance.isOccupiedBed02 = false;


                    break;
                }

            case 3:
                {
                    PERSISTENCE.instance.dollInBed03 = 0;
                    PERSISTENCE.instance.isOccupiedBed03 = false;


                    break;
                }

            case 4:
                {
                    PERSISTENCE.instance.dollInBed04 = 0;
                    PERSISTENCE.instance.isOccupiedBed04 = false;


                    break;
                }

            case 5:
                {
                    PERSISTENCE.instance.dollInBed05 = 0;
                    PERSISTENCE.instance.isOccupiedBed05 = false;


                    break;
                }

            case 6:
                {
                    PERSISTENCE.instance.dollInBed06 = 0;
                    PERSISTENCE.instance.isOccupiedBed06 = false;


                    break;
                }

            default:
                Debug.Log("Problem inside ENV_Bed > ReconnectDollWithBed");
                break;
        }
    }

    /// <summary>
    /// Unlike DisconnectDollFromBed, this clears the bed only when PERSISTENCE shows it occupied by
    /// exactly dollNumber, so a call for a doll sleeping elsewhere leaves this bed alone. Example:
    /// bed 3 records doll 4; a call with 2 changes nothing, a call with 4 clears both the
    /// persistent and the local fields.
    /// </summary>
    public void DisconnectSpecificDollFromBed(int dollNumber)
    {
        switch (bedNumber)
        {
            case 1:
                {
                    if (PERSISTENCE.instance.isOccupiedBed01 == true && dollNumber == PERSISTENCE.instance.dollInBed01)
                    {
                        PERSISTENCE.instance.dollInBed01 = 0;
                        PERSISTENCE.instance.isOccupiedBed01 = false;
                        isOccupied = false;
                        dollInBed = null;
                    }

                    break;
                }

            case 2:
                {
                    if (PERSISTENCE.instance.isOccupiedBed02 == true && dollNumber == PERSISTENCE.instance.dollInBed02)
                    {
                        PERSISTENCE.instance.dollInBed02 = 0;
                        PERSISTENCE.instance.isOccupiedBed02 = false;
                        isOccupied = false;
                        dollInBed = null;
                    }

                    break;
                }

            case 3:
                {
                    if (PERSISTENCE.instance.isOccupiedBed03 == true && dollNumber == PERSISTENCE.instance.dollInBed03)
                    {
                        PERSISTENCE.instance.dollInBed03 = 0;
                        PERSISTENCE.instance.isOccupiedBed03 = false;
                        isOccupied = false;
                        dollInBed = null;

                    }

                    break;
                }

            case 4:
                {
                    if (PERSISTENCE.instance.isOccupiedBed04 == true && dollNumber == PERSISTENCE.instance.dollInBed04)
                    {
                        PERSISTENCE.instance.dollInBed04 = 0;
                        PERSISTENCE.instance.isOccupiedBed04 = false;
                        isOccupied = false;
                        dollInBed = null;

                    }

                    break;
                }

            case 5:
                {
                    if (PERSISTENCE.instance.isOccupiedBed05 == true && dollNumber == PERSISTENCE.instance.dollInBed05)
                    {
                        PERSISTENCE.instance.dollInBed05 = 0;
                        PERSISTENCE.instance.isOccupiedBed05 = false;
                        isOccupied = false;
                        dollInBed = null;

                    }

                    break;
                }

            case 6:
                {
                    if (PERSISTENCE.instance.isOccupiedBed06 == true && dollNumber == PERSISTENCE.instance.dollInBed06)
                    {
                        PERSISTENCE.instance.dollInBed06 = 0;
                        PERSISTENCE.instance.isOccupiedBed06 = false;
                        isOccupied = false;
                        dollInBed = null;

                    }

                    break;
                }

            default:
                Debug.Log("Problem inside ENV_Bed > DisconnectSpecificDollFromBed");
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.gameObject.tag == "Butt")
        {
        }
    }

    /// <summary>
    /// Clears only the local fields when the occupying doll's object leaves the trigger; the
    /// PERSISTENCE record stays, so the next scene load marks the bed occupied again unless a
    /// disconnect method has run.
    /// </summary>
    void OnTriggerExit2D(Collider2D otherCollider)
    {
        //REMOVE THE DOLL FROM BEING OCCUPIED 
        if (otherCollider.gameObject == dollInBed)
        {
            isOccupied = false;
            dollInBed = null;
        }

    }

}
