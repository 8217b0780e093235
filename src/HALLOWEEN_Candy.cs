/*
 * Handles a candy that is picked in two steps. The first selection collects it: a house candy
 * notifies its HALLOWEEN_TrickOrTreat, while a bowl candy notifies its bowl, spawns a fresh copy
 * while candies remain, and disables the bowl collider. Either way the sprite is shown and
 * uncollected becomes false. A second selection on a house candy opens it as a bag, dropping four
 * gifts and deactivating itself a second later. On a bowl candy the second selection does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class HALLOWEEN_Candy : MonoBehaviour
{
	public enum CandySource
	{
		house,
		bowl
	}

	public CandySource thisCandyFrom;
	public bool uncollected = true;
	public SpriteRenderer mySpriteRenderer;

	[Header("House Candy")]
	public HALLOWEEN_TrickOrTreat myHouse;
	public List<GameObject> contentsOfBag;
	public ParticleSystem myPE;
	public AudioSource mySE;
	private GameObject newGift01;
	private GameObject newGift02;
	private GameObject newGift03;
	private GameObject newGift04;
	private Vector3 Offset1;
	private Vector3 Offset2;
	private Vector3 Offset3;
	private Vector3 Offset4;

	[Header("Bowl Candy")]
	public HALLOWEEN_CandyBowl myBowl;
	public CircleCollider2D bowlCollider;

	// Awake
	private void Awake()
	{
		// These are the gift x offsets around the bag. With the bag at (3, 1, 0), the gifts land
		// at x 2.5, 2.8, 3.2 and 3.5, with y 1 and z -2.
		Offset1 = new Vector3(-0.5f, 0.0f, 0.0f);
		Offset2 = new Vector3(-0.2f, 0.0f, 0.0f);
		Offset3 = new Vector3(0.2f, 0.0f, 0.0f);
		Offset4 = new Vector3(0.5f, 0.0f, 0.0f);
	}
		
	// When Selected
	public void OnSelect()
	{
		if (uncollected == true)
		{
			if (thisCandyFrom == CandySource.house)
			{
				myHouse.CandyCollected();
				mySpriteRenderer.enabled = true;
			}
			else if (thisCandyFrom == CandySource.bowl)
			{
				myBowl.CandyCollected();
				// This is checked after the bowl's count drops. A bowl filled with 3 spawns a copy
				// after the first and second picks but not after the third, giving 3 candies in
				// all. The copy is made before this object's sprite and collider change.
				if (myBowl.candiesInBowl > 0)
				{
					Instantiate(this.gameObject);
				}
				mySpriteRenderer.enabled = true;
				bowlCollider.enabled = false;
			}
			uncollected = false;
		}
		else
		{
			if (uncollected == false)
			{
				if (thisCandyFrom == CandySource.house)
				{
					myPE.Play();
					mySE.Play();
					// Needs at least four entries in contentsOfBag, each with a Rigidbody2D.
					// Turning isKinematic off below hands the gifts to physics so they fall.
					newGift01 = Instantiate(contentsOfBag[0], new Vector3(transform.position.x, transform.position.y, -2.0f) + Offset1, Quaternion.identity);
					newGift02 = Instantiate(contentsOfBag[1], new Vector3(transform.position.x, transform.position.y, -2.0f) + Offset2, Quaternion.identity);
					newGift03 = Instantiate(contentsOfBag[2], new Vector3(transform.position.x, transform.position.y, -2.0f) + Offset3, Quaternion.identity);
					newGift04 = Instantiate(contentsOfBag[3], new Vector3(transform.position.x, transform.position.y, -2.0f) + Offset4, Quaternion.identity);
					PERSIST_PROPS.instance.allProps.Add(newGift01);
					PERSIST_PROPS.instance.allProps.Add(newGift02);
					PERSIST_PROPS.instance.allProps.Add(newGift03);
					PERSIST_PROPS.instance.allProps.Add(newGift04);
					newGift01.transform.parent = PERSISTENCE.instance.PropsParent;
					newGift02.transform.parent = PERSISTENCE.instance.PropsParent;
					newGift03.transform.parent = PERSISTENCE.instance.PropsParent;
					newGift04.transform.parent = PERSISTENCE.instance.PropsParent;
					newGift01.GetComponent<Rigidbody2D>().isKinematic = false;
					newGift02.GetComponent<Rigidbody2D>().isKinematic = false;
					newGift03.GetComponent<Rigidbody2D>().isKinematic = false;
					newGift04.GetComponent<Rigidbody2D>().isKinematic = false;
					mySpriteRenderer.enabled = false;
					StartCoroutine("DisableDeliveryContainer");
				}
			}
		}
	}

	// Hide the bag a second after it has been opened
	IEnumerator DisableDeliveryContainer () 
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActive (false);
	}
}
