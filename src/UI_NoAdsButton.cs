/*
 * Shows or hides the IAPPanel object, so UI button events can call each method.
 */
using UnityEngine;

public class UI_NoAdsButton : MonoBehaviour {

    public GameObject IAPPanel;

    public void ShowPanel()
    {
        IAPPanel.SetActive(true);
    }

    public void HidePanel()
    {
        IAPPanel.SetActive(false);
    }
}
