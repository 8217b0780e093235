/*
 * Serves dishes from the oven. ReturnNextDish opens the door and spawns the next prefab from
 * DishList at a fixed offset from the oven. The dish is parented under PERSIST_PROPS and added to
 * its allProps list. When the player takes the dish out, XMAS_Dinner_Dish.RemoveDishFromOven calls
 * CloseOvenDoor, which closes the door and resets the timer button for the next round.
 */
using System.Collections.Generic;
using UnityEngine;

public class XMAS_Oven : MonoBehaviour
{
    public bool doorOpen;
    public Vector2 FoodOffset;
    Vector3 CloneOffset;

    [Header("Audio Clips")]
    public AudioClip openClip;
    public AudioClip closeClip;


    [Header("Sprites for Door")]
    public Sprite closedDoor;
    public Sprite openDoor;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public AudioSource myAudioSource;
    public XMAS_OvenButton_Free TimerButton;

  
    [Header("Gift Boxes")]
   

    [Header("Presents")]
    public int dishCounter;
    public List<GameObject> DishList;
    public GameObject nextDish;

    private void Awake()
    {
        // Computed once in Awake, so moving the oven afterwards does not move the spawn point.
        // Example: an oven at (2, 1, 0) with FoodOffset (0.5, -0.3) spawns dishes at (2.5, 0.7,
        // 0).
        CloneOffset = new Vector3((transform.position.x + FoodOffset.x), (transform.position.y + FoodOffset.y), transform.position.z);
            }

    public void ReturnNextDish()
    {
        OpenDoor(true);
        nextDish = Instantiate(DishList[dishCounter], CloneOffset, Quaternion.identity);
        // Gives the dish the reference it uses to call CloseOvenDoor when it is taken out.
        nextDish.GetComponent<XMAS_Dinner_Dish>().myOven = this;
        nextDish.transform.parent = PERSIST_PROPS.instance.gameObject.transform;
        PERSIST_PROPS.instance.allProps.Add(nextDish);
        // Cycles through indices 0 to 8, nine dishes in all, so DishList needs at least nine
        // entries. Example: at 8, DishList[8] is spawned and the counter goes back to 0.
        if(dishCounter < 8)
        {
            dishCounter = dishCounter + 1;
        }
        else
        {
            dishCounter = 0;
        }
    }

    public void CloseOvenDoor()
    {
        OpenDoor(false);
        TimerButton.TimerButtonPressed(false);
       
    }

    /// <summary>
    /// The clip is assigned before Play, so the sound always matches the new door state.
    /// </summary>
    private void OpenDoor(bool doorIsToBeOpened)
    {
        if (doorIsToBeOpened == false)
        {
            doorOpen = false;
            mySpriteRenderer.sprite = closedDoor;
            myAudioSource.clip = closeClip;
            myAudioSource.Play();
        }
        else if (doorIsToBeOpened == true)
        {
            doorOpen = true;
            mySpriteRenderer.sprite = openDoor;
            myAudioSource.clip = openClip;
            myAudioSource.Play();
        }
    }
    public void SelectNextDish()
    {

    }
}
