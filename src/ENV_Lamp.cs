/*
 * Each call toggles the light sprite, and lampOn tracks the state. The same sound plays in both
 * directions, since the AudioSource's clip is not changed here.
 */
using UnityEngine;

public class ENV_Lamp : MonoBehaviour
{
    public bool lampOn = false;

    [Header ("References to Components")]
    public SpriteRenderer lightSpriteRenderer;
    public AudioSource myAudioSource;

    public void FlipLampState()
    {
        if (lampOn == true)
        {
            lampOn = false;
            lightSpriteRenderer.enabled = false;

            myAudioSource.Play();
        }

        else if (lampOn == false)
        {
            lampOn = true;
            lightSpriteRenderer.enabled = true;

            myAudioSource.Play();
        }
    }
}
