/*
 * Drives a draggable costume prop that swaps outfits with a doll. Trigger callbacks record which
 * doll body the prop overlaps and that doll's outfit index. When a touch ends over a doll, the
 * doll takes this prop's outfit and the prop takes the doll's old one, turning crumpled if set to,
 * then dropping beside the doll if it is standing. Sprites and crumple colours come from lists on
 * PERSISTENCE.instance indexed by costumeOutfitIndex, so that index must stay within those lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prop_Costume : MonoBehaviour
{

    [Header("Costume Information")]


    public int costumeOutfitIndex;
    public bool inGarmentBag;
    public bool isFolded = true;
    public bool costumeCrumples;
    public bool touchingADoll;

    public bool isStacked;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public Rigidbody2D myRigidbody2D;
    public Prop_Controller myPropController;
    public Prop_Stackable myPropStack;
    public BoxCollider2D MyBoxCollider2D;

    [Header("Doll Collision Information")]


    public int dollOutfitIndex;
    public bool dollIsStanding;
    public float dollFloorY;

    public Collider2D colliderOnDoll;

    [Header("Outfit Lists")]
    [Header("Crumpled Outfit Settings")]
    public Color crumpledOutfitColor;


    void Awake()
    {
        // Fetched in Awake because Start resizes this collider, and Awake runs before Start.
        MyBoxCollider2D = GetComponent<BoxCollider2D>();
    }

    // Use this for initialization
    void Start()
    {
        if (!inGarmentBag)
        {
            mySpriteRenderer.sprite = PERSISTENCE.instance.foldedOutfitList[costumeOutfitIndex];
            // Folded costumes use a short 1.4 by 0.7 box; a costume in a garment bag gets a tall
            // 1.4 by 2.6 box.
            MyBoxCollider2D.size = new Vector2(1.4f, 0.7f);
        }
        else if (inGarmentBag)
        {
            MyBoxCollider2D.size = new Vector2(1.4f, 2.6f);
        }

    }

    public void OnTouchBegan()
    {
        // The unfolded sprite is shown only when no prop is stacked on this one, yet the collider
        // is shrunk to the folded size either way.
        if (!myPropStack.hasStackedProp)
        {
            mySpriteRenderer.sprite = PERSISTENCE.instance.unfoldedOutfitList[costumeOutfitIndex];
            mySpriteRenderer.color = Color.white;
        }
            MyBoxCollider2D.size = new Vector2(1.4f, 0.7f);
       
    }

    public void OnTouchEnded()
    {

        if (!touchingADoll)
        {
            // Without a doll underneath, the prop goes back to its folded sprite, or to the
            // crumpled sprite tinted with the stored crumple colour.
            if (isFolded)
            {
                mySpriteRenderer.sprite = PERSISTENCE.instance.foldedOutfitList[costumeOutfitIndex];
            }
            else
            {
                mySpriteRenderer.sprite = PERSISTENCE.instance.crumpledOutfitSprite;
                mySpriteRenderer.color = crumpledOutfitColor;
            }
        }
        else if (touchingADoll)
        {
            // The doll's index is read before ChangeBodyOutfit replaces it, so the two trade: with
            // this costume at 3 and the doll at 1, the doll wears 3 and this prop becomes 1.
            dollOutfitIndex = colliderOnDoll.GetComponent<Doll_Body>().currentOutfitIndex;
            colliderOnDoll.GetComponent<Doll_Body>().ChangeBodyOutfit(costumeOutfitIndex);
            dollIsStanding = colliderOnDoll.GetComponent<Doll_Body>().isStandingOnFloor;
            dollFloorY = colliderOnDoll.GetComponent<Doll_Body>().floorYposition;
            ChangeCostumeProp(dollOutfitIndex);
        }

    }


    void ChangeCostumeProp(int indexOfCostumeToSwitchTo)
    {
        //----Change the Sprite & prepare for further processing----//
        costumeOutfitIndex = indexOfCostumeToSwitchTo;

        if (costumeCrumples)
        {
            isFolded = false;
            mySpriteRenderer.sprite = PERSISTENCE.instance.crumpledOutfitSprite;
            // The tint is looked up by the new outfit index in a colour list that runs parallel to
            // the outfit sprites.
            crumpledOutfitColor = PERSISTENCE.instance.crumpledOutfitColors[indexOfCostumeToSwitchTo];
            crumpledOutfitColor.a = 1.0f; // Make sure that the alpha is 1.0;
            mySpriteRenderer.color = crumpledOutfitColor;
        }
        else
        {
            mySpriteRenderer.sprite = PERSISTENCE.instance.foldedOutfitList[costumeOutfitIndex];
        }
        // Make the prop jump out of the doll so that the player can ready such that the doll is standing and you've just ...
        // ... placed a new costume onto their body - so make the costume sit nicely on the floor like one would expect IRL.
        DropCostumeProp();
    }

    void DropCostumeProp()
    {
        // Only a standing doll moves the prop: it lands 2 units to the right at the doll's floor
        // height, keeping its z.
        if (dollIsStanding)
        {
            transform.position = new Vector3(transform.position.x + 2.0f, dollFloorY, transform.position.z);
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        if (otherCollider.tag == "DollBody")
        {
            touchingADoll = true;
            dollOutfitIndex = otherCollider.GetComponent<Doll_Body>().currentOutfitIndex;
            // Kept so OnTouchEnded can reach the doll's Doll_Body later; leaving the trigger only
            // clears touchingADoll, so this still points at the last doll.
            colliderOnDoll = otherCollider;
        }
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {

        if (otherCollider.tag == "DollBody")
        {
            touchingADoll = false;
        }

    }

    public void WashCostume()
    {
        // Restores the folded sprite with no tint and marks the costume folded, undoing a crumple.
        mySpriteRenderer.sprite = PERSISTENCE.instance.foldedOutfitList[costumeOutfitIndex];
        mySpriteRenderer.color = Color.white;
        isFolded = true;
    }

}
