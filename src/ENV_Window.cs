using UnityEngine;

public class ENV_Window : MonoBehaviour {
	
	public bool windowOpen = true;

	[Header ("Sprites for Window")]
	public Sprite closedWindow;
	public Sprite openWindow;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
	public AudioSource myAudioSource;

	// audio stuff
	[Header("Audio Clips")]
	public AudioClip openClip;
	public AudioClip closeClip;


	public void ActivateWindow () // this function is used to flip the window from open to close, and vice versa
	{
		if (windowOpen == true)
		{
			windowOpen = false;
			mySpriteRenderer.sprite = closedWindow;
			myAudioSource.clip = closeClip;
			myAudioSource.Play();

		}

		else if (windowOpen == false)
		{
			windowOpen = true;
			mySpriteRenderer.sprite = openWindow;
			myAudioSource.clip = openClip;
			myAudioSource.Play();

		}
	}
}
