/*
 * Tracks the sheets left on one of four toilet roll holders and keeps the count in the matching
 * PERSISTENCE field. Awake reads that count and registers the holder with PERSISTENCE. Dispensing
 * and refilling write the count back through UpdateSheetsRemaining and spawn new sheets under
 * PERSIST_PROPS. Toilet rolls entering or leaving the trigger are told about the holder and
 * whether it is empty.
 */
using UnityEngine;

public class ENV_ToiletRollHolder : MonoBehaviour
{
	public enum toiletRollHolder { upstairsLeft, upstairsRight, downstairsLeft, downstairsRight }

	public toiletRollHolder thisToiletRollHolder;
	public int sheetsRemaining;
	public bool empty = false;
	
    [Header("Sprites for Door")]
	public Sprite emptyRoll;
	public Sprite fullRoll;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
	public Collider2D myCollider;
	public Prop_ToiletPaper mySheetOfToiletPaper;

	private CircleCollider2D myCircleCollider2D;
	public int holderIsOnLevel = 2;

	void Awake ()
	{
		myCircleCollider2D = GetComponent<CircleCollider2D>();
		
		switch (thisToiletRollHolder)
		{
			case toiletRollHolder.upstairsLeft:

				sheetsRemaining = PERSISTENCE.instance.sheetsLeftUpstairs01;
				PERSISTENCE.instance.toiletRollHolderUpstairsLeft = this;
				break;

			case toiletRollHolder.upstairsRight:

				sheetsRemaining = PERSISTENCE.instance.sheetsLeftUpstairs02;
				PERSISTENCE.instance.toiletRollHolderUpstairsRight = this;
				break;

			case toiletRollHolder.downstairsLeft:

				sheetsRemaining = PERSISTENCE.instance.sheetsLeftDownstairs01;
				PERSISTENCE.instance.toiletRollHolderDownstairsLeft = this;
				break;

			case toiletRollHolder.downstairsRight:

				sheetsRemaining = PERSISTENCE.instance.sheetsLeftDownstairs02;
				PERSISTENCE.instance.toiletRollHolderDownstairsRight = this;
				break;

			default:
				break;
		}

		// Only the empty case sets a sprite here, so a non-empty holder keeps the sprite the scene
		// gave it. A negative count also counts as empty.
		if (sheetsRemaining <= 0)
		{
			empty = true;
			mySpriteRenderer.sprite = emptyRoll;
		}
	}

	void UpdateSheetsRemaining ()
	{
		switch (thisToiletRollHolder)
		{
			case toiletRollHolder.upstairsLeft:

				PERSISTENCE.instance.sheetsLeftUpstairs01 = sheetsRemaining;
				break;

			case toiletRollHolder.upstairsRight:

				PERSISTENCE.instance.sheetsLeftUpstairs02 = sheetsRemaining;
				break;

			case toiletRollHolder.downstairsLeft:

				PERSISTENCE.instance.sheetsLeftDownstairs01 = sheetsRemaining;
				break;

			case toiletRollHolder.downstairsRight:

				PERSISTENCE.instance.sheetsLeftDownstairs02 = sheetsRemaining;
				break;

			default:
				break;
		}
	}

	public void DispenseSheetOfToiletPaper ()
	{
		// The count is decremented and saved before the check. With 1 sheet left it becomes 0, no
		// new sheet spawns and the holder turns empty. Calling again from 0 stores -1.
		sheetsRemaining = sheetsRemaining - 1;
		UpdateSheetsRemaining();
		print( " Just dispensed sheet ... " + sheetsRemaining + " sheets left");
		
		if (sheetsRemaining > 0)
		{
			// The new sheet is a copy of mySheetOfToiletPaper's object, placed at the holder and
			// added to PERSIST_PROPS.allProps.
			GameObject newSheetOfToiletPaper = Instantiate (mySheetOfToiletPaper.gameObject);
			newSheetOfToiletPaper.transform.position = transform.position;
			newSheetOfToiletPaper.transform.parent = PERSIST_PROPS.instance.gameObject.transform;
            PERSIST_PROPS.instance.allProps.Add(newSheetOfToiletPaper);
        }

		else if (sheetsRemaining <= 0)
		{
			empty = true;
			mySpriteRenderer.sprite = emptyRoll;
		}

	}

	public void ReplaceToiletRoll ()
	{
		empty = false;
		// A refill always resets the count to 10 and spawns one sheet at once without decrementing
		// for it.
		sheetsRemaining = 10;
		UpdateSheetsRemaining();
		mySpriteRenderer.sprite = fullRoll;

		GameObject newSheetOfToiletPaper = Instantiate (mySheetOfToiletPaper.gameObject);
		newSheetOfToiletPaper.transform.position = transform.position;
		newSheetOfToiletPaper.transform.parent = PERSIST_PROPS.instance.gameObject.transform;
        PERSIST_PROPS.instance.allProps.Add(newSheetOfToiletPaper);
    }


	private void OnTriggerEnter2D (Collider2D otherCollider)
	{
		if (otherCollider.tag == "ToiletRoll")
		{
			// empty is read at each crossing, so a roll learns the state as it was when entering
			// or leaving.
			otherCollider.GetComponent<Prop_Toiletry>().OverHolder(true, myCollider, empty);
		}
	}

	private void OnTriggerExit2D (Collider2D otherCollider)
	{
		if (otherCollider.tag == "ToiletRoll")
		{
			otherCollider.GetComponent<Prop_Toiletry>().OverHolder(false, myCollider, empty);
		}
	}
}
