/*
 * Tracks one character drawer slot across seven tabs, each with its own doll, occupancy flag and
 * lock flag. ChangeTab is the entry point: it marks which tab's doll has the active slot, hides
 * every occupied doll on an unlocked tab, and then reveals the chosen tab's doll if that tab's
 * slot is occupied. UpdateDollOccupancy keeps the occupancy flags current for each tab.
 */
using UnityEngine;

public class UI_CharacterDrawer_Slot : MonoBehaviour
{

    public int slotID;

    public Vector3 dollPosition;

    [Header("Occupancy of Slot On Each Tab")]
    public bool isOccupiedOnTab01;
    public bool isOccupiedOnTab02;
    public bool isOccupiedOnTab03;
    public bool isOccupiedOnTab04;
    public bool isOccupiedOnTab05;
    public bool isOccupiedOnTab06;
    public bool isOccupiedOnTab07;

    [Header("Locked Status of Slot On Each Tab")]
    public bool isLockedOnTab01;
    /// <summary>
    /// Locks are read only in ResetDollsInSlots. ChangeTab still reveals an occupied doll on a
    /// locked tab.
    /// </summary>
    public bool isLockedOnTab02;
    public bool isLockedOnTab03;
    public bool isLockedOnTab04;
    public bool isLockedOnTab05;
    public bool isLockedOnTab06;
    public bool isLockedOnTab07;

    [Header("Reference to Sprites for Closed Slots")]
    public Sprite tab01Sprite;
    public Sprite tab02Sprite;
    public Sprite tab03Sprite;
    public Sprite tab04Sprite;
    public Sprite tab05Sprite;
    public Sprite tab06Sprite;
    public Sprite tab07Sprite;

    [Header("Reference to Dolls On Each Tab")]
    public Doll_Controller tab01Doll;
    public Doll_Controller tab02Doll;
    public Doll_Controller tab03Doll;
    public Doll_Controller tab04Doll;
    public Doll_Controller tab05Doll;
    public Doll_Controller tab06Doll;
    public Doll_Controller tab07Doll;

    /// <summary>
    /// Tab numbers start at 1; any value outside 1 to 7 only logs and leaves every flag as it was.
    /// </summary>
    public void UpdateDollOccupancy(bool isOccupied,  int thisDollsTabNumber)
    {
        switch(thisDollsTabNumber)
        {
            case 1:
                isOccupiedOnTab01 = isOccupied;
                break;
            case 2:
                isOccupiedOnTab02 = isOccupied;
                break;
            case 3:
                isOccupiedOnTab03 = isOccupied;
                break;
            case 4:
                isOccupiedOnTab04 = isOccupied;
                break;
            case 5:
                isOccupiedOnTab05 = isOccupied;
                break;
            case 6:
                isOccupiedOnTab06 = isOccupied;
                break;
            case 7:
                isOccupiedOnTab07 = isOccupied;
                break;
            default:
                Debug.Log("ERROR INSIDE : UI_CharacterDrawer_Slot > UpdateDollOccupancy()");
                break;
        }
    }


    public void ChangeTab(int tabNumber)
    {
        // Order matters here: active flags are set first, then dolls are hidden, then the current
        // tab's doll is shown, so the reveal is not undone by the reset. For example, ChangeTab(2)
        // with tab 2 occupied and unlocked hides that doll in the reset and then shows it again in
        // the switch below.
        UpdateActiveSlots(tabNumber);
        ResetDollsInSlots();

        switch (tabNumber)
        {
            case 1:
                if (isOccupiedOnTab01)
                {
                    tab01Doll.DollHiddenInCD(false);
                }
                break;
            case 2:
                if (isOccupiedOnTab02)
                {
                    tab02Doll.DollHiddenInCD(false);
                }
                break;
            case 3:
                if (isOccupiedOnTab03)
                {
                    tab03Doll.DollHiddenInCD(false);
                }
                break;
            case 4:
                if (isOccupiedOnTab04)
                {
                    tab04Doll.DollHiddenInCD(false);
                }
                break;
            case 5:
                if (isOccupiedOnTab05)
                {
                    tab05Doll.DollHiddenInCD(false);
                }
                break;
            case 6:
                if (isOccupiedOnTab06)
                {
                    tab06Doll.DollHiddenInCD(false);
                }
                break;
            case 7:
                if (isOccupiedOnTab07)
                {
                    tab07Doll.DollHiddenInCD(false);
                }
                break;
            default:
                Debug.Log("Error in UI_CharacterDrawer_Slot");
                break;
        }
    }

    /// <summary>
    /// Only tabs 1 to 4 are handled. The tab 1 to 3 dolls are written unconditionally, so they need
    /// assigning, while tab04Doll is checked first and may be absent. Tabs 5 to 7 fall to the
    /// default branch, which logs and changes no slot flag.
    /// </summary>
    void UpdateActiveSlots(int newTabNumber)
    {
        switch (newTabNumber)
        {
            case 1:
                tab01Doll.myCDSlotActive = true;
                tab02Doll.myCDSlotActive = false;
                tab03Doll.myCDSlotActive = false;
                if (tab04Doll) tab04Doll.myCDSlotActive = false;
                break;
            case 2:
                tab01Doll.myCDSlotActive = false;
                tab02Doll.myCDSlotActive = true;
                tab03Doll.myCDSlotActive = false;
                if (tab04Doll) tab04Doll.myCDSlotActive = false;
                break;
            case 3:
                tab01Doll.myCDSlotActive = false;
                tab02Doll.myCDSlotActive = false;
                tab03Doll.myCDSlotActive = true;
                if (tab04Doll) tab04Doll.myCDSlotActive = false;
                break;
            case 4:
                tab01Doll.myCDSlotActive = false;
                tab02Doll.myCDSlotActive = false;
                tab03Doll.myCDSlotActive = false;
                if (tab04Doll) tab04Doll.myCDSlotActive = true;
                break;
            default:
                Debug.Log("ERROR INSIDE : UI_CharacterDrawer_Slot > UpdateActiveSlots()");
                break;
        }
    }

    /// <summary>
    /// A locked tab's doll is skipped and keeps its current hidden state. Occupied dolls on
    /// unlocked tabs are hidden no matter which tab is becoming active, including the one about to
    /// be shown.
    /// </summary>
    void ResetDollsInSlots()
    {
        if (!isLockedOnTab01)
        {
            if (isOccupiedOnTab01)
            {
                tab01Doll.DollHiddenInCD(true);
            }
        }
        if (!isLockedOnTab02)
        {
            if (isOccupiedOnTab02)
            {
                tab02Doll.DollHiddenInCD(true);
            }
        }
        if (!isLockedOnTab03)
        {
            if (isOccupiedOnTab03)
            {
                tab03Doll.DollHiddenInCD(true);
            }
        }
        if (!isLockedOnTab04)
        {
            if (isOccupiedOnTab04)
            {
                tab04Doll.DollHiddenInCD(true);
            }
        }
        if (!isLockedOnTab05)
        {
            if (isOccupiedOnTab05)
            {
                tab05Doll.DollHiddenInCD(true);
            }
        }
        if (!isLockedOnTab06)
        {
            if (isOccupiedOnTab06)
            {
                tab06Doll.DollHiddenInCD(true);
            }
        }
        if (!isLockedOnTab07)
        {
            if (isOccupiedOnTab07)
            {
                tab07Doll.DollHiddenInCD(true);
            }
        }
    }
}
