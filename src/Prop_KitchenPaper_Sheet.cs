/*
 * A kitchen paper sheet that, on its first selection while its holder is not empty, asks the
 * holder to dispense and then shows its own child sprite.
 */
using UnityEngine;

public class Prop_KitchenPaper_Sheet : MonoBehaviour {

    bool inHolder;

    public ENV_KitchenRollHolder myKitchenRollHolder;
	
	Vector3 spawnLocation;

    void Awake()
    {
        inHolder = true;
    }

    public void OnSelect()
    {
        if (inHolder && !myKitchenRollHolder.empty)
        {
            myKitchenRollHolder.DispenseSheetOfToiletPaper();
            GetComponentInChildren<SpriteRenderer>().enabled = true;
            // After this the sheet ignores further selections.
            inHolder = false;
        };
    }
}
