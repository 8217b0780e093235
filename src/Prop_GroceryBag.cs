/*
 * Runs a delivery bag that takes two selections and then spawns four grocery props. The first
 * OnSelect accepts the bag. It fires the postman-hiding trigger, disables the large collider,
 * shows the bag sprite and registers the bag with PERSIST_PROPS. The second OnSelect opens it.
 * SelectContentsOfBag fills contentsOfBag with four random prefabs from GroceryList, skipping
 * indices still held in the static LastFiveGifts history. Each prefab is then instantiated,
 * registered, parented under the shared props parent, made dynamic and tagged with the active
 * scene's build index, and the bag deactivates itself one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class Prop_GroceryBag : MonoBehaviour {

    public Transform propsParent;

    [Header("References to Components")]
    public BoxCollider2D LargeCollider;
    public SpriteRenderer mySpriteRenderer;

    public ParticleSystem myPE;
    public AudioSource mySE;

    bool isCollected;

    public List<GameObject> contentsOfBag;

    [Header("Groceries")]
    public List<GameObject> GroceryList;
    public int nextPresent;
    public int giftCounter;

    public Vector3 DeliveryBoxPosition;

    /// <summary>
    /// Static, so every Prop_GroceryBag shares this recent-pick history and it outlives scene
    /// loads. Key 1 holds the newest index and key 5 the oldest. The starting value 1000 cannot
    /// equal any index of a list with fewer than 1001 entries, so nothing is blocked at first.
    /// </summary>
    public static Dictionary<int, int> LastFiveGifts = new Dictionary<int, int>
    {
        { 1, 1000 },
        { 2, 1000 },
        { 3, 1000 },
        { 4, 1000 },
        { 5, 1000 },
    };

    /// <summary>
    /// Horizontal offsets set in Awake that place the four gifts left to right at -0.5, -0.2, 0.2
    /// and 0.5 units from the bag.
    /// </summary>
    Vector3 Offset1;
    Vector3 Offset2;
    Vector3 Offset3;
    Vector3 Offset4;

    private GameObject newGift01;
    private GameObject newGift02;
    private GameObject newGift03;
    private GameObject newGift04;

    void Awake()
    {
        Offset1 = new Vector3(-0.5f, 0, 0);
        Offset2 = new Vector3(-0.2f, 0, 0);
        Offset3 = new Vector3(0.2f, 0, 0);
        Offset4 = new Vector3(0.5f, 0, 0);
    }

    void Start ()
    {
        // Start runs after Awake and replaces any inspector value with the props parent from the
        // PERSISTENCE singleton.
        propsParent = PERSISTENCE.instance.PropsParent;
    }

    public void OnSelect()
    {
        if (!isCollected)
        {
            PERSISTENCE.instance.frontDoorAnimator.SetTrigger("HidePostman");
            LargeCollider.enabled = false;
            mySpriteRenderer.enabled = true;
            isCollected = true;
            Analytics.CustomEvent("Reward_Collected_GroceryBag");

            PERSIST_PROPS.instance.allProps.Add(gameObject);
        }
        else if (isCollected)
        {

            // The flag goes back to false here. A further OnSelect call during the one-second wait
            // before deactivation would therefore run the collection branch again.
            isCollected = false;

            myPE.Play();
            mySE.Play();

            SelectContentsOfBag();

            // Each gift takes the bag's x and y with z fixed at -2, plus its own offset.
            newGift01 = Instantiate(contentsOfBag[0], new Vector3(transform.position.x, transform.position.y, -2f) + Offset1, Quaternion.identity);
            newGift02 = Instantiate(contentsOfBag[1], new Vector3(transform.position.x, transform.position.y, -2f) + Offset2, Quaternion.identity);
            newGift03 = Instantiate(contentsOfBag[2], new Vector3(transform.position.x, transform.position.y, -2f) + Offset3, Quaternion.identity);
            newGift04 = Instantiate(contentsOfBag[3], new Vector3(transform.position.x, transform.position.y, -2f) + Offset4, Quaternion.identity);

            PERSIST_PROPS.instance.allProps.Add(newGift01);
            PERSIST_PROPS.instance.allProps.Add(newGift02);
            PERSIST_PROPS.instance.allProps.Add(newGift03);
            PERSIST_PROPS.instance.allProps.Add(newGift04);

            // Every gift prefab must carry a Rigidbody2D and a Prop_Controller for the physics and
            // level lines below to succeed.
            newGift01.transform.parent = propsParent;
            newGift02.transform.parent = propsParent;
            newGift03.transform.parent = propsParent;
            newGift04.transform.parent = propsParent;

            //Physics
            newGift01.GetComponent<Rigidbody2D>().isKinematic = false;
            newGift02.GetComponent<Rigidbody2D>().isKinematic = false;
            newGift03.GetComponent<Rigidbody2D>().isKinematic = false;
            newGift04.GetComponent<Rigidbody2D>().isKinematic = false;

            //Set prop level            
            newGift01.GetComponent<Prop_Controller>().propIsOnLevel = SceneManager.GetActiveScene().buildIndex;
            newGift02.GetComponent<Prop_Controller>().propIsOnLevel = SceneManager.GetActiveScene().buildIndex;
            newGift03.GetComponent<Prop_Controller>().propIsOnLevel = SceneManager.GetActiveScene().buildIndex;
            newGift04.GetComponent<Prop_Controller>().propIsOnLevel = SceneManager.GetActiveScene().buildIndex;

            mySpriteRenderer.enabled = false;

            StartCoroutine("DisableDeliveryContainer");

            Analytics.CustomEvent("Reward_Opened_GroceryBag");
        }
    }

    IEnumerator DisableDeliveryContainer()
    {
        yield return new WaitForSeconds(1F);
        gameObject.SetActive(false);
    }

    public void SelectContentsOfBag()
    {
        // Overwrites slots 0 to 3 of contentsOfBag in place, so the list must already hold at
        // least four entries.
        for (int i = 0; i < 4; i++)
        {
            // Random.Range with int arguments excludes the maximum, so the draw is always a valid
            // GroceryList index.
            nextPresent = UnityEngine.Random.Range(0, GroceryList.Count);

            // Stop the adding gift on the next four loops, if its currently in Dictionary of LastFiveGifts           
            while ((nextPresent == LastFiveGifts [1] && GroceryList.Count > 1) ||
                (nextPresent == LastFiveGifts [2] && GroceryList.Count > 2) ||
                (nextPresent == LastFiveGifts [3] && GroceryList.Count > 3) ||
                (nextPresent == LastFiveGifts [4] && GroceryList.Count > 4) ||
                (nextPresent == LastFiveGifts [5] && GroceryList.Count > 5))
            {
                // History slot k is checked only when Count exceeds k, so at most Count - 1
                // indices are blocked and a free index always exists. For example, with Count 3
                // and history 2, 0, only 2 and 0 are rejected, and redraws continue until 1 comes
                // up. Each pick enters the history before the next draw, so with four or more
                // groceries the four gifts in one bag all differ.
                nextPresent = UnityEngine.Random.Range(0, GroceryList.Count);
            }

            // Enter the chosen present into the dictionary at the front
            // The swap everything else down so that the first in becomes the last out of the dictionary
            LastFiveGifts [5] = LastFiveGifts [4];
            LastFiveGifts [4] = LastFiveGifts [3];
            LastFiveGifts [3] = LastFiveGifts [2];
            LastFiveGifts [2] = LastFiveGifts [1];
            LastFiveGifts [1] = nextPresent;            

            // Stores the prefab itself, not an instance; OnSelect instantiates it afterwards.
            contentsOfBag[i] = GroceryList[nextPresent];

        }

    }

}
