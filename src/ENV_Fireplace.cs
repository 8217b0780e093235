/*
 * Each ActivateFlame call toggles whether the flame sprite is drawn, and isOn records the result.
 */
using UnityEngine;

public class ENV_Fireplace : MonoBehaviour {
	public bool isOn = false;

	public SpriteRenderer mySpriteRenderer;

	public void ActivateFlame ()
	{
		if (isOn == false)
		{
			mySpriteRenderer.enabled = true;
			isOn = true;
		}

		else if (isOn == true)
		{
			mySpriteRenderer.enabled = false;
			isOn = false;
		}
	}
}
