/*
 * Toggles a single door between open and closed, swapping its sprite, sorting order, sound and,
 * unless it is a washing-machine door, which of its two blocking colliders is active. After each
 * flip it tells an optional connected machine the new state, then shows or hides an outside floor
 * mask and a toilet seat. Callers use ActivateDoor. It calls SwitchOnMachine only after doorOpen
 * has changed, so a machine sees the new state.
 */
using UnityEngine;

public class ENV_Door : MonoBehaviour {
    public enum MachineType { Oven, Dishwasher, WashingMachine }

    public bool isOutsideDoor = false;
    public GameObject maskGO;
    public bool isConnectedToMachine = false;
    /// <summary>
    /// typeOfMachine defaults to Oven, so a door with no machine still counts as not a washing
    /// machine and has its colliders swapped.
    /// </summary>
    public MachineType typeOfMachine;
    public GameObject MachineGO;

    public bool doorOpen = false;

    [Header ("Sprites for Door")]
    public Sprite closedDoor;
    public Sprite openDoor;

    [Header("References to Components")]
    public SpriteRenderer mySpriteRenderer;
    public AudioSource myAudioSource;
    public BoxCollider2D DoorColliderOpened;
    public BoxCollider2D DoorColliderClosed;
    public BoxCollider2D TriggerCollider;

    // audio stuff
    [Header ("Audio Clips")]
    public AudioClip openClip;
    public AudioClip closeClip;

    [Header("Toilet Door")]
    public bool isToiletDoor = false;
    public GameObject ToiletSeatGO;

    // =============================
    public void ActivateDoor() // this function is used to flip the door from open to close, and vice versa
    {
        if (doorOpen == true)
        {
            doorOpen = false;
            mySpriteRenderer.sprite = closedDoor;
            mySpriteRenderer.sortingOrder = 1;

            myAudioSource.clip = closeClip;
            myAudioSource.Play();

            // Washing-machine doors leave both colliders as they are in the scene.
            if (typeOfMachine != MachineType.WashingMachine)
            {
                DoorColliderOpened.enabled = false;
                DoorColliderClosed.enabled = true;
            }

            // Notify any connected machine of the door state
            SwitchOnMachine();

            // Outside doors show maskGO only while closed, and toilet doors show ToiletSeatGO only
            // while open.
            if (isOutsideDoor)
            {
                // switch on the floor mask
                maskGO.SetActive(true);
            }

            if (isToiletDoor)
            {
                ToiletSeatGO.SetActive(false);
            }

        }

        else if (doorOpen == false)
        {
            doorOpen = true;
            mySpriteRenderer.sprite = openDoor;
            mySpriteRenderer.sortingOrder = 2;

            myAudioSource.clip = openClip;
            myAudioSource.Play();

            if (typeOfMachine != MachineType.WashingMachine)
            {
                DoorColliderOpened.enabled = true;
                DoorColliderClosed.enabled = false;
            }

            // Notify any connected machine of the door state
            SwitchOnMachine();

            if (isOutsideDoor)
            {
                // remove the floor mask
                maskGO.SetActive(false);
            }

            if (isToiletDoor)
            {
                ToiletSeatGO.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing unless isConnectedToMachine is set, MachineGO is assigned and it carries the
    /// component matching typeOfMachine. The oven gets the inverse of doorOpen, so closing the door
    /// passes true. The dishwasher and the washing machine get doorOpen itself.
    /// </summary>
    private void SwitchOnMachine()
    {
        if (isConnectedToMachine)
        {
            if (MachineGO != null)
            {
                switch (typeOfMachine)
                {
                    case MachineType.Oven:
                        if (MachineGO.GetComponent<Machine_Kitchen_Oven>())
                        {
                            MachineGO.GetComponent<Machine_Kitchen_Oven>().TriggerLights(!doorOpen);
                        }

                        break;

                    case MachineType.Dishwasher:
                        if (MachineGO.GetComponent<Machine_Kitchen_Dishwasher>())
                        {
                            MachineGO.GetComponent<Machine_Kitchen_Dishwasher>().TriggerParticleEffect(doorOpen);
                        }

                        break;

                    case MachineType.WashingMachine:
                        if (MachineGO.GetComponent<Machine_WashingMachine>())
                        {
                            MachineGO.GetComponent<Machine_WashingMachine>().TriggerWashCycle(doorOpen);
                        }

                        break;

                    default:
                        break;
                }
            }
        }
    }
}
