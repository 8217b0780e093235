/*
 * Lights the portrait's frame as ads are counted. UpdateFrame maps counts 1 to 7 and 9 to 15 to
 * the frame lights in two rounds. Count 8 finishes round one: it shows the eighth light, swaps the
 * portrait to the elf sprite and moves Santa into view with particles. Count 16 finishes round
 * two: it moves the elf into view and hides the lights object. Both finishing counts schedule all
 * lights off after two seconds so the next round starts dark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XMAS_Portrait : MonoBehaviour
{
    int lightsOn;
    [Header("Lights SpriteRenderers ")]
    public SpriteRenderer Light01;
    public SpriteRenderer Light02;
    public SpriteRenderer Light03;
    public SpriteRenderer Light04;
    public SpriteRenderer Light05;
    public SpriteRenderer Light06;
    public SpriteRenderer Light07;
    public SpriteRenderer Light08;
    
    [Header("Dolls SpriteRenderers ")]
    public SpriteRenderer myPortraitSpriteRenderer;
    public Sprite ElfPortriat;

    [Header("Dolls References ")]
    public GameObject Santa;
    public GameObject Elf;

    [Header("Other References ")]
    public ParticleSystem SantaParticleSystem;
    public ParticleSystem ElfParticleSystem;
    public GameObject LightsGameobject;

    public void UpdateFrame(int adCounter)
    {
        // The second round repeats the first, eight counts higher. Example: a count of 10 lights
        // Light02. Counts above 16 or below 1 do nothing.
        switch (adCounter)
        {
            case 1:
            case 9:
                Light01.enabled = true;
                break;
            case 2:
            case 10:
                Light02.enabled = true;
                break;
            case 3:
            case 11:
                Light03.enabled = true;
                break;
            case 4:
            case 12:
                Light04.enabled = true;
                break;
            case 5:
            case 13:
                Light05.enabled = true;
                break;
            case 6:
            case 14:
                Light06.enabled = true;
                break;
            case 7:
            case 15:
                Light07.enabled = true;
                break;
            case 8:
                Light08.enabled = true;
                StartCoroutine(ResetLights());
                UpdatePortrait();
                // Santa and, in case 16, the elf are both moved to the same fixed world position.
                Santa.transform.position = new Vector3(9.5f, -4.1f, -22);
                SantaParticleSystem.Play();
                break;
            case 16:
                Light08.enabled = true;
                StartCoroutine(ResetLights());
                Elf.transform.position = new Vector3(9.5f, -4.1f, -22);
                ElfParticleSystem.Play();
                LightsGameobject.SetActive(false);
                break;
            default:
                break;
        }


    }
    /// <summary>
    /// The two-second wait leaves the full frame visible before it is cleared. Unity stops
    /// coroutines when their object is deactivated, so the reset only happens while this
    /// component's object stays active.
    /// </summary>
    IEnumerator ResetLights()
    {
        yield return new WaitForSeconds(2f);
            Light01.enabled = false;
        Light02.enabled = false;
        Light03.enabled = false;
        Light04.enabled = false;
        Light05.enabled = false;
        Light06.enabled = false;
        Light07.enabled = false;
        Light08.enabled = false;
    }

    void UpdatePortrait()
    {
            myPortraitSpriteRenderer.sprite = ElfPortriat;
    }
}
