// Builders for the Christmas and village content, built from the real classes with the fields set
// as the inspector would hold them. Each builder runs inside a scene block (see Start).
using System;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using static Example.Make;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// Assembles test scenes from the shared builders and wires each controller's references by
    /// hand, so the components under test start with every field filled. Start registers a scene-1
    /// block and starts the host on it. At load, the block lays down the core, gives PERSISTENCE
    /// its crumpled-outfit sprite, places three dolls and only then runs the content callback. That
    /// callback is where the other builders belong, as StockingGift and Costume look up
    /// PERSIST_PROPS in the live scene. Buttons are wired through ButtonOn, so a test presses them
    /// with Button.Click.
    /// </summary>
    public static class ChristmasScene
    {
        /// <summary>Loads scene 1 holding the persistent core and the given content.</summary>
        public static void Start(Action content)
        {
            // The lambda is stored, not run here: it executes when the host loads scene 1, so
            // everything content does also happens at that load.
            Host.RegisterScene(1, () =>
            {
                House.Core();
                // Looked up after House.Core, so the core must provide a PERSISTENCE; if none is
                // found, the assignment on the next line throws.
                var persistence = Object.FindObjectOfType<PERSISTENCE>();
                persistence.crumpledOutfitSprite = Art("crumpled");
                // The drawer's tabs expect a doll each; these three stand off to the right.
                for (int id = 1; id <= 3; id++) House.Doll(id, 27 + 3 * id, 1, 1, id);
                // Content runs last so its builders can find the core objects, such as
                // PERSIST_PROPS, that they parent to.
                content();
            });
            Host.Start(1);
        }

        /// <summary>The parts of a prop, as House.Prop gives them, on an existing object.</summary>
        public static Prop_Controller MakeProp(GameObject root, string tag = "Untagged", Action<Prop_Controller> init = null)
        {
            root.tag = tag;
            var prop = House.Dress(root);
            // init runs after dressing, so flags it sets, such as isDish or isportion, land on the
            // returned controller; a null init is skipped.
            init?.Invoke(prop);
            return prop;
        }

        public static Button ButtonOn(GameObject go, Action onClick)
        {
            // An existing Button is reused, so a second call on the same object adds another
            // listener to that one button rather than a second component.
            var button = go.GetComponent<Button>() ?? go.Add<Button>();
            // Wrapped in a new lambda to turn the Action into a UnityAction; because of that
            // wrapper, RemoveListener with the original Action cannot remove it.
            button.onClick.AddListener(() => onClick());
            return button;
        }

        static GameObject Tappable(string name, float x, float y, Action<Tap_Controller> flag)
        {
            var go = Obj(name, null, x, y, -1, House.TapLayer);
            go.Box(1, 1, false);
            go.Add<Tap_Controller>(flag);
            return go;
        }

        /// <summary>A serving dish prefab (a prop) with one hidden portion on it, a Food prop that is
        /// cloned back onto the dish as each portion is taken.</summary>
        public static GameObject DishPrefab(string name, XMAS_Dinner_Dish.sourceOfFood source, int servings = 3)
        {
            var root = Host.Prefab(name);
            // The root's BoxCollider2D, read below as InOvenCollider, comes from MakeProp, since
            // nothing else here adds one to the root.
            MakeProp(root, init: p => p.isDish = true);
            var portion = Obj(name + "Portion", root.transform, 0, 0, -0.5f);
            MakeProp(portion, "Food", p => p.isportion = true);
            // The portion starts with its art hidden and, a few lines on, its collider disabled,
            // so it is neither drawn nor found by Raycast or trigger checks until code enables
            // them.
            portion.GetComponentInChildren<SpriteRenderer>().enabled = false;
            // Bite goes under whichever child holds the portion's SortingGroup; if MakeProp gave
            // the portion none, the lookup is null and this line throws.
            Obj("Bite", portion.GetComponentInChildren<SortingGroup>().transform).Add<Prop_Food>();
            var portionCollider = portion.GetComponent<BoxCollider2D>();
            portionCollider.enabled = false;
            // The serving and the dish hold the same collider instance, so enabling it through
            // either one affects both.
            portion.Add<XMAS_Dinner_Serving>(s => { s.ServingDish = root.transform; s.myBoxCollider2D = portionCollider; });
            root.Add<XMAS_Dinner_Dish>(d =>
            {
                // inOven is derived from the source: it is true only for oven, so table dishes
                // start out of the oven. Only three portion sprites are set, whatever servings is.
                d.foodSource = source; d.inOven = source == XMAS_Dinner_Dish.sourceOfFood.oven; d.numberOfServings = servings;
                d.PortionCollider2d = portionCollider; d.InOvenCollider = root.GetComponent<BoxCollider2D>();
                d.mySpriteRenderer = root.GetComponentInChildren<SpriteRenderer>();
                d.portions01 = Art(name + "1"); d.portions02 = Art(name + "2"); d.portions03 = Art(name + "3");
            });
            return root;
        }

        /// <summary>A radial timer button: the idle graphic's Button starts it; the loading bar fills under the timer.</summary>
        static (GameObject unclicked, GameObject radial, GameObject bar) TimerParts(GameObject button)
        {
            var unclicked = Obj("Unclicked", button.transform);
            var radial = Obj("RadialTimer", button.transform);
            var bar = Obj("LoadingBar", radial.transform);
            // The bar starts empty at fillAmount 0 and the radial timer starts inactive, so only
            // the Unclicked graphic is live at first.
            bar.Add<Image>(i => i.fillAmount = 0);
            radial.SetActive(false);
            return (unclicked, radial, bar);
        }

        /// <summary>Gift boxes under the tree with the controller, the free timer button and the ad button.</summary>
        public static XMAS_Controller Gifts(int boxes, int presents)
        {
            var controller = Obj("XmasController").Add<XMAS_Controller>();
            for (int i = 0; i < boxes; i++)
            {
                // Boxes run along y = -3 from x = -6 in steps of 2; with three boxes they sit at
                // -6, -4 and -2.
                var box = Tappable("GiftBox" + i, -6 + 2 * i, -3, t => t.triggerXmasPresent = true);
                // Each box starts with its collider disabled and its renderer off, so it can be
                // neither tapped nor seen until something enables them.
                box.GetComponent<BoxCollider2D>().enabled = false;
                box.Add<XMAS_Present>(p =>
                {
                    p.isAvailable = true; p.myXMASController = controller; p.myBoxCollider2D = box.GetComponent<BoxCollider2D>();
                    p.mySpriteRenderer = box.Add<SpriteRenderer>(r => r.enabled = false); p.myAnimator = box.Add<Animator>();
                    // Each field gets its own Add call, so poof, sparkle, glow and confetti are
                    // four separate particle systems on one object, as are the two audio sources.
                    p.GiftBoxParticleSystemPoof = box.Add<ParticleSystem>(); p.GiftBoxParticleSystemSparkle = box.Add<ParticleSystem>();
                    p.GiftGlow_PE = box.Add<ParticleSystem>(); p.GiftConfetti_PE = box.Add<ParticleSystem>();
                    p.AudioSourceSparkle = box.Add<AudioSource>(); p.AudioSourcePoof = box.Add<AudioSource>();
                });
                controller.BoxList.Add(box);
            }
            for (int k = 0; k < presents; k++) controller.PresentList.Add(MakeProp(Host.Prefab("Present" + k)).gameObject);

            var timer = Obj("PresentTimerButton");
            var (unclicked, radial, bar) = TimerParts(timer);
            controller.TimerButton = timer.Add<XMAS_PresentButton_Free>(b =>
            {
                b.myXMASController = controller; b.UnclickedButton = unclicked; b.RadialTimer = radial; b.LoadingBar = bar; b.speed = 20;
                b.myAnimator = timer.Add<Animator>(); b.myAudioSource = timer.Add<AudioSource>();
            });
            // The listener reads controller.TimerButton at click time, not now, so it calls
            // whichever free button the field then holds.
            ButtonOn(unclicked, () => controller.TimerButton.TimerButtonPressed(true));

            var ad = Obj("PresentAdButton");
            controller.AdButton = ad.Add<XMAS_PresentButton_AdView>(b =>
            {
                b.myXMASController = controller; b.timerButton = timer; b.myAnimator = ad.Add<Animator>(); b.myAudioSource = ad.Add<AudioSource>();
            });
            ButtonOn(ad, () => controller.AdButton.ShowRewardedAd());
            return controller;
        }

        /// <summary>The oven with nine dishes to serve in turn, and its free timer button.</summary>
        public static XMAS_Oven Oven(float x, float y)
        {
            var go = Obj("Oven", null, x, y);
            var oven = go.Add<XMAS_Oven>(o =>
            {
                o.mySpriteRenderer = go.Add<SpriteRenderer>(r => r.sprite = Art("ovenClosed")); o.myAudioSource = go.Add<AudioSource>();
                // closedDoor is read back from the renderer, so it is the same Sprite instance set
                // just above.
                o.closedDoor = o.mySpriteRenderer.sprite; o.openDoor = Art("ovenOpen");
                // All nine dishes use the oven source, so each starts with inOven true.
                for (int i = 0; i < 9; i++) o.DishList.Add(DishPrefab("OvenDish" + i, XMAS_Dinner_Dish.sourceOfFood.oven));
            });
            var timer = Obj("OvenTimerButton");
            var (unclicked, radial, bar) = TimerParts(timer);
            oven.TimerButton = timer.Add<XMAS_OvenButton_Free>(b =>
            {
                b.myXMASOven = oven; b.UnclickedButton = unclicked; b.RadialTimer = radial; b.LoadingBar = bar; b.speed = 20;
                b.myAnimator = timer.Add<Animator>(); b.myAudioSource = timer.Add<AudioSource>();
            });
            ButtonOn(unclicked, () => oven.TimerButton.TimerButtonPressed(true));
            return oven;
        }

        /// <summary>The dinner table: nine covered dishes in a row at y = 3 (x = -8, -6 ... 8, in the
        /// order Fish, Greens, Cake, Ham, Carrots, Pudding, Turkey, Potatoes, Sauce) and its serve button.</summary>
        public static XMAS_DinnerController Dinner()
        {
            var controller = Obj("DinnerTable").Add<XMAS_DinnerController>();
            var names = new[] { "Fish", "Greens", "Cake", "Ham", "Carrots", "Pudding", "Turkey", "Potatoes", "Sauce" };
            for (int i = 0; i < names.Length; i++)
            {
                // Worked example: Carrots has i = 4, so its cover sits at -8 + 2·4 = 0; like the
                // gift boxes, each cover starts with its collider off and its renderer hidden.
                var cover = Tappable(names[i] + "Cover", -8 + 2 * i, 3, t => t.triggerXmasServingDish = true);
                cover.GetComponent<BoxCollider2D>().enabled = false;
                var dish = DishPrefab(names[i], XMAS_Dinner_Dish.sourceOfFood.table);
                var covered = cover.Add<XMAS_Dinner_CoveredDish>(c =>
                {
                    c.myXMASDinnerController = controller; c.thisDish = dish; c.myBoxCollider2D = cover.GetComponent<BoxCollider2D>();
                    c.mySpriteRenderer = cover.Add<SpriteRenderer>(r => r.enabled = false); c.myAnimator = cover.Add<Animator>();
                    c.GiftBoxParticleSystemPoof = cover.Add<ParticleSystem>(); c.GiftBoxParticleSystemSparkle = cover.Add<ParticleSystem>();
                    c.AudioSourceSparkle = cover.Add<AudioSource>(); c.AudioSourcePoof = cover.Add<AudioSource>();
                });
                // Reflection needs a public instance field on XMAS_DinnerController named exactly
                // as in names; GetField returns null for any other name, and SetValue then throws.
                typeof(XMAS_DinnerController).GetField(names[i]).SetValue(controller, covered);
            }
            ButtonOn(Obj("ServeDinnerButton"), controller.ServeDinner);
            return controller;
        }

        /// <summary>A plate on the table (tag Plate, a trigger) that food is dropped on.</summary>
        public static XMAS_Plate Plate(float x, float y)
        {
            var plate = Obj("Plate", null, x, y, 0, 0, "Plate");
            plate.Box(2, 1);
            return plate.Add<XMAS_Plate>();
        }

        /// <summary>A small gift in the stocking: a prop whose art is hidden until it is taken.</summary>
        public static Prop_Controller StockingGift(float x, float y)
        {
            // Parented under PERSIST_PROPS, so this builder only works once the core exists, that
            // is, inside Start's content.
            var root = Obj("StockingGift", PERSIST_PROPS_Transform(), x, y, -2);
            var prop = MakeProp(root, init: p => p.isInStocking = true);
            root.Add<XMAS_Stocking>();
            root.GetComponentInChildren<SpriteRenderer>().enabled = false;
            return prop;
        }

        static Transform PERSIST_PROPS_Transform() => Object.FindObjectOfType<PERSIST_PROPS>().transform;

        public static XMAS_TV Tv(float x, float y)
        {
            var go = Tappable("XmasTV", x, y, t => t.triggerAd = true);
            return go.Add<XMAS_TV>(t => { t.mySpriteRenderer = go.Add<SpriteRenderer>(); t.tvOn = Art("tvOn"); t.tvOff = Art("tvOff"); });
        }

        /// <summary>The tree (tapped to watch an ad) and the portrait whose frame lights count the ads.</summary>
        public static XMAS_TreeButton TreeAndPortrait(float x, float y)
        {
            // The portrait always goes at (6, 3); only the tree uses the x and y arguments.
            var portrait = Obj("Portrait", null, 6, 3);
            var lights = Obj("Lights", portrait.transform);
            var p = portrait.Add<XMAS_Portrait>(q =>
            {
                // Fills the fields Light01 to Light08 by name, each a hidden SpriteRenderer under
                // the Lights object; a missing field makes SetValue throw.
                for (int i = 1; i <= 8; i++)
                    typeof(XMAS_Portrait).GetField("Light0" + i).SetValue(q, Obj("Light0" + i, lights.transform).Add<SpriteRenderer>(r => r.enabled = false));
                q.LightsGameobject = lights;
                q.myPortraitSpriteRenderer = portrait.Add<SpriteRenderer>(r => r.sprite = Art("portraitEmpty"));
                q.ElfPortriat = Art("elfPortrait");
                // Santa and the elf are placed at x = 40 and 42, y = -4, apart from the rest of
                // the content.
                q.Santa = Obj("Santa", null, 40, -4); q.Elf = Obj("Elf", null, 42, -4);
                q.SantaParticleSystem = q.Santa.Add<ParticleSystem>(); q.ElfParticleSystem = q.Elf.Add<ParticleSystem>();
            });
            var tree = Tappable("XmasTree", x, y, t => t.triggerXmasTreeAd = true);
            return tree.Add<XMAS_TreeButton>(b => { b.MyPortrait = p; b.mySpriteRenderer = tree.Add<SpriteRenderer>(); });
        }

        /// <summary>The village pie table: six pies served in turn at PiePosition by its button.</summary>
        public static VILL_PieController PieTable(Vector3 piePosition)
        {
            var go = Obj("PieTable");
            var pies = go.Add<VILL_PieController>(c =>
            {
                c.PiePosition = piePosition; c.myPE = go.Add<ParticleSystem>(); c.mySE = go.Add<AudioSource>();
                // All six pies are table-source, so each starts with inOven false.
                for (int i = 0; i < 6; i++) c.Pies.Add(DishPrefab("Pie" + i, XMAS_Dinner_Dish.sourceOfFood.table));
            });
            ButtonOn(Obj("PieButton"), pies.ServeDinner);
            return pies;
        }

        /// <summary>The village washing machine (tag Machine, a trigger) with its open door and ad button.</summary>
        public static VILL_WashingMachineButton_AdView WashingMachine(float x, float y)
        {
            var machine = Obj("WashingMachine", null, x, y, 0, 0, "Machine");
            machine.Box(2, 2);
            var container = machine.Add<MACHINE_Container>();
            var door = Obj("WashingMachineDoor", machine.transform, 0, 0, -1).Add<ENV_Door>(d =>
            {
                d.typeOfMachine = ENV_Door.MachineType.WashingMachine; d.doorOpen = true;
                d.openDoor = Art("machineDoorOpen"); d.closedDoor = Art("machineDoorClosed");
            });
            door.mySpriteRenderer = door.gameObject.Add<SpriteRenderer>(r => r.sprite = door.openDoor);
            door.myAudioSource = door.gameObject.Add<AudioSource>();
            var go = Obj("WashButton");
            var button = go.Add<VILL_WashingMachineButton_AdView>(b =>
            {
                b.myWashingMachineContainer = container; b.MyWashingMachineDoor = door; b.myAnimator = go.Add<Animator>();
                b.myAudioSource = go.Add<AudioSource>(); b.ButtonAudioSource = go.Add<AudioSource>();
            });
            // myButton is the Button that ButtonOn adds to the WashButton object itself, whose
            // click calls ShowRewardedAd.
            button.myButton = ButtonOn(go, button.ShowRewardedAd);
            return button;
        }

        /// <summary>A costume prop (tag Costume) lying crumpled on the floor.</summary>
        public static Prop_Costume Costume(float x, float y, int outfit)
        {
            var root = Obj("Costume", PERSIST_PROPS_Transform(), x, y, -2);
            MakeProp(root, "Costume");
            return root.Add<Prop_Costume>(c =>
            {
                c.costumeOutfitIndex = outfit; c.isFolded = false; c.costumeCrumples = true;
                // mySpriteRenderer is the first renderer found under the root, the one MakeProp
                // provided.
                c.mySpriteRenderer = root.GetComponentInChildren<SpriteRenderer>(); c.myPropStack = root.Add<Prop_Stackable>();
            });
        }

        /// <summary>The hotel afternoon tea: table 1 gets two cupcakes, a pie and a teapot from its ad button.</summary>
        public static XMAS_OvenButton_AdView AfternoonTea()
        {
            var table = Obj("AfternoonTea");
            var tea = table.Add<HOTEL_AfternoonTeaController>(t =>
            {
                t.myPE01 = table.Add<ParticleSystem>(); t.myPE02 = table.Add<ParticleSystem>(); t.mySE = table.Add<AudioSource>();
                // These calls only add to lists already held by the controller, so those lists
                // must exist before this init runs.
                t.cupCakesTable01.Add(MakeProp(Host.Prefab("Cupcake0")).gameObject);
                t.cupCakesTable01.Add(MakeProp(Host.Prefab("Cupcake1")).gameObject);
                t.PiesTable01.Add(DishPrefab("TeaPie", XMAS_Dinner_Dish.sourceOfFood.table));
                t.TeaPot01 = MakeProp(Host.Prefab("TeaPot")).gameObject;
            });
            var go = Obj("AfternoonTeaButton");
            var button = go.Add<XMAS_OvenButton_AdView>(b =>
            {
                b.myAfternoonTeaController = tea; b.myAnimator = go.Add<Animator>(); b.myAudioSource = go.Add<AudioSource>();
            });
            button.myButton = ButtonOn(go, () => button.ShowRewardedAd(1));
            return button;
        }
    }
}
