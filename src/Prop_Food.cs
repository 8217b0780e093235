/*
 * Feeds a food prop to a doll. OverMouth records whether the food is over a doll's mouth and which
 * collider that is, and releasing the touch there eats the food.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Prop_Food : MonoBehaviour {

    public bool isOverMouth;

    [Header("References to Components")]
    public Prop_Controller myPropController;

    [Header("Doll involved in collision")]

    public GameObject dollReference;

    void Awake()
    {
        myPropController = GetComponentInParent<Prop_Controller>();
    }

    public void OnTouchEnded()
    {

        // Eating logs an analytics event named after the object two levels up, then deactivates
        // that object; dollReference must carry a Doll_Mouth, while a Doll_Head in its parents is
        // optional.
        if (isOverMouth)
        {
            string eventName = "FoodEaten";
            Dictionary<string, object> eventParameters = new Dictionary<string, object>();

            // Add custom data as key-value pairs
            eventParameters.Add("food type", transform.parent.parent.gameObject.name);
            eventParameters.Add("time eaten", Time.time);

            // Post your custom event to Unity Analytics
            Analytics.CustomEvent(eventName, eventParameters);

            transform.parent.parent.gameObject.SetActive(false);
            dollReference.GetComponent<Doll_Mouth>().EatSomething();

            //let the doll's head know she has just been fed
            if (dollReference.GetComponentInParent<Doll_Head>())
            {
                dollReference.GetComponentInParent<Doll_Head>().JustEaten();
            }
        }
    }

    public void OverMouth(bool overMouthBool, Collider2D otherCollider)
    {
        // The collider is remembered even when the call reports leaving the mouth; the flag simply
        // mirrors the argument.
        dollReference = otherCollider.gameObject;
        

        if (overMouthBool)
        {
            isOverMouth = true;
        }

        else if (!overMouthBool)
        {
            isOverMouth = false;
        }

    }


}
