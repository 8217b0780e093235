/*
 * Spawns three random food or drink props onto tray points when one of the two Generate methods is
 * called. Each Generate method first runs its Select method, which writes three indexes into the
 * NextCostume fields, then reads those fields to clone prefabs at tray slots 0 to 2. It registers
 * the clones in PERSIST_PROPS.instance.allProps, parents them under propsParent, and plays effects
 * and a star. Both lists share one five-slot history of recent indexes that lasts across calls, so
 * a new pick avoids the last five picks of either kind, or as many as the list can spare.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Steal Food Items from here

public class SCHOOL_VendingMachineController : MonoBehaviour
{
    //REFERENCES TO COMPONENTS
    [Header("References to Components")]
    public UI_Star_Meter myStarMeter;
    /// <summary>
    /// Both this and the star meter are overwritten in Start with the PERSISTENCE instance's
    /// objects, so values set in the Inspector here do not last into play.
    /// </summary>
    public Transform propsParent;
    /// <summary>
    /// myPE01 plays for the food trays and myPE02 for the drink trays; mySE plays for both.
    /// </summary>
    public ParticleSystem myPE01;
    public ParticleSystem myPE02;
    public AudioSource mySE;

    //GAME OBJECTS TO USE INSIDE THE VENDING MACHINE
    //Game Objects that need to be cloned into the machine
    [Header("Food Items to be cloned")]
    public List<GameObject> foodList;
    /// <summary>
    /// Entries are cloned with Instantiate, so the prefabs themselves stay in the lists and are
    /// reused on every call.
    /// </summary>
    public List<GameObject> drinksList;

    //GAME OBJECTS TO USE FOR THE FOOD TRAYS
    //These are the positions (indexed) for where these props need to be instantiated
    [Header("Garment Bags")]
    public List<GameObject> foodTrayPositions01;
    /// <summary>
    /// Each tray list needs at least three entries: slots 0, 1 and 2 receive the three clones, and
    /// slot 1 is also where the star starts from.
    /// </summary>
    public List<GameObject> foodTrayPositions02;

    //These are the food items; they are tracked in game session data
    private GameObject foodItem01;
    /// <summary>
    /// Only the latest batch is held here; each Generate call overwrites all three, while the
    /// lasting record of every clone is kept in allProps.
    /// </summary>
    private GameObject foodItem02;
    private GameObject foodItem03;

    //Indexes that refer to random items from our Props lists
    private int NextCostume01 = 0;
    /// <summary>
    /// Written by the Select methods and read straight after by the Generate methods; they carry no
    /// meaning between calls.
    /// </summary>
    private int NextCostume02 = 0;
    private int NextCostume03 = 0;

    //FLAG THE LAST INDEX
    public Dictionary<int, int> LastFiveCostumes = new Dictionary<int, int>
    {
        { 1, 1000 },
        { 2, 1000 },
        { 3, 1000 },
        { 4, 1000 },
        { 5, 1000 }
    };

    void Start()
	{
        // Reads the singleton's star meter and props parent, so every scene's machine feeds the
        // same persistent objects.
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        propsParent = PERSISTENCE.instance.PropsParent;
    }

    //select 3 new random items from the list
    //Make sure the items are not the last 5 items
    //store the random items in the last 5 items list
    public void SelectNextFoodItemsFromList01()
    {
        //First Food Item
        NextCostume01 = Random.Range(0, foodList.Count);
        // Retries until the index matches none of the five history slots; slot k counts only while
        // the list holds more than k items, so one index is always left. The slots start at 1000,
        // which no index of a shorter list can equal, so early calls only avoid picks already
        // made.
        while ((NextCostume01 == LastFiveCostumes[1] && foodList.Count > 1) || (NextCostume01 == LastFiveCostumes[2] && foodList.Count > 2) || (NextCostume01 == LastFiveCostumes[3] && foodList.Count > 3) || (NextCostume01 == LastFiveCostumes[4] && foodList.Count > 4) || (NextCostume01 == LastFiveCostumes[5] && foodList.Count > 5))
        {
            NextCostume01 = Random.Range(0, foodList.Count);
        }
        // Shifts the history down one slot, dropping slot 5, and stores the new pick in slot 1.
        // Example: history {4,9,2,7,1000} with pick 5 becomes {5,4,9,2,7}.
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume01;

        //Second Food Item
        NextCostume02 = Random.Range(0, foodList.Count);
        // Slot 1 now holds the first pick, so the second pick can never repeat it within this
        // call unless the list holds a single item.
        while ((NextCostume02 == LastFiveCostumes[1] && foodList.Count > 1) || (NextCostume02 == LastFiveCostumes[2] && foodList.Count > 2) || (NextCostume02 == LastFiveCostumes[3] && foodList.Count > 3) || (NextCostume02 == LastFiveCostumes[4] && foodList.Count > 4) || (NextCostume02 == LastFiveCostumes[5] && foodList.Count > 5))
        {
            NextCostume02 = Random.Range(0, foodList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume02;

        //Third Food Item
        NextCostume03 = Random.Range(0, foodList.Count);
        // After three picks, slots 1 to 3 hold this call's items and slots 4 and 5 hold the
        // previous call's last two, so the next call avoids all five on a list of more than five.
        while ((NextCostume03 == LastFiveCostumes[1] && foodList.Count > 1) || (NextCostume03 == LastFiveCostumes[2] && foodList.Count > 2) || (NextCostume03 == LastFiveCostumes[3] && foodList.Count > 3) || (NextCostume03 == LastFiveCostumes[4] && foodList.Count > 4) || (NextCostume03 == LastFiveCostumes[5] && foodList.Count > 5))
        {
            NextCostume03 = Random.Range(0, foodList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume03;
    }

    /// <summary>
    /// Drink version of the same selection. It writes the same NextCostume fields and the same
    /// history dictionary as the food version, so a drink index is rejected when a food with that
    /// index was picked recently.
    /// </summary>
    public void SelectNextFoodItemsFromList02()
    {
        //First Drink Item
        NextCostume01 = Random.Range(0, drinksList.Count);
        while ((NextCostume01 == LastFiveCostumes[1] && drinksList.Count > 1) || (NextCostume01 == LastFiveCostumes[2] && drinksList.Count > 2) || (NextCostume01 == LastFiveCostumes[3] && drinksList.Count > 3) || (NextCostume01 == LastFiveCostumes[4] && drinksList.Count > 4) || (NextCostume01 == LastFiveCostumes[5] && drinksList.Count > 5))
        {
            NextCostume01 = Random.Range(0, drinksList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume01;

        //Second Drink Item
        NextCostume02 = Random.Range(0, drinksList.Count);
        while ((NextCostume02 == LastFiveCostumes[1] && drinksList.Count > 1) || (NextCostume02 == LastFiveCostumes[2] && drinksList.Count > 2) || (NextCostume02 == LastFiveCostumes[3] && drinksList.Count > 3) || (NextCostume02 == LastFiveCostumes[4] && drinksList.Count > 4) || (NextCostume02 == LastFiveCostumes[5] && drinksList.Count > 5))
        {
            NextCostume02 = Random.Range(0, drinksList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume02;

        //Third Drink Item
        NextCostume03 = Random.Range(0, drinksList.Count);
        while ((NextCostume03 == LastFiveCostumes[1] && drinksList.Count > 1) || (NextCostume03 == LastFiveCostumes[2] && drinksList.Count > 2) || (NextCostume03 == LastFiveCostumes[3] && drinksList.Count > 3) || (NextCostume03 == LastFiveCostumes[4] && drinksList.Count > 4) || (NextCostume03 == LastFiveCostumes[5] && drinksList.Count > 5))
        {
            NextCostume03 = Random.Range(0, drinksList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume03;
    }

    /// <summary>
    /// Select must run before the Instantiate calls, because the clones are taken from the
    /// NextCostume indexes it writes.
    /// </summary>
    public void GenerateFoodItemsFromList01()
    {
        //NEW ITEMS: pick the indexes of the items to clone
        SelectNextFoodItemsFromList01();
        //Clone the new Props here
        foodItem01 = Instantiate(foodList[NextCostume01], foodTrayPositions01[0].transform.position, Quaternion.identity);
        foodItem02 = Instantiate(foodList[NextCostume02], foodTrayPositions01[1].transform.position, Quaternion.identity);
        foodItem03 = Instantiate(foodList[NextCostume03], foodTrayPositions01[2].transform.position, Quaternion.identity);
        //Store the new Props in our Game Session Data so we can track them
        PERSIST_PROPS.instance.allProps.Add(foodItem01);
        // Each clone is added to the persistent props list as it is made, so a later batch
        // overwriting the foodItem fields does not lose track of earlier clones.
        PERSIST_PROPS.instance.allProps.Add(foodItem02);
        PERSIST_PROPS.instance.allProps.Add(foodItem03);
        foodItem01.transform.parent = propsParent;
        foodItem02.transform.parent = propsParent;
        foodItem03.transform.parent = propsParent;

        myPE01.Play();
        mySE.Play();
        // The middle tray slot's transform is passed as the star's world-space origin.
        myStarMeter.AddStarToMeterFromWorldSpace(foodTrayPositions01[1].transform);
    }

    /// <summary>
    /// Same flow as the food version, but it uses drinksList, the second tray set and myPE02.
    /// </summary>
    public void GenerateFoodItemsFromList02()
    {
        //NEW ITEMS: pick the indexes of the items to clone
        SelectNextFoodItemsFromList02();
        //Clone the new Props here
        foodItem01 = Instantiate(drinksList[NextCostume01], foodTrayPositions02[0].transform.position, Quaternion.identity);
        foodItem02 = Instantiate(drinksList[NextCostume02], foodTrayPositions02[1].transform.position, Quaternion.identity);
        foodItem03 = Instantiate(drinksList[NextCostume03], foodTrayPositions02[2].transform.position, Quaternion.identity);
        //Store the new Props in our Game Session Data so we can track them
        PERSIST_PROPS.instance.allProps.Add(foodItem01);
        PERSIST_PROPS.instance.allProps.Add(foodItem02);
        PERSIST_PROPS.instance.allProps.Add(foodItem03);
        foodItem01.transform.parent = propsParent;
        foodItem02.transform.parent = propsParent;
        foodItem03.transform.parent = propsParent;

        myPE02.Play();
        mySE.Play();
        myStarMeter.AddStarToMeterFromWorldSpace(foodTrayPositions02[1].transform);
    }
}
