/*
 * On press, opens a store listing via market URL, logs an analytics event, then hides this
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ButtonHandler_YPVillage : MonoBehaviour {

    public void ButtonPressed()
    {
        Application.OpenURL("market://details?id=com.oblarex.village");
        Analytics.CustomEvent("YPVillage_ButtonPressed");
        gameObject.SetActive(false);
    }
}
