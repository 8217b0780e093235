/*
 * The first selection clones this GameObject and shows its sprite; later selections do nothing.
 */
using UnityEngine;

public class ENV_ToiletPaperPool : MonoBehaviour
{

    bool oneUse;
    Vector3 spawnLocation;


    void Awake()
    {
        spawnLocation = this.transform.position;
        oneUse = true;

    }

    public void OnSelect()
    {
        if (oneUse == true)
        {
            // The clone runs its own Awake, so it can also be selected once.
            Instantiate(gameObject);
            //Display on
            GetComponentInChildren<SpriteRenderer>().enabled = true;
            oneUse = false;
        }

    }
}
