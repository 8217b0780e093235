/*
 * A free gift button that swaps the mystery box for a radial timer when pressed. A coroutine then
 * fills a loading bar from 0 to 100 at speed units per second. When the bar is full, the coroutine
 * restores the button, opens the controller's next gift box and resets the fill. Pausing ends the
 * loop on its next frame, and unpausing starts a new coroutine that continues from the stored
 * currentAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;

public class XMAS_PresentButton_Free : MonoBehaviour
{
    public bool timerPaused; // Checks if the Timer is paused
    public bool timerRunning; // Checks if the Timer is running
    public bool buttonIsHidden;

    public XMAS_Controller myXMASController; // Reference to the Controller script
    public GameObject UnclickedButton; // The mystery box
    public GameObject RadialTimer; // The Radial Timer
    public GameObject LoadingBar;
    public float currentAmount; // Amount of the loading bar that is filled
    public float speed; // How quicly the bar fills
    public bool runTimer;
    public Animator myAnimator;
    public AudioSource myAudioSource;
    
    GameObject nextBox;

    /// <summary>
    /// Sets the button's visibility from the controller before the player can press it.
    /// </summary>
    private void Awake()
    {
        UpdateScreen();
    }

    public void UpdateScreen()
    {
        if (!myXMASController.allBoxesUsed)
        {
            if (buttonIsHidden)
            {
                myAnimator.SetTrigger("Reveal");
                buttonIsHidden = false;
            }
        }
        else
        {
            // Unlike the reveal branch, Hide fires on every call while all boxes are used, not
            // only on a change.
            myAnimator.SetTrigger("Hide");
            buttonIsHidden = true;
        }
    }

    // Activates the Radial Timer and deactivates the Mystery Box, or vice versa for they are two sides of the same coin. 
    // Also for functionality it can end the timer coroutine
    public void TimerButtonPressed(bool hasBeenPressed)
    {
        // The two objects are always opposite: true shows the timer, false shows the mystery box.
        UnclickedButton.SetActive(!hasBeenPressed);
        RadialTimer.SetActive(hasBeenPressed);

        // Starts the Timer
        if (hasBeenPressed)
        {
            Analytics.CustomEvent("Start_TimerButton");
            
            myAudioSource.Play();

            // Starts the Start Bar
            StartCoroutine(TriggerTimer());

            runTimer = hasBeenPressed;
        }
    }

    // Pauses the Timer so that players can spend additional Star Tokens to unpause it
    public void PauseTimer(bool pause)
    {
        // Pauses the timer
        if (pause)
        {
            // A pause request is ignored until the coroutine has set timerRunning.
            if (timerRunning)
                timerPaused = true;
        }

        // Someone has unpaused the timer!
        else if (!pause)
        {
            // Both flags are required, so unpausing a timer that isn't paused starts no second
            // coroutine.
            if (timerRunning && timerPaused)
            {
                timerPaused = false;
                StartCoroutine(TriggerTimer());
            }
        }
    }

    public IEnumerator TriggerTimer()
    {
        // The pause flag is checked every frame, and the loop exits leaving currentAmount where it
        // stopped. At a speed of 20, the bar fills from 0 in five seconds.
        while (currentAmount < 100 && timerPaused == false)
        {
            currentAmount += speed * Time.deltaTime;
            // fillAmount runs from 0 to 1, so a currentAmount of 45 shows as 0.45.
            LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100f;

            // These are used for when the players decides to spend Star Tokens and pauses the Timer 
            timerRunning = true;

            yield return null;
        }
        // An exit caused by a pause skips completion; a later unpause runs this check again.
        if (timerPaused == false)
        {
            // Ends the timer 
            TimerButtonPressed(false);

            XMAS_Controller controller = FindObjectOfType<XMAS_Controller>();
            if (!controller.allBoxesUsed)
            {
                nextBox = FindObjectOfType<XMAS_Controller>().ReturnNextAvailableGiftBox();
                nextBox.GetComponent<XMAS_Present>().RevealGiftBox(true);
                Analytics.CustomEvent("Complete_TimerButton");
                // The reset happens only when a box was available; otherwise currentAmount stays
                // at 100 or above.
                currentAmount = 0;
                timerRunning = false;

                UpdateScreen();
            }
        }
    }
}
