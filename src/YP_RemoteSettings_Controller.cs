/*
 * At Start, reads three remotely set boolean flags and copies each into the matching event button
 * animator's ShowButton parameter. The icons therefore show the values held when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class YP_RemoteSettings_Controller : MonoBehaviour
{
    public Animator xmasbuttonAnimator;
    public Animator halloweenbuttonAnimator;
    public Animator schoolbuttonAnimator;
    public ECON_FreeStar_Manager myFreeStarManager;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        xmasbuttonAnimator.SetBool("ShowButton", RemoteSettings.GetBool("XmasIconShow"));
        halloweenbuttonAnimator.SetBool("ShowButton", RemoteSettings.GetBool("HalloweenIconShow"));
        schoolbuttonAnimator.SetBool("ShowButton", RemoteSettings.GetBool("SchoolIconShow"));
    }
}
