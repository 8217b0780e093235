/*
 * Holds a shopping bag's item counter and swaps its visuals: BagIsFull shows the full sprite and
 * hides the back layer, and EnableAdView reveals the linked button.
 */
using UnityEngine;

public class Shop_Bag : MonoBehaviour
{

    public int itemCount;

    public GameObject myButton;

    public GameObject BackOfBag;
    public SpriteRenderer mySpriteRenderer;
    public Sprite emptyBag;
    public Sprite fullBag;

    public void increaseContentCount()
    {
        itemCount++;
    }

    public void BagIsFull()
    {
        mySpriteRenderer.sprite = fullBag;
        BackOfBag.SetActive(false);
    }

    public void EnableAdView()
    {
        myButton.SetActive(true);
    }
}
