/*
 * Pressing opens a store listing by market URL, logs a custom analytics event, then deactivates
 * this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ButtonHandler_YPHalloween : MonoBehaviour {

    public void ButtonPressed()
    {
        Application.OpenURL("market://details?id=com.oblarex.halloween");
        Analytics.CustomEvent("YPHalloween_ButtonPressed");
        gameObject.SetActive(false);
    }
}
