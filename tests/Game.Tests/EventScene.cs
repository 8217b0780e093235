// Builders for EventTests: scenes 1 and 2 hold the persistent core, a background, a floor, the
// drawer's three dolls and one event game's content (Halloween, hotel or school), built from the
// real classes. Public fields that a builder does not set are filled as the inspector would: each
// engine component or object field gets a child object of that name. Templates are prefabs
// (Host.Prefab), which hold no reference to scene objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Example.Make;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// Level reads the active scene, and Make and Fill create objects, so these builders are meant
    /// to run inside a scene build.
    /// </summary>
    static class EventScene
    {
        /// <summary>Scenes 1 and 2: the core, a background, a floor, three dolls and the content.</summary>
        public static void Register(Action content)
        {
            // Both scenes get the same fixtures. Only content looks at Level to choose between the
            // two floors' controllers.
            foreach (var index in new[] { 1, 2 })
                Host.RegisterScene(index, () =>
                {
                    House.Core();
                    // The background sits at z 50 on the background layer, behind everything the
                    // builders place at z 0 or -11.
                    Obj("Background", null, 0, 0, 50, House.BackgroundLayer).Box(100, 20, false);
                    House.Floor("Floor", 0, -5, 40, 1);
                    House.Doll(1, 9, -3, 1, 1); House.Doll(2, 20, 1, 2, 2); House.Doll(3, 24, 1, 2, 3);
                    content();
                });
        }

        static int Level => SceneManager.GetActiveScene().buildIndex;

        public static void Halloween()
        {
            // For Halloween, scene 1 gets the upstairs cabinets, linked through
            // myCabinetControllerTOP. Scene 2 gets the downstairs ones, linked through
            // myCabinetControllerGROUND.
            if (Level == 1) Cabinets<HALLOWEEN_CabinetController_Upstairs, HALLOWEEN_Ad_Cabinet>((a, c) => a.myCabinetControllerTOP = c, (a, n) => a.ShowRewardedAd(n));
            else Cabinets<HALLOWEEN_CabinetController_Downstairs, HALLOWEEN_Ad_Cabinet>((a, c) => a.myCabinetControllerGROUND = c, (a, n) => a.ShowRewardedAd(n));

            var rack = Make<HALLOWEEN_CostumeController>("CostumeRack", Racks);
            // n copies i, so each click lambda keeps its own place (1 or 2) instead of the loop's
            // final value.
            for (int i = 1; i <= 2; i++) { int n = i; Ad<HALLOWEEN_Ad_Costume>(a => a.myCostumeController = rack, a => a.ShowRewardedAd(n), n); }

            var cauldron = Make<HALLOWEEN_CauldronController>("Cauldron", c =>
            {
                // Four potion prefabs, each flagged as a Halloween potion and given a
                // HALLOWEEN_Potion.
                c.PotionList = Props("Potion", 4, p => { p.isHalloweenPotion = true; p.gameObject.Add<HALLOWEEN_Potion>(); });
                c.PotionLocation = Obj("PotionLocation", null, -7, -2, -11).transform;
            });
            // Assigned after Make returns because the ad links back to the finished cauldron
            // controller.
            cauldron.CauldronAdButton = Ad<HALLOWEEN_Ad_Cauldron>(a => a.myCauldronController = cauldron, a => a.ShowRewardedAd());

            // The dinner reuses XMAS_Dinner_Dish with food from the table. Each dish's Portions
            // collider starts disabled.
            var dinner = Make<HALLOWEEN_DinnerController>("Dinner", d => d.foodOnTable = Props("Dish", 2, p => p.gameObject.Add<XMAS_Dinner_Dish>(x =>
            {
                x.foodSource = XMAS_Dinner_Dish.sourceOfFood.table; x.mySpriteRenderer = p.mySpriteRenderer;
                x.PortionCollider2d = Obj("Portions", p.transform).Box(1, 1); x.PortionCollider2d.enabled = false;
            })));
            Ad<HALLOWEEN_Ad_Dinner>(a => a.myDinnerController = dinner, a => a.ShowRewardedAd());

            // The laser light carries its HALLOWEEN_LaserBeam and a 2 by 6 box and starts
            // inactive, so it only appears once something activates it.
            var beam = Obj("LaserLight", null, 6, -1, 0, 0, "HalloweenLaser");
            beam.Box(2, 6);
            beam.Add<HALLOWEEN_LaserBeam>();
            beam.SetActive(false);
            var laser = Make<HALLOWEEN_LaserController>("Laser", l => { l.LaserLight = beam; l.speed = 100; });
            // Fill gave RadialTimer a child object because init left it unset; here it starts
            // hidden.
            laser.RadialTimer.SetActive(false);
            laser.LaserAdButton = Ad<HALLOWEEN_Ad_LaserBeam>(a => a.myLaserController = laser, a => a.ShowRewardedAd());

            var house = Make<HALLOWEEN_TrickOrTreat>("TrickOrTreat", t =>
            {
                t.myButton = t.gameObject.Add<Button>(); t.speed = 5; t.lightsOn = Color.white; t.lightsOff = new Color(0, 0, 0);
                t.candyPosition = Obj("CandyPosition", null, -3, -2, -11).transform;
                // The candy bag is a prefab carrying a HALLOWEEN_Candy, whose bag contents are
                // four more prefabs.
                var bag = PropPrefab("CandyBag");
                bag.isHalloweenCandy = true;
                With<HALLOWEEN_Candy>(bag.gameObject, c => { c.mySpriteRenderer = bag.mySpriteRenderer; c.contentsOfBag = Props("Sweet", 4); });
                t.candy = bag.gameObject;
            });
            house.myButton.onClick.AddListener(house.TrickOrTreat);
            house.RadialTimer.SetActive(false);

            // The bowl counts as full at two candies. The bowl candy below starts with its sprite
            // hidden and is reached through a circle collider of radius 1.
            var bowl = Make<HALLOWEEN_CandyBowl>("CandyBowl", b => { b.candiesInBowlWhenFull = 2; b.mySpriteRenderer = b.gameObject.Add<SpriteRenderer>(); }, 1, -2);
            var candy = Prop(Obj("BowlCandy", null, 1, -2, -11));
            candy.isHalloweenCandy = true;
            candy.mySpriteRenderer.enabled = false;
            With<HALLOWEEN_Candy>(candy.gameObject, c =>
            {
                c.thisCandyFrom = HALLOWEEN_Candy.CandySource.bowl; c.myBowl = bowl; c.mySpriteRenderer = candy.mySpriteRenderer;
                c.bowlCollider = candy.gameObject.Add<CircleCollider2D>(x => x.radius = 1);
            });
        }

        public static void Hotel()
        {
            // The ATM sits at x -6 on the tap layer, with three banknote prefabs as its money
            // props. Its Tap_Controller has triggerATM set.
            Tappable<HOTEL_Ad_ATM>(-6, a => a.moneyProps = Props("Banknote", 3), t => t.triggerATM = true);

            var rack = Make<HOTEL_CostumeController>("CostumeRack", Racks);
            // Three costume ads, places 1 to 3, share one rack; n copies i for each closure.
            for (int i = 1; i <= 3; i++) { int n = i; Ad<HOTEL_Ad_Costume>(a => a.myCostumeController = rack, a => a.ShowRewardedAd(n), n); }

            var pool = Make<HOTEL_PoolTerraceController>("PoolTerrace", p => { p.Icecreams = Props("Icecream", 2); p.Drinks = Props("Cocktail", 2); });
            for (int i = 1; i <= 2; i++) { int n = i; Ad<HOTEL_Ad_PoolTerrace>(a => a.myAdController = pool, a => a.ShowRewardedAd(n), n); }

            var shop = Make<HOTEL_ShopController>("Shops", s =>
            {
                s.TennisShopProps = Props("Racket", 2); s.PoolShopProps = Props("Float", 2);
                // Both shop ads are made inside the shop's init, so they link to s before Fill
                // runs. Place 1 is tennis and place 2 is pool.
                s.TennisShopButton = Ad<HOTEL_Ad_Shop>(a => a.myShopController = s, a => a.ShowRewardedAd(1), 1).gameObject;
                s.PoolShopButton = Ad<HOTEL_Ad_Shop>(a => a.myShopController = s, a => a.ShowRewardedAd(2), 2).gameObject;
            });
            // The costume buttons are children that Fill created, and they start inactive.
            shop.TennisCostumeButton.SetActive(false);
            shop.PoolCostumeButton.SetActive(false);

            // Every timer's press passes true to TimerButtonPressed; Timer sets each one's speed
            // to 50 before items runs.
            Timer<HOTEL_Timer_Drink>(t => t.Drink = PropPrefab("Drink").gameObject, t => t.TimerButtonPressed(true));
            Timer<HOTEL_Timer_Icecream>(t => t.Icecream = PropPrefab("Cone").gameObject, t => t.TimerButtonPressed(true));
            Timer<HOTEL_Timer_Restaurant>(t => t.Sandwiches = Props("Sandwich", 2), t => t.TimerButtonPressed(true));
            Timer<HOTEL_Timer_Towels>(t => t.Towels = Props("Towel", 2), t => t.TimerButtonPressed(true));
        }

        public static void School()
        {
            // Unlike Halloween, School puts the ground-floor controller in scene 1 and the
            // top-floor controller in scene 2.
            if (Level == 1) Cabinets<SCHOOL_CabinetController_GroundFloor, SCHOOL_Ad_Cabinet>((a, c) => a.myCabinetControllerGROUND = c, (a, n) => a.ShowRewardedAd(n));
            else Cabinets<SCHOOL_CabinetController_TopFloor, SCHOOL_Ad_Cabinet>((a, c) => a.myCabinetControllerTOP = c, (a, n) => a.ShowRewardedAd(n));

            Tappable<SCHOOL_Ad_Computer>(6, c => { c.generateRewardProp = true; c.rewardProps = Props("Book", 2); }, t => t.triggerComputer = true);

            var rack = Make<SCHOOL_CostumeController>("CostumeRack", Racks);
            Ad<SCHOOL_Ad_Costume>(a => a.myCostumeController = rack, a => a.ShowRewardedAd());

            // The scene's existing PERSIST_PROPS is found rather than made, and it gets the three
            // delivery food prefabs.
            var props = Object.FindObjectOfType<PERSIST_PROPS>();
            props.iceCreamBag = PropPrefab("IceCreamBag").gameObject; props.pizzaBox = PropPrefab("PizzaBox").gameObject; props.burgerBag = PropPrefab("BurgerBag").gameObject;
            var delivery = Make<SCHOOL_DeliveryController>("Delivery");
            // The delivery controller's myButton is the ad's own Button, so both refer to one
            // button.
            delivery.myButton = Ad<SCHOOL_Ad_Delivery>(a => a.myController = delivery, a => a.ShowRewardedAd()).myButton;
            var door = Make<ENV_FrontDoor_SCHOOL>("FrontDoor", d => { d.myController = delivery; d.DeliveryBoxPosition = new Vector3(3, -3, -11); });
            // The door's myAnimator, left unset in init, also serves as the delivery controller's
            // DeliveryManAnimator.
            delivery.DeliveryManAnimator = door.myAnimator;

            var gym = Make<SCHOOL_GymController>("Gym");
            Ad<SCHOOL_Ad_Gym>(a => a.myController = gym, a => a.ShowRewardedAd());

            var vending = Make<SCHOOL_VendingMachineController>("VendingMachine", v =>
            {
                v.foodList = Props("Snack", 6); v.drinksList = Props("Soda", 6);
                // Spots(3, -3, 2) puts three food spots at x -3, -2 and -1, and Spots(3, 1, 2)
                // puts three drink-row spots at x 1, 2 and 3, all at y 2.
                v.foodTrayPositions01 = Spots(3, -3, 2); v.foodTrayPositions02 = Spots(3, 1, 2);
            });
            for (int i = 1; i <= 2; i++) { int n = i; Ad<SCHOOL_Ad_VendingMachine>(a => a.myController = vending, a => a.ShowRewardedAd(n), n); }
        }

        /// <summary>A cabinet controller: each Props list gets two prefabs, each shelf-collider object
        /// starts off and each ad button is a button whose click passes its place (1, 2, 3).</summary>
        static void Cabinets<TC, TA>(Action<TA, TC> link, Action<TA, int> click) where TC : Component where TA : Component
        {
            // count numbers the ad buttons as the fields are visited, so places follow the order
            // reflection returns the AdButton fields.
            int count = 0;
            Make<TC>(typeof(TC).Name, c =>
            {
                // Fields whose names match none of the three words are left for Fill, which runs
                // after this init.
                foreach (var f in typeof(TC).GetFields())
                    if (f.Name.Contains("Props")) f.SetValue(c, Props(f.Name, 2));
                    else if (f.Name.Contains("Colliders")) { var shelves = Obj(f.Name, c.transform); shelves.SetActive(false); f.SetValue(c, shelves); }
                    else if (f.Name.Contains("AdButton")) { int n = ++count; f.SetValue(c, Ad<TA>(a => link(a, c), a => click(a, n), n).gameObject); }
            });
        }

        /// <summary>An ad button named after its class and place, with its Button, animator and audio.</summary>
        static T Ad<T>(Action<T> link, Action<T> click, int place = 1) where T : Component
        {
            // myButton is set before link runs. The name adds the place, so the second Halloween
            // costume ad is HALLOWEEN_Ad_Costume2.
            var ad = Make<T>(typeof(T).Name + place, a => { Set(a, "myButton", a.gameObject.Add<Button>()); link(a); });
            ((Button)Get(ad, "myButton")).onClick.AddListener(() => click(ad));
            return ad;
        }

        /// <summary>A tappable screen (ATM, computer) on the tap layer with its Tap_Controller.</summary>
        static void Tappable<T>(float x, Action<T> init, Action<Tap_Controller> trigger) where T : Component
        {
            // The three fields are set by name with ifPresent false, so a T lacking any of them
            // makes Set throw.
            var screen = Make<T>(typeof(T).Name, s =>
            {
                Set(s, "myCollider", s.gameObject.Box(2, 3, false)); Set(s, "myAnimator", s.gameObject.Add<Animator>());
                Set(s, "mySpriteRenderer", s.gameObject.Add<SpriteRenderer>()); init(s);
            }, x, 0, House.TapLayer);
            screen.gameObject.Add(trigger);
        }

        /// <summary>A free timer whose unclicked button starts it; the radial timer starts hidden.</summary>
        static void Timer<T>(Action<T> items, Action<T> press) where T : Component
        {
            // speed is set before items runs, so items could override it. RadialTimer and
            // UnclickedButton are left for Fill to give as child objects.
            var timer = Make<T>(typeof(T).Name, t => { Set(t, "speed", 50f); items(t); });
            ((GameObject)Get(timer, "RadialTimer")).SetActive(false);
            ((GameObject)Get(timer, "UnclickedButton")).Add<Button>().onClick.AddListener(() => press(timer));
        }

        static void Racks(Component rack)
        {
            // ifPresent is true, so one Racks serves all three costume controllers and skips any
            // list a controller lacks. Spots(3, -6, 4) gives spots at x -6, -5 and -4, y 4.
            Set(rack, "costumeList", Props("Costume", 6), true); Set(rack, "costumeList02", Props("Gown", 6), true);
            Set(rack, "garmentBags01", Spots(3, -6, 4), true); Set(rack, "garmentBags02", Spots(3, 0, 4), true);
        }

        static List<GameObject> Spots(int count, float x, float y) =>
            Enumerable.Range(0, count).Select(i => Obj("Spot" + (x + i), null, x + i, y, -11)).ToList();

        public static List<GameObject> Props(string name, int count, Action<Prop_Controller> extra = null) =>
            Enumerable.Range(1, count).Select(i => { var p = PropPrefab(name + i); extra?.Invoke(p); return p.gameObject; }).ToList();

        public static Prop_Controller PropPrefab(string name) => Prop(Host.Prefab(name));

        /// <summary>A prop as House.Prop builds one, on the given root, kept by no roster.</summary>
        static Prop_Controller Prop(GameObject root) => House.Dress(root);

        /// <summary>
        /// Every object made here sits at z 0 with the given x, y and layer.
        /// </summary>
        static T Make<T>(string name, Action<T> init = null, float x = 0, float y = 0, int layer = 0) where T : Component =>
            With(Obj(name, null, x, y, 0, layer), init);

        static T With<T>(GameObject go, Action<T> init) where T : Component
        {
            var c = go.AddComponent<T>();
            init?.Invoke(c);
            // Fill runs after init, so fields init assigned are kept and only unset ones get
            // children.
            Fill(c);
            return c;
        }

        /// <summary>Gives each unset public engine field (object, sprite, component other than a
        /// collider or camera) a child object of the field's name; a LoadingBar carries an Image.</summary>
        static void Fill(Component c)
        {
            // Only public instance fields are considered.
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                // Skips fields already holding a live object, and any type outside the engine's
                // assembly, so game classes and plain values are left alone.
                if ((f.GetValue(c) as Object) != null || t.Assembly != typeof(GameObject).Assembly) continue;
                // Sprite fields get art named after the field instead of a child.
                if (t == typeof(Sprite)) { f.SetValue(c, Art(f.Name)); continue; }
                // Only a GameObject, or a Component that is not a Collider2D, Camera or
                // RectTransform, goes on to get a child.
                if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || typeof(Collider2D).IsAssignableFrom(t)
                    || t == typeof(Camera) || t == typeof(RectTransform))) continue;
                var child = Obj(f.Name, c.transform);
                if (f.Name == "LoadingBar") child.Add<Image>();
                // An Animator field, for example, gets a child holding a new Animator. A Transform
                // field gets the child's own transform, and a GameObject field the child itself.
                f.SetValue(c, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t));
            }
        }

        static void Set(object o, string field, object value, bool ifPresent = false)
        {
            var f = o.GetType().GetField(field);
            // With ifPresent false, a missing field leaves f null and SetValue throws; with
            // ifPresent true the field is skipped.
            if (f != null || !ifPresent) f.SetValue(o, value);
        }

        /// <summary>
        /// Throws if the field does not exist. Callers only ask for fields that Fill or Set has
        /// just filled.
        /// </summary>
        static object Get(object o, string field) => o.GetType().GetField(field).GetValue(o);
    }
}
