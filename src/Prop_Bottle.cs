/*
 * Models a bottle holding 0 to 2 units that pours into glasses. OverGlass acts only while the
 * bottle is on the Selected sorting layer and still has liquid. It tilts the bottle, takes one
 * unit, refreshes the contents sprite and tells the glass's Prop_Drink to fill with liquidColor.
 * StopPouring then tilts the bottle upright again, or onto its side once empty, and RotateBottle
 * eases each tilt over a fixed time.
 */
using UnityEngine;
using System.Collections;

public class Prop_Bottle : MonoBehaviour
{
    // Bottle Attributes

    // Unit = 50ml

    [Range(0, 2)]
    public int unitsInBottle;
    [Header("Colour of Liquid")]
    public Color liquidColor;

    [Header("Glass involved in collision")]
    public GameObject glassReference;

    [Header("Reference to Components")]
    public SpriteRenderer contentsSpriteRenderer;
    public UnityEngine.Rendering.SortingGroup mySortingGroup;
    public Animator myAnimator;
    public AudioSource myAudioSource;

    [Header("Bottle Contents Images")]
    public Sprite HalfBottleImage;
    public Sprite FullBottleImage;

    Quaternion rotationValues;

    void Awake()
    {
        // Case 0 reads the parent's name for the DrinkFinished event, so a bottle that starts
        // empty must already have a parent in Awake.
        UpdateBottleAppearance ();
    }

	void UpdateBottleAppearance ()
    {
        switch(unitsInBottle)
        {
            case(0): // Empty
                contentsSpriteRenderer.sprite = null;
                UnityEngine.Analytics.Analytics.CustomEvent("DrinkFinished", new System.Collections.Generic.Dictionary<string, object>
                {
                    {"drink type", transform.parent.gameObject.name },
                    {"time drunk", Time.time }
                });
                break;
            case(1): // Half
                contentsSpriteRenderer.sprite = HalfBottleImage;
                break;
            case(2): // Full
                contentsSpriteRenderer.sprite = FullBottleImage;
                break;
            default: // Else
                contentsSpriteRenderer.sprite = null;
                break;
        }
	}

    public void LayBottleOnSide()
    {
        if (unitsInBottle == 0)
        {
            // This is a relative turn, so each call while empty adds another -90 degrees.
            transform.Rotate(0, 0, -90);
        }
    }

    public void StopPouring()
    {
        if (unitsInBottle > 0)
            {
                StartCoroutine(RotateBottle(0.5f, 0f));
            }
            else
            {
                StartCoroutine(RotateBottle(0.5f, -90f));
            }
    }

    public void OverGlass(bool isGlassFull, Collider2D otherCollider)
    {
        if (mySortingGroup.sortingLayerName == "Selected")
        {
            glassReference = otherCollider.gameObject;
            // Example: a full bottle (2) shows the half sprite after one pour, then turns empty
            // (0) and logs DrinkFinished after the second pour; later pours do nothing.
            if (unitsInBottle > 0)
            {
                if (!isGlassFull)
                {
                    myAudioSource.Play();
                    StartCoroutine(RotateBottle(0.5f, 45f));
                        RemoveUnitFromBottle();
                        UpdateBottleAppearance();
                        glassReference.GetComponentInChildren<Prop_Drink>().UpdateDrinkPropAppearance(true, liquidColor);
                }
            }
        }
    }

    void RemoveUnitFromBottle()
    {
        unitsInBottle--;
    }

    IEnumerator RotateBottle(float overTime, float targetRotation)
    {
        float startTime = Time.time;
        Quaternion rotationStart = transform.localRotation;
        Quaternion rotationEnd = Quaternion.Euler(0f, 0f, targetRotation);

        // At half of overTime the lerp factor is 0.5, for example 22.5 degrees of a 45 degree tilt
        // from upright.
        while (Time.time < startTime + overTime)
        {
            transform.rotation = Quaternion.Lerp(rotationStart, rotationEnd, (Time.time - startTime) / overTime);
            yield return null;
        }

        // Snaps to the exact target, because the last loop frame can stop short of it.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, targetRotation));
    }
}
