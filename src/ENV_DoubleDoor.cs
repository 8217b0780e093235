/*
 * Toggles a double door between open and closed by setting its sprite, playing the open or close
 * sound and switching colliders. The open state enables a left and a right collider, and the
 * closed state enables a single one. When isMaskingDoll is set, maskGO is shown while closed and
 * hidden while open.
 */
using UnityEngine;

public class ENV_DoubleDoor : MonoBehaviour {
    public bool doorOpen = false;

    [Header ("Doll Mask When Door Closed")]
    public bool isMaskingDoll;
    public GameObject maskGO;

    [Header ("Sprites for Door")]
    public Sprite closedDoor;
    public Sprite openDoor;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public AudioSource myAudioSource;
    /// <summary>
    /// The two opened colliders are switched together and opposite to DoorColliderClosed, so after
    /// each call only one state's colliders are enabled.
    /// </summary>
    public BoxCollider2D LeftDoorColliderOpened;
    public BoxCollider2D RightDoorColliderOpened;
    public BoxCollider2D DoorColliderClosed;
    public BoxCollider2D TriggerCollider;

    // audio stuff
    [Header("Audio Clips")]
    public AudioClip openClip;
    public AudioClip closeClip;
    // =============================
    public void ActivateDoubleDoor() // this function is used to flip the double door from being open to closed and vice versa
    {
        if (doorOpen == true)
        {
            doorOpen = false;
            mySpriteRenderer.sprite = closedDoor;

            myAudioSource.clip = closeClip;
            myAudioSource.Play();

            LeftDoorColliderOpened.enabled = false;
            RightDoorColliderOpened.enabled = false;
            DoorColliderClosed.enabled = true;

            if (isMaskingDoll)
            {
                maskGO.SetActive(true);
            }

        }

        else if (doorOpen == false)
        {
            doorOpen = true;
            mySpriteRenderer.sprite = openDoor;

            myAudioSource.clip = openClip;
            myAudioSource.Play();

            LeftDoorColliderOpened.enabled = true;
            RightDoorColliderOpened.enabled = true;
            DoorColliderClosed.enabled = false;

            if (isMaskingDoll)
            {
                maskGO.SetActive(false);
            }
        }
    }

}
