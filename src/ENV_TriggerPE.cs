/*
 * Each ActivatePE call toggles a particle effect and its sound together, starting both when
 * inactive and stopping both when active.
 */
using UnityEngine;

public class ENV_TriggerPE : MonoBehaviour {

    public bool isActive;
    public ParticleSystem MyPE;
    public AudioSource MySE;

	public void ActivatePE()
    {
        if(isActive == false)
        {
            MyPE.Play();
            MySE.Play();
            isActive = true;
        }
        else if (isActive == true)
        {
            MyPE.Stop();
            MySE.Stop();
            isActive = false;
        }
    }

}
