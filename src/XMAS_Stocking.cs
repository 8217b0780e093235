/*
 * Selecting the stocking turns on the first SpriteRenderer found on this object or its children.
 */
using UnityEngine;

public class XMAS_Stocking : MonoBehaviour {

    public void OnSelect()
    {
        GetComponentInChildren<SpriteRenderer>().enabled = true;
    }


}
