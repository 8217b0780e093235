/*
 * Runs the oven's free timed button. Pressing it swaps the idle graphic for a radial timer and
 * starts TriggerTimer. The timer fills the loading bar by speed percent per second until it
 * reaches 100, then asks the oven for the next dish. The idle graphic stays hidden until the oven
 * calls TimerButtonPressed(false) when the dish is taken out. PauseTimer stops and resumes the
 * fill without losing progress.
 */
using System.Collections;
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class XMAS_OvenButton_Free : MonoBehaviour
{
    public bool timerPaused;
    public bool timerRunning;
    public bool buttonIsHidden;

    public XMAS_Oven myXMASOven;
    public GameObject UnclickedButton, RadialTimer, LoadingBar;
    public float currentAmount, speed;
    public bool runTimer;
    GameObject nextBox;

   public Animator myAnimator;
    public AudioSource myAudioSource;


    /// <summary>
    /// true starts a timer run; false only restores the idle graphic and hides the timer.
    /// </summary>
    public void TimerButtonPressed(bool hasBeenPressed)
    {
        UnclickedButton.SetActive(!hasBeenPressed);
        RadialTimer.SetActive(hasBeenPressed);
        if (hasBeenPressed == true)
        {
            Analytics.CustomEvent("Start_TimerButton_Oven");
            myAudioSource.Play();
            StartCoroutine(TriggerTimer());
            runTimer = hasBeenPressed;
        }
    }

    /// <summary>
    /// Acts only while a run is in progress. Pausing makes the loop in TriggerTimer exit; resuming
    /// starts a new coroutine that continues from the saved currentAmount.
    /// </summary>
    public void PauseTimer(bool pause)
    {
        if (pause == true)
        {
            if (timerRunning == true)
            {
                timerPaused = true;
            }
        }
        else
        {
            if (timerRunning == true)
            {
                timerPaused = false;
                StartCoroutine(TriggerTimer());
            }
        }
    }
    public IEnumerator TriggerTimer()
    {
        // Example: with speed 10 the bar fills from 0 to 100 in about 10 seconds. fillAmount takes
        // currentAmount / 100 to stay in the 0 to 1 range.
        while (currentAmount < 100  && timerPaused == false)
        {
            currentAmount += speed * Time.deltaTime;
            LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
            timerRunning = true;
            yield return null;

        }
        // A paused loop also ends here, so this check keeps a pause from counting as a finished
        // run.
        if (timerPaused == false)
        {
            RadialTimer.SetActive(false);
            myXMASOven.ReturnNextDish();
            Analytics.CustomEvent("Complete_TimerButton_Oven");
            currentAmount = 0;
            timerRunning = false;
        }
    }


}
