/*
 * Picks three costume prefabs at random, avoiding recent picks, and clones them onto three
 * garment-bag positions. SelectNextCostume and SelectNextCostume02 fill NextCostume01..03 with
 * indices into costumeList or costumeList02, and push each one into the shared LastFiveCostumes
 * history. Each Generate method calls one of the two selectors, then clones the chosen prefabs at
 * the bag positions, registers and parents the clones, plays the effects and adds a star. Both
 * selectors read and write the same history, so indices from the two lists are checked against
 * each other.
 */
using UnityEngine;
using System.Collections.Generic;


public class HOTEL_CostumeController : MonoBehaviour {

	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public ParticleSystem myPE02;
	public AudioSource mySE;

	[Header ("Costumes to be cloned")]
	public List<GameObject> costumeList;
	public List<GameObject> costumeList02;

	[Header ("Garment Bags")]
	public List<GameObject> garmentBags01;
	public List<GameObject> garmentBags02;

	/// <summary>
	/// Clones from the latest Generate call; each call overwrites these references.
	/// </summary>
	private GameObject newCostume01;
	private GameObject newCostume02;
	private GameObject newCostume03;

	/// <summary>
	/// Indices chosen by the last selector call, read by the Generate methods straight after it.
	/// </summary>
	private int NextCostume01;
	private int NextCostume02;
	private int NextCostume03;

	/// <summary>
	/// History of the last five picked indices, from key 1 (newest) to key 5 (oldest).
	/// Random.Range(0, Count) cannot return 1000 unless a list holds more than 1000 entries, so the
	/// starting slots block nothing.
	/// </summary>
	public Dictionary<int, int> LastFiveCostumes = new Dictionary<int, int>() {
		{1, 1000},
		{2, 1000},
		{3, 1000},
		{4, 1000},
		{5, 1000}
	};

	private void Start() {

		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;

	}

	/// <summary>
	/// Each pick draws from 0 to costumeList.Count - 1, because the int overload of Random.Range
	/// excludes the maximum. It redraws while it equals history slot k, and slot k is checked only
	/// when Count &gt; k, so a list of n entries avoids the last n - 1 picks, up to five. Example:
	/// with 3 costumes and history [1]=2, [2]=0, only index 1 is accepted. With one costume nothing
	/// is checked and index 0 is always returned.
	/// </summary>
	public void SelectNextCostume() {
		NextCostume01 = Random.Range(0, costumeList.Count);

		while ((NextCostume01 == LastFiveCostumes[1] && costumeList.Count > 1) || (NextCostume01 == LastFiveCostumes[2] && costumeList.Count > 2) || (NextCostume01 == LastFiveCostumes[3] && costumeList.Count > 3) || (NextCostume01 == LastFiveCostumes[4] && costumeList.Count > 4) || (NextCostume01 == LastFiveCostumes[5] && costumeList.Count > 5)) {
			NextCostume01 = Random.Range (0, costumeList.Count);
		}

		// Shifts the history one slot older and drops key 5, so the next pick in this call also
		// avoids this one. With at least 3 costumes, the three picks of one call are therefore
		// distinct.
		LastFiveCostumes [5] = LastFiveCostumes [4];
		LastFiveCostumes [4] = LastFiveCostumes [3];
		LastFiveCostumes [3] = LastFiveCostumes [2];
		LastFiveCostumes [2] = LastFiveCostumes [1];
		LastFiveCostumes [1] = NextCostume01;

		NextCostume02 = Random.Range(0, costumeList.Count);
		while ((NextCostume02 == LastFiveCostumes[1] && costumeList.Count > 1) || (NextCostume02 == LastFiveCostumes[2] && costumeList.Count > 2) || (NextCostume02 == LastFiveCostumes[3] && costumeList.Count > 3) || (NextCostume02 == LastFiveCostumes[4] && costumeList.Count > 4) || (NextCostume02 == LastFiveCostumes[5] && costumeList.Count > 5)) {
			NextCostume02 = Random.Range (0, costumeList.Count);
		}

		LastFiveCostumes [5] = LastFiveCostumes [4];
		LastFiveCostumes [4] = LastFiveCostumes [3];
		LastFiveCostumes [3] = LastFiveCostumes [2];
		LastFiveCostumes [2] = LastFiveCostumes [1];
		LastFiveCostumes [1] = NextCostume02;

		NextCostume03 = Random.Range(0, costumeList.Count);
		while ((NextCostume03 == LastFiveCostumes[1] && costumeList.Count > 1) || (NextCostume03 == LastFiveCostumes[2] && costumeList.Count > 2) || (NextCostume03 == LastFiveCostumes[3] && costumeList.Count > 3) || (NextCostume03 == LastFiveCostumes[4] && costumeList.Count > 4) || (NextCostume03 == LastFiveCostumes[5] && costumeList.Count > 5)) {
			NextCostume03 = Random.Range (0, costumeList.Count);
		}

		LastFiveCostumes [5] = LastFiveCostumes [4];
		LastFiveCostumes [4] = LastFiveCostumes [3];
		LastFiveCostumes [3] = LastFiveCostumes [2];
		LastFiveCostumes [2] = LastFiveCostumes [1];
		LastFiveCostumes [1] = NextCostume03;
	}

