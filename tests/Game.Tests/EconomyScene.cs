// Builders for the economy tests: the start's scenes with the parts of the star economy that a scene
// file would hold (a TV with rewarded ads, the front door, the island with its boat, the
// map's promotion buttons and event icons), wired as the inspector would wire them.
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Example.Make;

namespace Game.Tests
{
    public static class EconomyScene
    {
        /// <summary>Stars already in the meter when a session starts (read by the next build).</summary>
        public static int MeterCountAtStart;

        /// <summary>Scene 0 the map with promotions, 1 the house, 2 upstairs, 3 the island.</summary>
        public static void Register()
        {
            MeterCountAtStart = 0;
            Host.RegisterScene(0, () => { House.Map(); Promotions(); });
            Host.RegisterScene(1, () => { House.Core(); House.Room(); Economy(); Tv(); FrontDoor(); MapButton(); });
            // Reached from the house only, where the persistent core was built.
            Host.RegisterScene(2, () => Obj("Upstairs"));
            Host.RegisterScene(3, Island);
        }

        static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
        {
            var button = Obj(name, parent).Add<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>The star meter's and reward meter's inspector wiring, the island button.</summary>
        static void Economy()
        {
            var core = Object.FindObjectsOfType<PERSISTENCE>().Last();
            var stars = core.myStarMeter;
            var reward = core.myRewardMeter;
            var canvas = stars.transform.parent;
            var slots = new[] { stars.Star01, stars.Star02, stars.Star03, stars.Star04, stars.Star05, stars.Star06, stars.Star07, stars.Star08 };
            for (int i = 0; i < slots.Length; i++) slots[i].SetActive(i < MeterCountAtStart);
            stars.meterCount = MeterCountAtStart;
            core.Screen02.SetActive(false);
            reward.myButton.onClick.AddListener(reward.TriggerRewardDelivery);
            Button("IslandButton", canvas, reward.TriggerTripToIsland);

            // The TV panel: UI_TV on it, a close button, and the star to collect on the second screen.
            core.FullScreenPanel.Add<UI_TV>(t => t.rewardMeter = reward);
            var panel = core.FullScreenPanel;
            Button("CloseButton", panel.transform, () => panel.SetActive(false));
            Button("CollectStar", core.Screen02.transform, stars.AddStarToMeterFromTV);
        }

        /// <summary>The TV prop of the house, dark until an ad is ready.</summary>
        static void Tv()
        {
            var tv = Obj("TV", null, 7, 0, -2, House.TapLayer);
            var collider = tv.Box(2, 2);
            collider.enabled = false;
            tv.Add<MON_Ads>(a =>
            {
                a.adsAvailable = true; a.myCollider = collider; a.offScreen = Art("tvOff");
                a.myAnimator = tv.Add<Animator>(x => x.enabled = false); a.mySpriteRenderer = tv.Add<SpriteRenderer>();
                a.myPE = tv.Add<ParticleSystem>(p => p.loop = true); a.mySE = tv.Add<AudioSource>();
            });
            tv.Add<Tap_Controller>(t => t.triggerPanel = true);
        }

        static void FrontDoor()
        {
            var door = Obj("FrontDoor", null, 50, 0);
            door.Add<ENV_FrontDoor>(d =>
            {
                d.myAnimator = d.frontDoorAnimator = door.Add<Animator>(); d.mySpriteRenderer = door.Add<SpriteRenderer>();
                d.DeliveryBox = Host.Prefab("DeliveryBox"); d.pizzaBox = Host.Prefab("PizzaBox"); d.groceryBag = Host.Prefab("GroceryBag");
                d.postmanSprite = Art("postman"); d.pizzaGuySprite = Art("pizzaGuy"); d.groceryGuySprite = Art("groceryGuy");
                d.DeliveryBoxPosition = new Vector3(50, -4, -11);
            });
        }

        /// <summary>The house's button back to the map.</summary>
        public static void MapButton()
        {
            var map = Obj("MapButton").Add<UI_Button_Map>();
            map.gameObject.Add<Button>().onClick.AddListener(map.LoadMap);
        }

        static void Island()
        {
            var boat = Obj("BoatButton").Add<UI_BoatButton>();
            boat.myButton = boat.gameObject.Add<Button>();
            boat.myButton.onClick.AddListener(boat.ReturnToHotel);
        }

        /// <summary>The map's cross-promotion buttons, the No-Ads panel, the event icons and the version.</summary>
        static void Promotions()
        {
            var ui = Obj("MapCanvas");
            Promo<ButtonHandler>(ui, h => h.ButtonPressed);
            Promo<ButtonHandler_YPXmas>(ui, h => h.ButtonPressed);
            Promo<ButtonHandler_YPHalloween>(ui, h => h.ButtonPressed);
            Promo<ButtonHandler_YPHotel>(ui, h => h.ButtonPressed);
            Promo<ButtonHandler_YPSchool>(ui, h => h.ButtonPressed);
            Promo<ButtonHandler_YPVillage>(ui, h => h.ButtonPressed);

            var noAds = Obj("NoAdsButton", ui.transform).Add<UI_NoAdsButton>();
            noAds.IAPPanel = Obj("IAPPanel", ui.transform);
            noAds.gameObject.Add<Button>().onClick.AddListener(noAds.ShowPanel);
            Button("Close", noAds.IAPPanel.transform, noAds.HidePanel);
            noAds.IAPPanel.SetActive(false);

            var icons = Obj("EventIcons", ui.transform).Add<YP_RemoteSettings_Controller>();
            icons.xmasbuttonAnimator = Obj("XmasIcon", icons.transform).Add<Animator>();
            icons.halloweenbuttonAnimator = Obj("HalloweenIcon", icons.transform).Add<Animator>();
            icons.schoolbuttonAnimator = Obj("SchoolIcon", icons.transform).Add<Animator>();
            var village = Obj("VillageIcon", icons.transform);
            village.Add<consoleWrite>(c => c.localAnimator = village.Add<Animator>());
            Obj("Version", ui.transform).Add<YP_VersionNumber>();
        }

        static void Promo<T>(GameObject ui, System.Func<T, UnityEngine.Events.UnityAction> press) where T : Component
        {
            var go = Obj(typeof(T).Name, ui.transform);
            var handler = go.Add<T>();
            go.Add<Button>().onClick.AddListener(press(handler));
        }
    }
}
