/*
 * Plays the pan's particle effect while it sits over a hob that is on. Entering a hob trigger
 * records that hob, and the hob's static activate and deactivate events both re-read its isOn
 * state, so the effect follows the hob being switched while the pan stays over it.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class Prop_FryingPan : MonoBehaviour {

    public          bool                    isOverHob;
    public          bool                    hobIsOn;

    public          ParticleSystem          myParticleSystem;

    public          SortingGroup            mySortingGroup;

    public          Machine_Kitchen_Hob     myHob;

	void OnEnable()
	{
		// Both events share one handler that reads the current state rather than assuming one; the
		// subscriptions are removed again in OnDisable.
		Machine_Kitchen_Hob.OnActivateBurners += ActivateBurners;
		Machine_Kitchen_Hob.OnDeactivateBurners += ActivateBurners;
	}

	void OnDisable()
	{
        Machine_Kitchen_Hob.OnActivateBurners -= ActivateBurners;
        Machine_Kitchen_Hob.OnDeactivateBurners -= ActivateBurners;
	}

	void ActivateBurners()
	{
        // With no hob under the pan, hobIsOn keeps its value, which is false after any exit, so
        // the effect stops.
        if (myHob != null)
        {
            hobIsOn = myHob.isOn;
        }

		if (hobIsOn)
		{
			myParticleSystem.Play();
		}

		else if (!hobIsOn)
		{
			myParticleSystem.Stop();
		}
	}

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.tag == "Hob")
        {
            isOverHob = true;
            myHob = otherCollider.GetComponent<Machine_Kitchen_Hob>();
            hobIsOn = myHob.isOn;
            if (hobIsOn == true)
            {
                myParticleSystem.Play();
            }
        }

    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (otherCollider.tag == "Hob")
        {
            isOverHob = false;
            hobIsOn = false;
            myParticleSystem.Stop();
            myHob = null;
        }
    }
}
