/*
 * Counts the candies left in a bowl, starting at candiesInBowlWhenFull on Awake, and switches to
 * the empty sprite once the count reaches zero or below.
 */
using UnityEngine;

public class HALLOWEEN_CandyBowl : MonoBehaviour
{
	public int candiesInBowl;
	public int candiesInBowlWhenFull;
	public SpriteRenderer mySpriteRenderer;
	public Sprite emptyBowlImage;

	private void Awake()
	{
		candiesInBowl = candiesInBowlWhenFull;
	}

	public void CandyCollected()
	{
		candiesInBowl = candiesInBowl - 1;
		if (candiesInBowl <= 0)
		{
			mySpriteRenderer.sprite = emptyBowlImage;
		}
	}
}
