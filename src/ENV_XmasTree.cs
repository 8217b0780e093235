/*
 * Each call toggles the lights object on or off and plays the same sound, and lightsOn tracks the
 * state.
 */
using UnityEngine;

public class ENV_XmasTree : MonoBehaviour {
	public GameObject Lights;
	public bool lightsOn = false;

	public AudioSource myAudioSource;

	public void SwitchOnXmasLights()
	{
		if (lightsOn == true)
		{
			lightsOn = false;
			Lights.SetActive(false);
			myAudioSource.Play();
		}

		else if (lightsOn == false)
		{
			lightsOn = true;
			Lights.SetActive(true);
			myAudioSource.Play();
		}
	}
}
