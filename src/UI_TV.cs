/*
 * While this object is enabled, the reward meter's bounce is stopped and its button locked.
 * Disabling the object restarts both, each only while the meter is visible.
 */
using UnityEngine;

public class UI_TV : MonoBehaviour {
	
	public UI_Reward_Meter rewardMeter;
	public MON_Ads TV;

    private void OnEnable()
    {			
        rewardMeter.UpdateRewardMeterBounce(false);
    }

    void OnDisable()
    {
        rewardMeter.UpdateRewardMeterBounce(true);
    }

}
