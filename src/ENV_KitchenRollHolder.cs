/*
 * Keeps one kitchen roll holder alive across scene loads, shows it only on the floor it belongs
 * to, and dispenses paper sheets as props until its roll runs out. Rolls tagged KitchenRoll that
 * enter or leave its trigger are told whether they are over the holder and whether it is empty,
 * and ReplaceKitchenRoll refills it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ENV_KitchenRollHolder : MonoBehaviour {

    public int sheetsRemaining;
    public bool empty;
    /// <summary>
    /// Read in Awake; this collider is switched by floor visibility and is separate from
    /// myCollider, which is handed to rolls.
    /// </summary>
    CircleCollider2D myCircleCollider2D;

    [Header("Sprites for Door")]
    public Sprite emptyRoll;
    public Sprite fullRoll;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public Collider2D myCollider;
    public Prop_KitchenPaper_Sheet mySheetOfKitchenPaper;

    public static ENV_KitchenRollHolder instance;
    /// <summary>
    /// Build index of the scene where the holder is shown, 1 or 2.
    /// </summary>
    public int holderIsOnLevel = 1;

    void OnEnable()
    {
        //Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable()
    {
        //Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled.
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void Awake()
    {
        myCircleCollider2D = GetComponent<CircleCollider2D>();
        // The first holder becomes instance and survives scene loads; any later copy destroys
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

    /// <summary>
    /// In build index 1 or 2, a holder belonging to that floor is shown at full scale with its
    /// collider on, and one belonging to the other floor is shrunk to zero scale with its collider
    /// off, so it can be neither seen nor touched. Other scenes leave it unchanged.
    /// </summary>
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if(holderIsOnLevel == 1)
            {
                this.gameObject.transform.localScale = new Vector3(1, 1, 1);
                myCircleCollider2D.enabled = true;
            }
            else if (holderIsOnLevel == 2)
            {
                this.gameObject.transform.localScale = new Vector3(0, 0, 0);
                myCircleCollider2D.enabled = false;
            }
        }

        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (holderIsOnLevel == 2)
            {
                this.gameObject.transform.localScale = new Vector3(1, 1, 1);
                myCircleCollider2D.enabled = true;
            }
            else if (holderIsOnLevel == 1)
            {
                this.gameObject.transform.localScale = new Vector3(0, 0, 0);
                myCircleCollider2D.enabled = false;
            }
        }
    }



    /// <summary>
    /// Each call spawns one sheet at the holder, parented under and registered with PERSIST_PROPS.
    /// The call that brings the count to 0 also sets the empty flag and sprite, so starting from
    /// 10, the tenth call empties the roll.
    /// </summary>
    public void DispenseSheetOfToiletPaper()
{
    sheetsRemaining--;
    GameObject newSheetOfKitchenPaper = Instantiate(mySheetOfKitchenPaper.gameObject);
    newSheetOfKitchenPaper.transform.position = this.gameObject.transform.position;
    newSheetOfKitchenPaper.transform.parent = PERSIST_PROPS.instance.gameObject.transform;
    PERSIST_PROPS.instance.allProps.Add(newSheetOfKitchenPaper);

    if (sheetsRemaining > 0)
    {
        newSheetOfKitchenPaper.transform.position = this.gameObject.transform.position;
    }
    else if (sheetsRemaining <= 0)
    {
        empty = true;
        mySpriteRenderer.sprite = emptyRoll;
    }
}

    public void ReplaceKitchenRoll()
    {
        // Refills to 10 sheets and at once spawns one sheet at the holder, which does not lower
        // the count.
        empty = false;
        sheetsRemaining = 10;
        mySpriteRenderer.sprite = fullRoll;

        GameObject newSheetOfKitchenPaper = Instantiate(mySheetOfKitchenPaper.gameObject);
        newSheetOfKitchenPaper.transform.position = this.gameObject.transform.position;
        newSheetOfKitchenPaper.transform.parent = PERSIST_PROPS.instance.gameObject.transform;
        PERSIST_PROPS.instance.allProps.Add(newSheetOfKitchenPaper);

    }


    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        // Only colliders tagged KitchenRoll are told, along with whether the holder is empty at
        // the moment of entry or exit.
        if (otherCollider.tag == "KitchenRoll")
        {
            otherCollider.GetComponent<Prop_KitchenPaper_Roll>().OverHolder(true, myCollider, empty);
        }
    }
    void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (otherCollider.tag == "KitchenRoll")
        {
            otherCollider.GetComponent<Prop_KitchenPaper_Roll>().OverHolder(false, myCollider, empty);
        }

    }

}
