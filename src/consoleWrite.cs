using UnityEngine;

public class consoleWrite : MonoBehaviour
{

    public Animator localAnimator;  // Inspector reference for the Animator

    void Start()
    {

        RemoteSettings.Updated += RemoteSettingsUpdated; // Listen for Remote Settings updates

    }

    void OnDestroy()
    {

        RemoteSettings.Updated -= RemoteSettingsUpdated; // Stop listening once this object is gone

    }

    public void RemoteSettingsUpdated() // Passes the VillageIconShow value from Remote Settings to the animator
    {

        localAnimator.SetBool("ShowButton", RemoteSettings.GetBool("VillageIconShow"));

    }

}
