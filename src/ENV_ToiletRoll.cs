/*
 * Data only: a flag plus the empty and full roll sprites.
 */
using UnityEngine;

public class ENV_ToiletRoll : MonoBehaviour {
	public bool doorOpen = false;

	[Header ("Sprites for Door")]
	public Sprite emptyRoll;
	public Sprite fullRoll;
}
