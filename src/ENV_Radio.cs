/*
 * Each PlayRadio call toggles the radio's AudioSource between playing and paused, and isPlaying
 * holds the current state.
 */
using UnityEngine;

public class ENV_Radio : MonoBehaviour
{
    [Header ("References to Components")]
    public AudioSource myAudioSource;

    public bool isPlaying = false;

    public void PlayRadio()
    {
        if (isPlaying == true)
        {
            myAudioSource.Pause();
            isPlaying = false;
        }

        else if (isPlaying == false)
        {
            myAudioSource.Play();
            isPlaying = true;
        }
    }
}
