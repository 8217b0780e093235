using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SCHOOL_CostumeController : MonoBehaviour
{
    [Header("References to Components")]
    public UI_Star_Meter myStarMeter;
    public Transform propsParent;
    public ParticleSystem myPE01;
    public AudioSource mySE;

    [Header("Costumes to be cloned")]
    public List<GameObject> costumeList;

    //The Garment Bags that are currently placed in each school
    [Header("Garment Bags")]
    public List<GameObject> garmentBags01;

    private GameObject newCostume01, newCostume02, newCostume03;
    private int NextCostume01, NextCostume02, NextCostume03;

    //Records the Index of the last 5 costumes that were selected
    public Dictionary<int, int> LastFiveCostumes = new Dictionary<int, int>
        {
            { 1, 1000 }, { 2, 1000 }, { 3, 1000 }, { 4, 1000 }, { 5, 1000 }
        };


    // Start is called before the first frame update
    void Start()
    {
        //Getting references from the PERSISTENCE
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        propsParent = PERSISTENCE.instance.PropsParent;
    }

    public void SelectNextCostume()
    {
        //Randomly select three costumes from the list
        //A history slot counts only while the list holds more costumes than its number, so one costume is always left
        NextCostume01 = Random.Range(0, costumeList.Count);
        while ((NextCostume01 == LastFiveCostumes[1] && costumeList.Count > 1) ||
            (NextCostume01 == LastFiveCostumes[2] && costumeList.Count > 2) ||
            (NextCostume01 == LastFiveCostumes[3] && costumeList.Count > 3) ||
            (NextCostume01 == LastFiveCostumes[4] && costumeList.Count > 4) ||
            (NextCostume01 == LastFiveCostumes[5] && costumeList.Count > 5))
        {
            NextCostume01 = Random.Range(0, costumeList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume01;


        NextCostume02 = Random.Range(0, costumeList.Count);
        while ((NextCostume02 == LastFiveCostumes[1] && costumeList.Count > 1) ||
            (NextCostume02 == LastFiveCostumes[2] && costumeList.Count > 2) ||
            (NextCostume02 == LastFiveCostumes[3] && costumeList.Count > 3) ||
            (NextCostume02 == LastFiveCostumes[4] && costumeList.Count > 4) ||
            (NextCostume02 == LastFiveCostumes[5] && costumeList.Count > 5))
        {
            NextCostume02 = Random.Range(0, costumeList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume02;


        NextCostume03 = Random.Range(0, costumeList.Count);
        while ((NextCostume03 == LastFiveCostumes[1] && costumeList.Count > 1) ||
            (NextCostume03 == LastFiveCostumes[2] && costumeList.Count > 2) ||
            (NextCostume03 == LastFiveCostumes[3] && costumeList.Count > 3) ||
            (NextCostume03 == LastFiveCostumes[4] && costumeList.Count > 4) ||
            (NextCostume03 == LastFiveCostumes[5] && costumeList.Count > 5))
        {
            NextCostume03 = Random.Range(0, costumeList.Count);
        }
        LastFiveCostumes[5] = LastFiveCostumes[4];
        LastFiveCostumes[4] = LastFiveCostumes[3];
        LastFiveCostumes[3] = LastFiveCostumes[2];
        LastFiveCostumes[2] = LastFiveCostumes[1];
        LastFiveCostumes[1] = NextCostume03;
    }

    public void GenerateCostumes()
    {
        SelectNextCostume();

        //Clone Costume01 on top of Bag01, Costume02 on top of Bag02,  Costume03 on top of Bag03
        newCostume01 = Instantiate(costumeList[NextCostume01], garmentBags01[0].transform.position, Quaternion.identity);
        newCostume02 = Instantiate(costumeList[NextCostume02], garmentBags01[1].transform.position, Quaternion.identity);
        newCostume03 = Instantiate(costumeList[NextCostume03], garmentBags01[2].transform.position, Quaternion.identity);

        //Adding all props to the list in persistence for easy handling
        PERSIST_PROPS.instance.allProps.Add(newCostume01);
        PERSIST_PROPS.instance.allProps.Add(newCostume02);
        PERSIST_PROPS.instance.allProps.Add(newCostume03);

        //Set the new props as child of the prop parent
        newCostume01.transform.parent = propsParent;
        newCostume02.transform.parent = propsParent;
        newCostume03.transform.parent = propsParent;


        //Play FX and SE
        myPE01.Play();
        mySE.Play();

        //Display the animated "+1" Star icon in the middle costume position
        myStarMeter.AddStarToMeterFromWorldSpace(garmentBags01[1].transform);


    }







}
