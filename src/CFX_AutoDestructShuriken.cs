/*
 * Polls the attached particle system every half second. Once IsAlive(true) reports that neither it
 * nor its child systems have live particles, it deactivates or destroys the object and ends the
 * loop. The check starts in OnEnable, so an object that was only deactivated begins checking again
 * each time it is re-enabled.
 */
using System.Collections;
using UnityEngine;

//={ Auto-Destruct system for Shuriken Particle Systems

/// Is used for auto-destruction of the GameObject and its Particle System after its time has come.

//}=-----------------------------------------------------------------------------

[RequireComponent(typeof(ParticleSystem))]
/// <summary>
/// Auto destruct shuriken.
/// </summary>
public class CFX_AutoDestructShuriken : MonoBehaviour 
{
    /// <summary>
    /// When true, the object is only set inactive instead of destroyed, so it can be enabled again
    /// later.
    /// </summary>
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!this.GetComponent<ParticleSystem>().IsAlive(true)) {
                if (OnlyDeactivate) {
                    this.gameObject.SetActive(false);
                }
                else {
                    GameObject.Destroy(this.gameObject);
                }
                    
                break;
            }
        }
    }
}
