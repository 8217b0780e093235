/*
 * Opens a store listing by market URL, logs a custom analytics event, then hides its own
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ButtonHandler_YPHotel : MonoBehaviour {

    public void ButtonPressed()
    {
        Application.OpenURL("market://details?id=com.oblarex.hotel");
        Analytics.CustomEvent("YPHotel_ButtonPressed");
        gameObject.SetActive(false);
    }
}
