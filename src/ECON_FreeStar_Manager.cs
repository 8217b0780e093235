/*
 * Runs the cycle of free collectible stars as one instance that survives scene loads. Each cycle
 * takes a star count from the frequency setting and the number of filled star meters, subtracts
 * the stars still on screen, draws that many distinct free slots out of seven at random, and
 * reveals them one at a time from a timed coroutine. StarAvailability is the shared record of
 * which slots may be drawn: a slot is marked taken when its star is shown and freed again through
 * ReturnStarToStarMeter. UpdateFreeStarManager starts a new cycle and cancels any reveals still
 * pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ECON_FreeStar_Manager : MonoBehaviour
{
    /// <summary>
    /// Picks the count table in CalcuateNumberOfFreeStarsToActivate: "Low", "Medium" or "High"; any
    /// other value gets the same counts as "Medium".
    /// </summary>
    public string FreeStarFrequency;
    /// <summary>
    /// Seconds waited before each star is revealed; Start replaces 0 with 10.
    /// </summary>
    public float FreeStarInterval;

    [Header("Reference to Free Stars")]
    public ECON_StarGameObject Star01;
    public ECON_StarGameObject Star02;
    public ECON_StarGameObject Star03;
    public ECON_StarGameObject Star04;
    public ECON_StarGameObject Star05;
    public ECON_StarGameObject Star06;
    public ECON_StarGameObject Star07;

    [Header("Counters")]
    public int nextStar;
    public int currentStarsShown;
    public int totalFreeStarsActivated;

    [Header("Frequency counters")]
    public int starMeterCounter;
    public int freeStarsBeforeNextStarMeter;
    public int freeStarsAvailable;
    public int freeStarsSinceStarMeterFilled;
    private float randomInterval;
    /// <summary>
    /// Keys 1 to 7, one per star slot, where true means the slot may be drawn;
    /// DetermineWhichFreeStarsToActivate walks keys 1 to Count, so the keys must stay contiguous
    /// from 1.
    /// </summary>
    public Dictionary<int, bool> StarAvailability;
    /// <summary>
    /// Rebuilt each cycle with seven entries; only the first numberOfFreeStarsToDisplay hold star
    /// indexes and the rest stay 0.
    /// </summary>
    public List<int> StarsToActicate;
    /// <summary>
    /// Stars still to reveal this cycle, computed as numberOfFreeStarsThisCycle minus
    /// numberOfFreeStarsOnScreen; zero or below reveals nothing.
    /// </summary>
    public int numberOfFreeStarsToDisplay;
    public int numberOfFreeStarsThisCycle;
    /// <summary>
    /// Raised by each reveal and lowered by each ReturnStarToStarMeter call.
    /// </summary>
    public int numberOfFreeStarsOnScreen;

    public static ECON_FreeStar_Manager instance;

    /// <summary>
    /// Fills the availability table at construction, so every slot is free before Awake and Start
    /// run.
    /// </summary>
    public ECON_FreeStar_Manager()
    {
        StarAvailability = new Dictionary<int, bool>()
        {
            { 1, true },
            { 2, true },
            { 3, true },
            { 4, true },
            { 5, true },
            { 6, true },
            { 7, true }
        };
    }



    void Awake()
    {
        // The first manager becomes instance and survives scene loads; any later copy destroys
        // itself.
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

    private void Start()
    {
        // The count must be set before slots are chosen, because the choosing loop runs
        // numberOfFreeStarsToDisplay times.
        CalcuateNumberOfFreeStarsToActivate();
        DetermineWhichFreeStarsToActivate();

        if(FreeStarInterval == 0)
        {
            FreeStarInterval = 10;
        }
        StartCoroutine(DisplayFreeStars(StarsToActicate));
    }

    /// <summary>
    /// Waits FreeStarInterval before each reveal, so with an interval of 10 and three stars they
    /// appear at 10, 20 and 30 seconds. A slot is marked taken only when its star is actually
    /// shown, so stars whose wait is cut short by StopAllCoroutines remain drawable.
    /// </summary>
    IEnumerator DisplayFreeStars(List<int> starIndexes)
    {
        for (int i = 0; i < numberOfFreeStarsToDisplay; i++)
        {
            yield return new WaitForSeconds(FreeStarInterval );
            switch (starIndexes[i])
            {
                case 1:
                    Star01.ActivateStar();
                    StarAvailability[1] = false;
                    break;

                case 2:
                    Star02.ActivateStar();
                    StarAvailability[2] = false;
                    break;

                case 3:
                    Star03.ActivateStar();
                    StarAvailability[3] = false;
                    break;

                case 4:
                    Star04.ActivateStar();
                    StarAvailability[4] = false;
                    break;

                case 5:
                    Star05.ActivateStar();
                    StarAvailability[5] = false;
                    break;

                case 6:
                    Star06.ActivateStar();
                    StarAvailability[6] = false;
                    break;

                case 7:
                    Star07.ActivateStar();
                    StarAvailability[7] = false;
                    break;
            }
            numberOfFreeStarsOnScreen++;
        }
    }

    public void UpdateFreeStarManager()
    {
        // Past counter 2, the Medium and High tables drop to their lowest per-cycle count.
        starMeterCounter++;
        freeStarsSinceStarMeterFilled = 0;

        CalcuateNumberOfFreeStarsToActivate();
        DetermineWhichFreeStarsToActivate();

        // The previous reveal coroutine is stopped before the new one starts, so two cycles never
        // reveal stars at the same time.
        StopAllCoroutines();
        StartCoroutine(DisplayFreeStars(StarsToActicate));

    }

    /// <summary>
    /// Reads the cycle size from FreeStarFrequency and starMeterCounter: Medium gives 4, then 3, 3,
    /// and 2 from counter 3 onward, while Low gives 2 at every counter. Stars already on screen
    /// count against it, so Medium at counter 1 with one star still showing leaves 3 - 1 = 2 to
    /// display.
    /// </summary>
    public void CalcuateNumberOfFreeStarsToActivate()
    {
        switch (FreeStarFrequency)
        {
            case "Low":
                switch (starMeterCounter)
                {
                    case 0:
                        numberOfFreeStarsThisCycle = 2;
                        break;

                    case 1:
                        numberOfFreeStarsThisCycle = 2;
                        break;

                    case 2:
                        numberOfFreeStarsThisCycle = 2;
                        break;

                    default:
                        numberOfFreeStarsThisCycle = 2;
                        break;
                }
                break;

            case "Medium":
                switch (starMeterCounter)
                {
                    case 0:
                        numberOfFreeStarsThisCycle = 4;
                        break;

                    case 1:
                        numberOfFreeStarsThisCycle = 3;
                        break;

                    case 2:
                        numberOfFreeStarsThisCycle = 3;
                        break;

                    default:
                        numberOfFreeStarsThisCycle = 2;
                        break;
                }
                break;

            case "High":
                switch (starMeterCounter)
                {
                    case 0:
                        numberOfFreeStarsThisCycle = 5;
                        break;

                    case 1:
                        numberOfFreeStarsThisCycle = 4;
                        break;

                    case 2:
                        numberOfFreeStarsThisCycle = 4;
                        break;

                    default:
                        numberOfFreeStarsThisCycle = 3;
                        break;
                }
                break;

            default:
                switch (starMeterCounter)
                {
                    case 0:
                        numberOfFreeStarsThisCycle = 4;
                        break;

                    case 1:
                        numberOfFreeStarsThisCycle = 3;
                        break;

                    case 2:
                        numberOfFreeStarsThisCycle = 3;
                        break;

                    default:
                        numberOfFreeStarsThisCycle = 2;
                        break;
                }
                break;
        }
        numberOfFreeStarsToDisplay = (numberOfFreeStarsThisCycle - numberOfFreeStarsOnScreen);
    }

    /// <summary>
    /// Lists the free slots, then draws numberOfFreeStarsToDisplay of them without repeats:
    /// Random.Range with int arguments excludes its upper bound, so each draw is a valid list
    /// index, and each drawn slot is removed before the next draw. With slots 2, 5 and 6 free and
    /// two to show, a first draw of 5 leaves only 2 and 6 for the second.
    /// </summary>
    public void DetermineWhichFreeStarsToActivate()
    {
        List<int> StarsAvailable = new List<int>();
        for (int i = 1; i <= StarAvailability.Count; i++)
        {
            if (StarAvailability[i] == true)
            {
                StarsAvailable.Add(i);
            }
        }

        // A fresh list, so no entries from the previous cycle are reused.
        StarsToActicate = new List<int>() { 0, 0, 0, 0, 0, 0, 0 };

        for (int i = 0; i < numberOfFreeStarsToDisplay; i++)
        {
            StarsToActicate[i] = StarsAvailable[Random.Range(0, StarsAvailable.Count)];
            StarsAvailable.Remove(StarsToActicate[i]);
        }
    }

    /// <summary>
    /// Switches only the click colliders of all seven stars; visibility and availability stay as
    /// they are.
    /// </summary>
    public void ActivateAllStars()
    {
        Star01.EnableMyCollider();
        Star02.EnableMyCollider();
        Star03.EnableMyCollider();
        Star04.EnableMyCollider();
        Star05.EnableMyCollider();
        Star06.EnableMyCollider();
        Star07.EnableMyCollider();
    }
    /// <summary>
    /// Counterpart of ActivateAllStars, turning the seven colliders off.
    /// </summary>
    public void DeactivateAllStars()
    {
        Star01.DisableMyCollider();
        Star02.DisableMyCollider();
        Star03.DisableMyCollider();
        Star04.DisableMyCollider();
        Star05.DisableMyCollider();
        Star06.DisableMyCollider();
        Star07.DisableMyCollider();
    }
    /// <summary>
    /// Called when a star is collected: lowers the on-screen count and frees the slot named by the
    /// star's GameObject name, "Star_01" to "Star_07". Any other name still lowers the count but
    /// frees no slot.
    /// </summary>
    public void ReturnStarToStarMeter(string starName)
    {
        numberOfFreeStarsOnScreen--;
        switch(starName)
        {
            case "Star_01":
                StarAvailability[1] = true;
                break;

            case "Star_02":
                StarAvailability[2] = true;
                break;

            case "Star_03":
                StarAvailability[3] = true;
                break;

            case "Star_04":
                StarAvailability[4] = true;
                break;

            case "Star_05":
                StarAvailability[5] = true;
                break;

            case "Star_06":
                StarAvailability[6] = true;
                break;

            case "Star_07":
                StarAvailability[7] = true;
                break;

            default:
                break;
        }
    }

}
