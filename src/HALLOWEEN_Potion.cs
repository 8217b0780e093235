/*
 * Lets a potion be collected only once: it tells its cauldron, then joins the shared props list
 * under the props root.
 */
using UnityEngine;


public class HALLOWEEN_Potion : MonoBehaviour {

    public HALLOWEEN_CauldronController myCauldron;
    public bool uncollected = true;

    public void OnSelect() {
        if (uncollected) {
            myCauldron.PotionCollected ();
            uncollected = false;
            PERSIST_PROPS.instance.allProps.Add (this.gameObject);
            this.gameObject.transform.parent = PERSISTENCE.instance.PropsParent;
            }
        }

}
