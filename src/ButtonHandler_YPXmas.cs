/*
 * Pressing opens a store listing by market URL, logs a custom analytics event, then deactivates
 * this GameObject so it disappears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

    public class ButtonHandler_YPXmas : MonoBehaviour
    {

        public void ButtonPressed()
        {
            Application.OpenURL("market://details?id=com.oblarex.xmas");
            Analytics.CustomEvent("YPXmas_ButtonPressed");
            gameObject.SetActive(false);
        }


    }
