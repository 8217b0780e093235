/*
 * Opens and closes a bin lid on each FlipBinLid call, swapping the lid sprite, playing the open or
 * close clip, and enabling the trigger collider only while the lid is open.
 */
using UnityEngine;

public class ENV_Bin : MonoBehaviour
{
    public bool binOpen;
    [Header("Sprites for Bin Lid")]
    public Sprite closedLid;
    public Sprite openLid;
    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public AudioSource myAudioSource;
    public CircleCollider2D triggerCollider;
    [Header("Audio Clips")]
    public AudioClip openClip;
    public AudioClip closeClip;
    public AudioClip trashClip;

    public void FlipBinLid()
    {
        if (binOpen)
        {
            binOpen = false;
            mySpriteRenderer.sprite = closedLid;
            // The clip is reassigned before Play, so a sound still playing from the previous flip
            // is replaced.
            myAudioSource.clip = closeClip;
            myAudioSource.Play();
            triggerCollider.enabled = false;
        }

        else if (!binOpen)
        {
            binOpen = true;
            mySpriteRenderer.sprite = openLid;
            myAudioSource.clip = openClip;
            myAudioSource.Play();
            triggerCollider.enabled = true;
        }
    }

}
