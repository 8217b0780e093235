/*
 * Pressing opens a store listing by market URL, records an analytics event and deactivates this
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ButtonHandler_YPSchool : MonoBehaviour
{

    public void ButtonPressed()
    {
        Application.OpenURL("market://details?id=com.oblarex.school");
        Analytics.CustomEvent("YPSchool_ButtonPressed");
        gameObject.SetActive(false);
    }
}