	/// <summary>
	/// Same rules as SelectNextCostume, but draws from costumeList02. The count checks use
	/// costumeList02.Count, while the history still holds indices from both lists.
	/// </summary>
	public void SelectNextCostume02() {
		NextCostume01 = Random.Range(0, costumeList02.Count);

		while ((NextCostume01 == LastFiveCostumes[1] && costumeList02.Count > 1) || (NextCostume01 == LastFiveCostumes[2] && costumeList02.Count > 2) || (NextCostume01 == LastFiveCostumes[3] && costumeList02.Count > 3) || (NextCostume01 == LastFiveCostumes[4] && costumeList02.Count > 4) || (NextCostume01 == LastFiveCostumes[5] && costumeList02.Count > 5)) {
			NextCostume01 = Random.Range (0, costumeList02.Count);
		}

		LastFiveCostumes [5] = LastFiveCostumes [4];
		LastFiveCostumes [4] = LastFiveCostumes [3];
		LastFiveCostumes [3] = LastFiveCostumes [2];
		LastFiveCostumes [2] = LastFiveCostumes [1];
		LastFiveCostumes [1] = NextCostume01;

		NextCostume02 = Random.Range(0, costumeList02.Count);
		while ((NextCostume02 == LastFiveCostumes[1] && costumeList02.Count > 1) || (NextCostume02 == LastFiveCostumes[2] && costumeList02.Count > 2) || (NextCostume02 == LastFiveCostumes[3] && costumeList02.Count > 3) || (NextCostume02 == LastFiveCostumes[4] && costumeList02.Count > 4) || (NextCostume02 == LastFiveCostumes[5] && costumeList02.Count > 5)) {
			NextCostume02 = Random.Range (0, costumeList02.Count);
		}

		LastFiveCostumes [5] = LastFiveCostumes [4];
		LastFiveCostumes [4] = LastFiveCostumes [3];
		LastFiveCostumes [3] = LastFiveCostumes [2];
		LastFiveCostumes [2] = LastFiveCostumes [1];
		LastFiveCostumes [1] = NextCostume02;

		NextCostume03 = Random.Range(0, costumeList02.Count);
		while ((NextCostume03 == LastFiveCostumes[1] && costumeList02.Count > 1) || (NextCostume03 == LastFiveCostumes[2] && costumeList02.Count > 2) || (NextCostume03 == LastFiveCostumes[3] && costumeList02.Count > 3) || (NextCostume03 == LastFiveCostumes[4] && costumeList02.Count > 4) || (NextCostume03 == LastFiveCostumes[5] && costumeList02.Count > 5)) {
			NextCostume03 = Random.Range (0, costumeList02.Count);
		}

		LastFiveCostumes [5] = LastFiveCostumes [4];
		LastFiveCostumes [4] = LastFiveCostumes [3];
		LastFiveCostumes [3] = LastFiveCostumes [2];
		LastFiveCostumes [2] = LastFiveCostumes [1];
		LastFiveCostumes [1] = NextCostume03;
	}

	/// <summary>
	/// Fills the bags in garmentBags01, which needs at least three entries. Each clone is placed at
	/// its bag's position with no rotation, and the star flies from the middle bag.
	/// </summary>
	public void GenerateCostumes01() {
		SelectNextCostume ();

		newCostume01 = Instantiate (costumeList [NextCostume01], garmentBags01 [0].transform.position, Quaternion.identity);
		newCostume02 = Instantiate (costumeList [NextCostume02], garmentBags01 [1].transform.position, Quaternion.identity);
		newCostume03 = Instantiate (costumeList [NextCostume03], garmentBags01 [2].transform.position, Quaternion.identity);

		PERSIST_PROPS.instance.allProps.Add (newCostume01);
		PERSIST_PROPS.instance.allProps.Add (newCostume02);
		PERSIST_PROPS.instance.allProps.Add (newCostume03);

		newCostume01.transform.parent = propsParent;
		newCostume02.transform.parent = propsParent;
		newCostume03.transform.parent = propsParent;

		myPE01.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace(garmentBags01[1].transform);

	}

	/// <summary>
	/// Same as GenerateCostumes01, but uses the garmentBags02 positions and the second particle
	/// effect.
	/// </summary>
	public void GenerateCostumes02() {
		SelectNextCostume ();

		newCostume01 = Instantiate (costumeList [NextCostume01], garmentBags02 [0].transform.position, Quaternion.identity);
		newCostume02 = Instantiate (costumeList [NextCostume02], garmentBags02 [1].transform.position, Quaternion.identity);
		newCostume03 = Instantiate (costumeList [NextCostume03], garmentBags02 [2].transform.position, Quaternion.identity);

		PERSIST_PROPS.instance.allProps.Add (newCostume01);
		PERSIST_PROPS.instance.allProps.Add (newCostume02);
		PERSIST_PROPS.instance.allProps.Add (newCostume03);

		newCostume01.transform.parent = propsParent;
		newCostume02.transform.parent = propsParent;
		newCostume03.transform.parent = propsParent;

		myPE02.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace(garmentBags02[1].transform);
	}

	/// <summary>
	/// Draws from costumeList02 through SelectNextCostume02 and places the clones at the
	/// garmentBags02 positions.
	/// </summary>
	public void GenerateCostumes03() {
		SelectNextCostume02 ();

		newCostume01 = Instantiate (costumeList02 [NextCostume01], garmentBags02 [0].transform.position, Quaternion.identity);
		newCostume02 = Instantiate (costumeList02 [NextCostume02], garmentBags02 [1].transform.position, Quaternion.identity);
		newCostume03 = Instantiate (costumeList02 [NextCostume03], garmentBags02 [2].transform.position, Quaternion.identity);

		PERSIST_PROPS.instance.allProps.Add (newCostume01);
		PERSIST_PROPS.instance.allProps.Add (newCostume02);
		PERSIST_PROPS.instance.allProps.Add (newCostume03);

		newCostume01.transform.parent = propsParent;
		newCostume02.transform.parent = propsParent;
		newCostume03.transform.parent = propsParent;

		myPE02.Play ();
		mySE.Play ();

		myStarMeter.AddStarToMeterFromWorldSpace(garmentBags02[1].transform);
	}
}
