/*
 * Controls how the doll's body looks. It chooses the main body sprite based on whether a costume
 * is worn and whether the doll is seated, shows or hides a separate fur layer and a cape layer,
 * and tells both arms to match. Start sets the first look using the parent Doll_Controller's
 * OnChair flag. DollHasBeenSeated applies the same choice again when the seating changes, and
 * ChangeBodyOutfit and RemoveBodyOutfit switch the costume with particle effects. Costume sprites,
 * cape sprites and the fur and cape flags all come from arrays on PERSISTENCE.instance that share
 * one costume index, so every array needs an entry at each index used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;


public class Doll_Body : MonoBehaviour
{   

    // --|  Declaration of variables and array  |-- //
    public bool isShowingFur;
    public bool isWearingCape;
    public bool isStandingOnFloor;
    public float floorYposition;
    public bool oneCheckBool;
    public bool isSitting;
    public bool isWearingCostume;
    public bool overBody;
    public bool trolleyCollision;

    [Header("Reference to Components")]
    public SpriteRenderer mySpriteRenderer;
    public ParticleSystem myParticleSystem;
    public AudioSource myAudioSource;
    public Doll_Controller myDollController;

    [Header("Reference to Arms and Head")]
    public GameObject myLeftArm;
    public GameObject myRightArm;
    public GameObject myHead;
    
    [Header("Doll's Fur")]
    public SpriteRenderer myBodySpriteRenderer;
    public Sprite bodyFurStanding;
    public Sprite bodyFurSitting;
    

    [Header("Cape Component")]
    public SpriteRenderer myCapeSpriteRenderer;


    [Header("Outfit Index")]
    public int currentOutfitIndex;

    // Start is called before the first frame update
    void Start()
    {
        // IS IT SITTING?
        isSitting = GetComponentInParent<Doll_Controller>().OnChair;

        // Start sets only the main sprite and the arms. The fur layer and cape renderer keep
        // whatever the scene gave them.
        if(isWearingCostume == true)
        {
            if (isSitting == false)
            {
                mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForStandingOutfit[currentOutfitIndex];
            }
            else if (isSitting == true)
            {
                mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForSittingOutfit[currentOutfitIndex];
            }

            // Costumed arms are updated through a Doll_Sleeve found among each arm's children,
            // while the uncostumed branch calls Doll_Arm on the arm object itself.
            myLeftArm.GetComponentInChildren<Doll_Sleeve>().ChangeArmOutfit(currentOutfitIndex);
            myRightArm.GetComponentInChildren<Doll_Sleeve>().ChangeArmOutfit(currentOutfitIndex);
            oneCheckBool = false;
        }

        else if(isWearingCostume == false)
        {
            if (isSitting == false)
            {
                mySpriteRenderer.sprite = bodyFurStanding;
                isWearingCostume = false;
            }
            else if (isSitting == true)
            {
                mySpriteRenderer.sprite = bodyFurSitting;
                isWearingCostume = false; 
            }

            myLeftArm.GetComponent<Doll_Arm>().RemoveArmOutfit();
            myRightArm.GetComponent<Doll_Arm>().RemoveArmOutfit();
        }
    }

    

    /// <summary>
    /// Takes the new seating state, clears isStandingOnFloor and applies the sitting or standing
    /// version of what is already worn, with no effects and no change to the cape. For example,
    /// with costume 2 worn and hasBeenSeated true, the main sprite becomes
    /// OutfitListForSittingOutfit[2], and the fur layer shows bodyFurSitting only if isShowingFur
    /// is set.
    /// </summary>
    public void DollHasBeenSeated(bool hasBeenSeated)
    {
        isSitting = hasBeenSeated;
        isStandingOnFloor = false;

        if(isWearingCostume == true)
        {
            if (isSitting == true)
            {
                if (isShowingFur == true)
                {
                    myBodySpriteRenderer.enabled = true;
                    myBodySpriteRenderer.sprite = bodyFurSitting;
                }
                else
                {
                    myBodySpriteRenderer.enabled = false;
                }

                mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForSittingOutfit[currentOutfitIndex];
            }
            else
            {
                if (isShowingFur == true)
                {
                    myBodySpriteRenderer.enabled = true;
                    myBodySpriteRenderer.sprite = bodyFurStanding;
                }
                else
                {
                    myBodySpriteRenderer.enabled = false;
                }

                mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForStandingOutfit[currentOutfitIndex];
            }

            myLeftArm.GetComponentInChildren<Doll_Sleeve>().ChangeArmOutfit(currentOutfitIndex);
            myRightArm.GetComponentInChildren<Doll_Sleeve>().ChangeArmOutfit(currentOutfitIndex);
        }
        else if (isWearingCostume == false)
        {
            // Without a costume, the main renderer shows the fur sprite itself and the separate
            // fur layer is left as it was.
            if (isSitting == true)
            {
                mySpriteRenderer.sprite = bodyFurSitting;
            }
            else
            {
                mySpriteRenderer.sprite = bodyFurStanding;
            }
            myLeftArm.GetComponent<Doll_Arm>().RemoveArmOutfit();
            myRightArm.GetComponent<Doll_Arm>().RemoveArmOutfit();
        }
    }
    

    /// <summary>
    /// Only the Costume and Trolley tags matter. The flags are plain booleans, not counts, so the
    /// exit of any one matching collider clears them.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if(otherCollider.tag == "Costume")
        {
            overBody = true;
        }
        else if (otherCollider.tag == "Trolley")
        {
            trolleyCollision = true;
        }
    }
    private void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (otherCollider.tag == "Costume")
        {
            overBody = false;
        }
        else if(otherCollider.tag == "Trolley")
        {
            trolleyCollision = false;
        }
    }

    /// <summary>
    /// Plays the particle effect and sound and calls the head's JustEaten. It then loads the fur
    /// and cape flags for toCostumeIndex, which must be in range for all five PERSISTENCE arrays
    /// used below.
    /// </summary>
    public void ChangeBodyOutfit(int toCostumeIndex)
    {
        myParticleSystem.Play();
        myAudioSource.Play();
        myHead.GetComponent<Doll_Head>().JustEaten();

        isShowingFur = PERSISTENCE.instance.showingFurBehindCostumes[toCostumeIndex];
        isWearingCape = PERSISTENCE.instance.wearingCapeWithCostume[toCostumeIndex];
        isWearingCostume = true;

        if(isWearingCape == true)
        {
            myCapeSpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForCapes[toCostumeIndex];
        }
        else
        {
            // The cape is cleared for costumes without one, so the previous costume's cape does
            // not stay visible.
            myCapeSpriteRenderer.sprite = null;
        }

        if (isSitting == false)
        {
            if(isShowingFur == true)
            {
                myBodySpriteRenderer.enabled = true;
                myBodySpriteRenderer.sprite = bodyFurStanding;
            }
            else
            {
                myBodySpriteRenderer.enabled = false;
            }

            mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForStandingOutfit[toCostumeIndex];

            // The index is stored inside each seating branch, before the sleeves read it below.
            currentOutfitIndex = toCostumeIndex;
        }
        else if (isSitting == true)
        {
            if (isShowingFur == true)
            {
                myBodySpriteRenderer.enabled = true;
                myBodySpriteRenderer.sprite = bodyFurSitting;
            }
            else
            {
                myBodySpriteRenderer.enabled = false;
            }

            mySpriteRenderer.sprite = PERSISTENCE.instance.OutfitListForSittingOutfit[toCostumeIndex];

            currentOutfitIndex = toCostumeIndex;
        }

        myLeftArm.GetComponentInChildren<Doll_Sleeve>().ChangeArmOutfit(currentOutfitIndex);
        myRightArm.GetComponentInChildren<Doll_Sleeve>().ChangeArmOutfit(currentOutfitIndex);
    }

    /// <summary>
    /// Unlike ChangeBodyOutfit, plays no sound. It turns the fur layer back on in case a costume
    /// had hidden it, and leaves currentOutfitIndex unchanged.
    /// </summary>
    public void RemoveBodyOutfit()
    {
        myParticleSystem.Play();
        isWearingCostume = false;
        myCapeSpriteRenderer.sprite = null;
        myBodySpriteRenderer.enabled = true;

        if (isSitting == false)
        {
            mySpriteRenderer.sprite = bodyFurStanding;
        }
        else if (isSitting == true)
        {
            mySpriteRenderer.sprite = bodyFurSitting;
        }

        myLeftArm.GetComponent<Doll_Arm>().RemoveArmOutfit();
        myRightArm.GetComponent<Doll_Arm>().RemoveArmOutfit();
    }



    
}
