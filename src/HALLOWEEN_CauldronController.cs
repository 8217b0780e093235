using UnityEngine;
using System.Collections.Generic;

public class HALLOWEEN_CauldronController : MonoBehaviour 
{
	[Header("References to Components")]
	public UI_Star_Meter myStarMeter;
	public Transform propsParent;
	public ParticleSystem myPE01;
	public AudioSource mySE;
	public Transform PotionLocation;
	public ParticleSystem PECircles;
	public ParticleSystem PEMagicBubbles;
	public ParticleSystem PEGlow;

	[Header("Props to be cloned")]
	public List<GameObject> PotionList;

	[Header("Ad Buttons")]
	public HALLOWEEN_Ad_Cauldron CauldronAdButton;

	[Header("Randomisation")]
	private GameObject newPotion;
	private int NextPotion;
	public Dictionary<int, int> LastThreePotions = new Dictionary<int, int>()
	{
		{ 1, 1000 }, { 2, 1000 }, { 3, 1000 },
	};

	// Start
	private void Start()
	{
		myStarMeter = PERSISTENCE.instance.myStarMeter;
		propsParent = PERSISTENCE.instance.PropsParent;
	}

	// Select Next Potion
	public void SelectNextPotion()
	{
		NextPotion = Random.Range (0, PotionList.Count);
		// A history slot counts only while the list holds more potions than its number, so one potion is always left
		while ((NextPotion == LastThreePotions [1] && PotionList.Count > 1) || (NextPotion == LastThreePotions [2] && PotionList.Count > 2) || (NextPotion == LastThreePotions [3] && PotionList.Count > 3))
		{
			NextPotion = Random.Range (0, PotionList.Count);
		}
		LastThreePotions [3] = LastThreePotions [2];
		LastThreePotions [2] = LastThreePotions [1];
		LastThreePotions [1] = NextPotion;
	}

	// Generate Prop on watching Ad
	public void GeneratePotion ()
	{
		SelectNextPotion();
		newPotion = Instantiate(PotionList[NextPotion], PotionLocation.position, Quaternion.identity);
		newPotion.GetComponent<HALLOWEEN_Potion>().myCauldron = this;
		myPE01.Play();
		mySE.Play();
		PECircles.Play();
		PEMagicBubbles.Play();
		PEGlow.Play();
		myStarMeter.AddStarToMeterFromWorldSpace(PotionLocation);
		CauldronAdButton.simulateAdUnavailable = true;
	}

	// Stop the cauldron effects and allow a new ad once the potion is collected
	public void PotionCollected ()
	{
		PECircles.Stop();
		PEMagicBubbles.Stop();
		PEGlow.Stop();
		CauldronAdButton.simulateAdUnavailable = false;
	}
}
