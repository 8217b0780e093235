// Builders for the prop tests: scenes holding the persistent core, floors and props laid out as the
// game's scripts expect them, and the player's drag of a prop onto a point.
using System;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using static Example.Make;

namespace Game.Tests
{
    public static class PropScene
    {
        /// <summary>The doll of the drawer's first tab in the scene last started.</summary>
        public static Doll_Controller Doll1;

        /// <summary>Registers scene 1 (core, a floor at y -5, the drawer's three dolls and what the
        /// test adds) and scene 2 (the same without the test's objects), then starts scene 1 and lets
        /// its first frame run. Doll 1 is at (dollX, 1) (off screen unless asked), dolls 2 and 3 further.</summary>
        public static void Start(Action build, float dollX = 30)
        {
            Host.RegisterScene(1, () => { Room(1, dollX); build(); });
            Host.RegisterScene(2, () => Room(2, 30));
            Host.Start(1);
            Host.Frame();
        }

        /// <summary>Upstairs (scene 2) and back to the house (scene 1).</summary>
        public static void UpstairsAndBack()
        {
            SceneManager.LoadScene(2);
            Host.Frames(2);
            SceneManager.LoadScene(1);
            Host.Frames(2);
        }

        static void Room(int level, float dollX)
        {
            House.Core();
            House.Floor("Floor0" + level, 0, -5, 40, level);
            Doll1 = House.Doll(1, dollX, 1, 1, 1);
            House.Doll(2, 34, 1, 2, 2);
            House.Doll(3, 38, 1, 2, 3);
        }

        /// <summary>A prop in the scene, kept by the PERSIST_PROPS roster, standing on what is under its foot.</summary>
        public static Prop_Controller Prop(string name, float x, float y, string tag = "Untagged", int level = 1)
        {
            var prop = House.Prop(name, x, y, tag, level);
            prop.floorOffset = 0.5f;
            return prop;
        }

        /// <summary>A prop waiting inside a scene object (a holder, a box), outside the roster until taken.</summary>
        public static Prop_Controller PropIn(Transform holder, string name, string tag) =>
            Dress(Obj(name, holder, 0, 0, -11, House.PropLayer, tag), 1);

        /// <summary>A prop template for Instantiate, built like a scene prop.</summary>
        public static Prop_Controller Template(string name, string tag = "Untagged")
        {
            var root = Host.Prefab(name);
            root.layer = House.PropLayer;
            root.tag = tag;
            return Dress(root, 1);
        }

        // Root on layer 17 with Prop_Controller, BoxCollider2D, Rigidbody2D and AudioSource; a child
        // "Art" with the SortingGroup and sprite, and the foot under it.
        static Prop_Controller Dress(GameObject root, int level)
        {
            var prop = House.Dress(root, level);
            prop.floorOffset = 0.5f;
            return prop;
        }

        /// <summary>The downstairs-left toilet roll holder (on layer 2, so a touch there finds its sheet)
        /// with its sheet; the scene's PERSISTENCE starts with the given number of sheets (the first
        /// PERSISTENCE keeps its count across loads).</summary>
        public static ENV_ToiletRollHolder ToiletRollHolder(float x, float y, int sheets)
        {
            UnityEngine.Object.FindObjectsOfType<PERSISTENCE>().Last().sheetsLeftDownstairs01 = sheets;
            var go = Obj("ToiletRollHolder", null, x, y, 0, 2);
            var holder = go.Add<ENV_ToiletRollHolder>(h =>
            {
                h.thisToiletRollHolder = ENV_ToiletRollHolder.toiletRollHolder.downstairsLeft;
                h.mySpriteRenderer = go.Add<SpriteRenderer>(); h.emptyRoll = Art("emptyRoll"); h.fullRoll = Art("fullRoll");
                h.myCollider = go.Add<CircleCollider2D>(c => c.isTrigger = true);
            });
            var sheet = PropIn(go.transform, "Sheet", "ToiletPaper");
            sheet.isToiletPaper = true;
            sheet.mySpriteRenderer.enabled = false;
            holder.mySheetOfToiletPaper = sheet.gameObject.Add<Prop_ToiletPaper>(p => { p.myToiletRollHolder = holder; p.positionOfHolder = holder.thisToiletRollHolder; });
            return holder;
        }

        /// <summary>The kitchen roll holder (on layer 2; it keeps itself across loads) with its sheet.</summary>
        public static ENV_KitchenRollHolder KitchenRollHolder(float x, float y, int sheets)
        {
            var go = Obj("KitchenRollHolder", null, x, y, 0, 2);
            var holder = go.Add<ENV_KitchenRollHolder>(h =>
            {
                h.sheetsRemaining = sheets; h.mySpriteRenderer = go.Add<SpriteRenderer>(); h.emptyRoll = Art("emptyRoll"); h.fullRoll = Art("fullRoll");
                h.myCollider = go.Add<CircleCollider2D>(c => c.isTrigger = true);
            });
            var sheet = PropIn(go.transform, "Parcel", "Untagged");
            sheet.isKitchenPaper = true;
            sheet.mySpriteRenderer.enabled = false;
            holder.mySheetOfKitchenPaper = sheet.gameObject.Add<Prop_KitchenPaper_Sheet>(p => p.myKitchenRollHolder = holder);
            return holder;
        }

        /// <summary>A child of the prop's art holding a part of it (a script on the art's child).</summary>
        public static GameObject Part(Component prop, string name) => Obj(name, prop.GetComponent<Prop_Controller>().mySpriteRenderer.transform);

        /// <summary>A finger put down on a point and held there (one frame runs).</summary>
        public static void Press(Vector2 at) { Host.Touches(new Touch(0, TouchPhase.Began, Camera.main.WorldToScreenPoint(at))); Host.Frame(); }

        /// <summary>The held finger lifted at a point (one frame runs).</summary>
        public static void Lift(Vector2 at) { Host.Touches(new Touch(0, TouchPhase.Ended, Camera.main.WorldToScreenPoint(at))); Host.Frame(); }

        /// <summary>Two fingers put down together on a point and lifted together (two frames run).</summary>
        public static void TwoFingerTap(Vector2 at)
        {
            var p = Camera.main.WorldToScreenPoint(at);
            Host.Touches(new Touch(0, TouchPhase.Began, p), new Touch(1, TouchPhase.Began, p)); Host.Frame();
            Host.Touches(new Touch(0, TouchPhase.Ended, p), new Touch(1, TouchPhase.Ended, p)); Host.Frame();
        }

        /// <summary>The player's drag of a prop: the finger goes down on it and is lifted where the
        /// prop's centre is over the point (a held prop rides one unit above the finger).</summary>
        public static void Drop(Component prop, float x, float y)
        {
            Host.Drag(prop.transform.position, new Vector2(x, y - 1));
        }
    }
}
