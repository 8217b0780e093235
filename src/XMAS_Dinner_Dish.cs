/*
 * Models a serving dish that holds a number of portions and comes either from the oven or from the
 * table. An oven dish starts inOven; RemoveDishFromOven closes the oven door and swaps its
 * colliders so portions can be taken. Each RemovePortion lowers numberOfServings and switches to
 * the sprite for the count that remains. At zero it only flags the dish as empty;
 * CheckIfDishIsEmpty later hides it. After each scene load, a dish still in the oven is hidden
 * unless the active scene has build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class XMAS_Dinner_Dish : MonoBehaviour
{
    public enum sourceOfFood {oven, table}
    public sourceOfFood foodSource;
    public Collider2D PortionCollider2d;
    public BoxCollider2D InOvenCollider;
    public bool inOven;
    public XMAS_Oven myOven;
    public SpriteRenderer mySpriteRenderer;


    public int numberOfServings;

    [Header("Sprites for Serving Dish appearance change")]
    public Sprite portions03;
    public Sprite portions02;
    public Sprite portions01;
    public bool dishIsEmpty;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the handler registered only while the
    /// component is enabled.
    /// </summary>
    private void OnEnable()
    {
        // Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        // Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled.
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Reads the active scene's build index rather than the loaded scene argument.
        if (SceneManager.GetActiveScene().buildIndex != 1 && inOven == true)
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Portions can only be taken once the dish has left the oven. Example: 3 servings drops to 2
    /// and shows portions02; 1 drops to 0 and sets dishIsEmpty while leaving the last sprite in
    /// place. Counts above 3 keep the current sprite.
    /// </summary>
    public void RemovePortion()
    {
        if(inOven == false)
        {
            numberOfServings = numberOfServings - 1;
            switch (numberOfServings)
            {
                case 0:
                    dishIsEmpty = true;
                    break;
                case 1:
                    mySpriteRenderer.sprite = portions01;
                    break;
                case 2:
                    mySpriteRenderer.sprite = portions02;
                    break;
                case 3:
                    mySpriteRenderer.sprite = portions03;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Hiding is kept separate from RemovePortion; XMAS_Dinner_Serving.CheckIfLastPortion calls
    /// this.
    /// </summary>
    public void CheckIfDishIsEmpty()
    {
        if (dishIsEmpty == true)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only once, while the dish is an oven dish still marked inOven. CloseOvenDoor also
    /// resets the oven's timer button.
    /// </summary>
    public void RemoveDishFromOven()
    {
        if (foodSource == sourceOfFood.oven && inOven == true)
         {
            myOven.CloseOvenDoor();
            inOven = false;
            PortionCollider2d.enabled = true;
            InOvenCollider.enabled = false;    
         }
    }

    public void UncoverDishOnTable()
    {
        if (foodSource == sourceOfFood.table)
        {
            PortionCollider2d.enabled = true;
        }
    }
}
