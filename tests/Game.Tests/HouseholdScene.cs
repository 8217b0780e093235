// Builders for the household tests: tappable household objects (layer 8 with Tap_Controller),
// mouse-message objects, a legacy Selectable, scene-change buttons and the extra scenes 2
// (upstairs) and 3 (school/island), each with the persistent core, and 5 (Christmas splash, the
// first scene, without it).
using System;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Example.Make;

namespace Game.Tests
{
    public static class HouseholdScene
    {
        /// <summary>Registers the start's scenes and the extra ones of these tests.</summary>
        public static void Register()
        {
            House.Register();
            Host.RegisterScene(2, () => { House.Core(); Background(); Stairs("StairsDown", 1, -4, 4.5f); CameraBox(); });
            Host.RegisterScene(3, () => { House.Core(); Background(); SchoolToggle(); CameraBox(); });
            Host.RegisterScene(5, () => Obj("Splash").Add<XMAS_Splash>(s => s.durationOfScene = 2));
        }

        public static void Background() => Obj("Background", null, 25, 0, 50, House.BackgroundLayer).Box(100, 20, false);

        /// <summary>The scene's camera bounds, handed to the dolls on load.</summary>
        public static CameraCollider CameraBox()
        {
            var go = Obj("CameraCollider", null, 0, 0, 0, 2);
            var box = go.Box(20, 15);
            return go.Add<CameraCollider>(c => c.myBoxCollider = box);
        }

        /// <summary>A layer-8 object at z -1 with a 1x1 collider, the component T and a Tap_Controller
        /// whose flag the caller sets.</summary>
        public static T Tappable<T>(string name, float x, float y, Action<Tap_Controller> flag, Action<GameObject, T> init = null) where T : Component
        {
            var go = Obj(name, null, x, y, -1, House.TapLayer);
            go.Box(1, 1, false);
            var c = go.Add<T>(t => init?.Invoke(go, t));
            go.Add<Tap_Controller>(flag);
            return c;
        }

        public static SpriteRenderer Renderer(GameObject parent, string name, bool enabled = true) =>
            Obj(name, parent.transform).Add<SpriteRenderer>(r => r.enabled = enabled);

        public static AudioSource Audio(GameObject go) => go.GetComponent<AudioSource>() ?? go.Add<AudioSource>();

        /// <summary>A door whose tap collider is its own; the open and closed walls are children.</summary>
        public static ENV_Door Door(string name, float x, float y, ENV_Door.MachineType type, GameObject machine) =>
            Tappable<ENV_Door>(name, x, y, t => t.triggerDoor = true, (go, d) =>
            {
                d.typeOfMachine = type; d.isConnectedToMachine = machine != null; d.MachineGO = machine;
                d.closedDoor = Art("closedDoor"); d.openDoor = Art("openDoor");
                d.openClip = new AudioClip("open"); d.closeClip = new AudioClip("close");
                d.mySpriteRenderer = go.Add<SpriteRenderer>(r => r.sprite = d.closedDoor);
                d.myAudioSource = Audio(go);
                d.DoorColliderOpened = Obj("Opened", go.transform).Box(0.2f, 2, false);
                d.DoorColliderOpened.enabled = false;
                d.DoorColliderClosed = Obj("Closed", go.transform).Box(0.2f, 2, false);
                d.TriggerCollider = go.GetComponent<BoxCollider2D>();
            });

        /// <summary>A staircase button that loads a scene.</summary>
        public static UI_SceneChange Stairs(string name, int scene, float x, float y) =>
            Tappable<UI_SceneChange>(name, x, y, t => t.triggerStaircaseButton = true, (go, s) => { s.SceneIndex = scene; s.myAudioSource = Audio(go); });

        /// <summary>The school/island toggle: a UI button whose onClick calls ChangeScene.</summary>
        public static Button SchoolToggle()
        {
            var go = Obj("SchoolToggle");
            var toggle = go.Add<UI_SceneChange_School>(s => s.myAudioSource = go.Add<AudioSource>());
            var button = go.Add<Button>();
            button.onClick.AddListener(toggle.ChangeScene);
            return button;
        }

        /// <summary>A finger put down at one world point, moved there, held still for some frames
        /// (screen points fixed while the camera moves) and lifted.</summary>
        public static void Hold(Vector2 from, Vector2 to, int frames)
        {
            var cam = Camera.main;
            Vector2 a = cam.WorldToScreenPoint(from), b = cam.WorldToScreenPoint(to);
            Host.Touches(new Touch(0, TouchPhase.Began, a));
            Host.Touches(new Touch(0, TouchPhase.Moved, b));
            for (int i = 0; i < frames; i++) Host.Touches(new Touch(0, TouchPhase.Stationary, b));
            Host.Touches(new Touch(0, TouchPhase.Ended, b));
            Host.Frames(frames + 3);
        }
    }
}
