// The start: does the engine host's part. It registers the scenes, starts at the map, presses the
// map's house button, runs some frames, drags the doll onto the floor and prints what the scripts did.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            House.Register();
            Host.Start(0);
            Console.WriteLine($"Scene {SceneManager.GetActiveScene().buildIndex} (map) loaded");

            // House.Map gives the map one child Button, whose listener calls UI_Map.LoadScene(1);
            // ten frames follow before the active scene's build index is read.
            Object.FindObjectOfType<UI_Map>().GetComponentInChildren<Button>().Click();
            Host.Frames(10);
            Console.WriteLine($"Map button pressed: scene {SceneManager.GetActiveScene().buildIndex} loaded");
            // The instance is held so that, after scene 1 loads a second time, the printout can
            // compare it with PERSISTENCE.instance and show whether the first core was kept.
            var manager = PERSISTENCE.instance;
            Console.WriteLine($"Persistent core: PERSISTENCE={manager != null}, FSM={FSM.instance != null}, dolls={PERSIST_DOLLS.instance.allDolls.Count}, props={PERSIST_PROPS.instance.allProps.Count}, camera={Camera_Controller.instance != null}");

            // House.Room builds three dolls, and nothing here chooses which of them
            // FindObjectOfType returns.
            var doll = Object.FindObjectOfType<Doll_Controller>();
            Console.WriteLine($"Doll {doll.dollID} at {doll.transform.position}");
            // The drag starts on the doll and ends at (3, 1). Host.Run(2) then runs before the
            // doll's position, sorting layer, order and floor contact are printed.
            Host.Drag(doll.transform.position, new Vector2(3, 1));
            Host.Run(2);
            Console.WriteLine($"Doll dropped: at {doll.transform.position}, layer {doll.mySortingGroup.sortingLayerName}, order {doll.mySortingGroup.sortingOrder}, on floor {doll.collidingWithFloor}");

            var lamp = Object.FindObjectOfType<ENV_Lamp>();
            Host.Tap(lamp.transform.position);
            Console.WriteLine($"Lamp tapped: on={lamp.lampOn}");

            // This load builds House.Core and House.Room again. The printout counts the
            // PERSISTENCE and Camera_Controller objects and shows where the held doll now stands.
            SceneManager.LoadScene(1);
            Host.Frames(5);
            Console.WriteLine($"Scene 1 loaded again: one PERSISTENCE ({Object.FindObjectsOfType<PERSISTENCE>().Length}), kept={PERSISTENCE.instance == manager}, one camera ({Object.FindObjectsOfType<Camera_Controller>().Length}), doll back at {doll.transform.position} on {doll.mySortingGroup.sortingLayerName}");
            Console.WriteLine($"Analytics events: {Analytics.Events.Count}; script errors: {Host.Errors.Count}");
        }
    }
}
