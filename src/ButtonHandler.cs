/*
 * Opens an Android store listing through a market URL when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour {

    public void ButtonPressed()
    {
        Application.OpenURL("market://details?id=com.oblarex.xmas");
    }
}
