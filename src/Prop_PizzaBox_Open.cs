/*
 * Tracks servings left in an opened pizza box, swapping to a sprite that shows the remaining
 * portions on each removal. A separate check destroys the box and drops it from PERSIST_PROPS once
 * it is finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prop_PizzaBox_Open : MonoBehaviour {

    [Header("Collider on Pizza slice")]
    public Collider2D PortionCollider2d;

    [Header("Sprites for Pizza Box appearance change")]
    public Sprite portions05;
    public Sprite portions04;
    public Sprite portions03;
    public Sprite portions02;
    public Sprite portions01;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;

    public bool pizzaIsFinished;

    /// <summary>
    /// Starts at 6, so the first RemovePortion gives 5 and shows portions05.
    /// </summary>
    public int numberOfServings = 6;

    public void RemovePortion()
    {
        numberOfServings--;

        // At 0 the sprite is left as portions01 and the box is only flagged as finished. Below 0
        // no case matches and nothing changes.
        switch (numberOfServings)
        {
            case 0:
                pizzaIsFinished = true;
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

            case 4:
                mySpriteRenderer.sprite = portions04;
                break;

            case 5:
                mySpriteRenderer.sprite = portions05;
                break;

        }
    }

    public void CheckIfPizzaIsFinished()
    {
        if (pizzaIsFinished)
        {
            // Removed from the persistent list before destruction so the list keeps no entry for a
            // destroyed object.
            PERSIST_PROPS.instance.allProps.Remove(gameObject);
            Destroy(gameObject);
        }
    }
}
