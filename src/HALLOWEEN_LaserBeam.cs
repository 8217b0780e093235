using System.Collections.Generic;
using UnityEngine;

public class HALLOWEEN_LaserBeam : MonoBehaviour {

	public int NextColour;
	public Dictionary<int, int> LastTwoColours = new Dictionary<int, int>() {  // setting up dictionary (lookup table) 
		{1, 1000}, {2, 1000}
	}; 

	private void OnEnable () {
		
		SelectNextColour();

	}

	public void SelectNextColour () {

		NextColour = Random.Range (0, PERSISTENCE.instance.furColours.Count); //randomize incoming number
		// a history slot counts only while there are more colours than its number, so one colour is always left
		while ((NextColour == LastTwoColours[1] && PERSISTENCE.instance.furColours.Count > 1) || (NextColour == LastTwoColours[2] && PERSISTENCE.instance.furColours.Count > 2)) // use method "while" to hold the selected number until comparison with lookup list is done
		{
			NextColour = Random.Range (0, PERSISTENCE.instance.furColours.Count); // re-assign a value to the number if match in dictionary < loop runs until no match found
		}
		LastTwoColours[2] = LastTwoColours[1];
				LastTwoColours[1] = NextColour;
	}

}
