/*
 * Keeps track of the glasses and beard worn on a doll's face and turns them with the doll when it
 * sleeps. On Awake it copies the species from the Doll_Controller above it and asks any accessory
 * already worn to position itself. When a worn accessory's collider leaves the face trigger, the
 * matching flag and reference are cleared, so later SleepyTime calls no longer touch it.
 * SleepyTime gives the bed direction and a rotated flag to each Prop_Accessory still referenced.
 */
using UnityEngine;

public class Doll_Face : MonoBehaviour
{

    public Doll_Controller.species dollSpecies;
    public bool dollIsSleeping;
    public ENV_Bed.bedDirection directionDollIsSleeping;
    public string dollSortingGroup;

    [Header("Accessory Information")]
    public bool isWearingGlasses;
    public bool isWearingBeard;
    public GameObject glassesOnHead;
    public GameObject beardOnHead;



    void Awake()
    {
        // GetComponentInParent also searches this object itself; with no Doll_Controller on it or
        // above it, reading thisDoll throws.
        dollSpecies = GetComponentInParent<Doll_Controller>().thisDoll;

        // Both the flag and the reference must be set; a flag left true with no object assigned is
        // skipped.
        if (isWearingGlasses && glassesOnHead)
        {
            glassesOnHead.GetComponent<Prop_Accessory>().PositionAccessory();
        }

        if (isWearingBeard && beardOnHead)
        {
            beardOnHead.GetComponent<Prop_Accessory>().PositionAccessory();
        }
    }

    private void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.gameObject.tag == "Accessory")
        {

        }
    }
    void OnTriggerExit2D(Collider2D otherCollider)
    {

        if (otherCollider.gameObject.tag == "Accessory")
        {
            // Glasses are checked first; an accessory that is neither worn item leaves both flags
            // unchanged.
            if (otherCollider.gameObject == glassesOnHead)
            {
                isWearingGlasses = false;
                glassesOnHead = null;
            }

            else if (otherCollider.gameObject == beardOnHead)
            {
                isWearingBeard = false;
                beardOnHead = null;
            }
        }
    }

    public void SleepyTime(bool isAsleep, ENV_Bed.bedDirection bedOrientation)
    {
        if (isAsleep)
        {
            dollIsSleeping = true;

            if (glassesOnHead != null)
            {
                glassesOnHead.GetComponent<Prop_Accessory>().isRotated = true;
                glassesOnHead.GetComponent<Prop_Accessory>().accessoryDirection = bedOrientation;
            }

            if (beardOnHead != null)
            {
                beardOnHead.GetComponent<Prop_Accessory>().isRotated = true;
                beardOnHead.GetComponent<Prop_Accessory>().accessoryDirection = bedOrientation;
            }

            // On waking, the stored direction and each accessory's direction keep their sleeping
            // values; only the rotated flags go back to false.
            directionDollIsSleeping = bedOrientation;
        }
        else if (!isAsleep)
        {
            dollIsSleeping = false;

            if (glassesOnHead != null)
            {
                glassesOnHead.GetComponent<Prop_Accessory>().isRotated = false;
            }

            if (beardOnHead != null)
            {
                beardOnHead.GetComponent<Prop_Accessory>().isRotated = false;
            }
        }
    }

}
