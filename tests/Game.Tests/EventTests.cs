/*
 * Drives the Halloween, hotel and school event scenes through their ad buttons, taps and drags. It
 * checks which props are spawned, how the star meter moves and what each controller shows or
 * hides. Each test registers a scene builder with EventScene, starts at build index 1, then
 * presses buttons and advances frames or time through Host. Spawned props are read from
 * PERSIST_PROPS.instance.allProps in spawn order, so Added(n) looks only at props after the first
 * n. Where a pick list is shrunk, presses run through Ends, so a selection loop that cannot finish
 * fails after ten seconds. Every test ends by asserting that Host recorded no errors.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The Halloween, hotel and school jobs, each started as the player starts it.</summary>
    public class EventTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Host.Reset runs before each one and no
        /// test starts from what the previous one left.
        /// </summary>
        public EventTests() { Host.Reset(); }

        /// <summary>
        /// Used where a scene holds one controller of the type, so there is no doubt about which
        /// object comes back.
        /// </summary>
        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
        static List<GameObject> AllProps => PERSIST_PROPS.instance.allProps;
        /// <summary>
        /// The frame after the click lets the click's effects show up before the next assert.
        /// </summary>
        static void Press(GameObject button) { button.GetComponent<Button>().Click(); Host.Frame(); }
        /// <summary>
        /// Picks the one T whose object is named after its type plus place:
        /// Press&lt;HALLOWEEN_Ad_Costume&gt;(2) clicks "HALLOWEEN_Ad_Costume2". Single throws when
        /// no object or several objects match, which fails the test.
        /// </summary>
        static void Press<T>(int place = 1) where T : Component =>
            Press(Object.FindObjectsOfType<T>().Single(a => a.name == typeof(T).Name + place).gameObject);
        /// <summary>
        /// Two frames after the load give the new scene's objects time to start before anything is
        /// looked up.
        /// </summary>
        static void Load(int index) { SceneManager.LoadScene(index); Host.Frames(2); }
        /// <summary>
        /// Runs 0.6 seconds first, so any meter change that lands over time is counted.
        /// </summary>
        static int Stars() { Host.Run(0.6f); return PERSISTENCE.instance.myStarMeter.meterCount; }
        static string[] Names(IEnumerable<GameObject> props) => props.Select(p => p.name).ToArray();
        /// <summary>
        /// Expected instance names: Clones("Potion", 1, 2) gives "Potion1(Clone)" and
        /// "Potion2(Clone)", Unity's naming for instantiated copies.
        /// </summary>
        static string[] Clones(string name, params int[] numbers) => numbers.Select(n => name + n + "(Clone)").ToArray();

        /// <summary>New props are kept by PERSIST_PROPS under the persistent props parent.</summary>
        static string[] Added(int before)
        {
            // allProps grows by appending, so skipping the count taken before an action leaves
            // exactly that action's props.
            var added = AllProps.Skip(before).ToList();
            // Assert.Same compares references, so each new prop must hang directly under
            // PropsParent.
            Assert.All(added, p => Assert.Same(PERSISTENCE.instance.PropsParent, p.transform.parent));
            return Names(added);
        }

        /// <summary>
        /// One frame after starting at index 1 lets the registered content start before the test
        /// acts on it.
        /// </summary>
        static void Start(System.Action content) { EventScene.Register(content); Host.Start(1); Host.Frame(); }

        /// <summary>Runs a job on a worker, so a job that never ends fails the test instead of hanging it.</summary>
        static void Ends(System.Action job) => Assert.True(System.Threading.Tasks.Task.Run(job).Wait(10000), "the job never ends");

        // ---- Halloween ----

        [Fact]
        public void HalloweenCabinetButtonsOpenTheFloorsCabinetWithItsPropsAndItStaysOpen()
        {
            // Scene 1 is the upstairs floor; its pantry button should bring two props.
            Start(EventScene.Halloween);
            Press(Find<HALLOWEEN_CabinetController_Upstairs>().PantryCabinetAdButton);
            Assert.Equal(Clones("PantryCabinetProps", 1, 2), Added(0));
            // Props spawned upstairs stay in allProps after the load, so the lab's props start at
            // index 2.
            Load(2);
            var ground = Find<HALLOWEEN_CabinetController_Downstairs>();
            Press(ground.LabAdButton);
            Assert.Equal(Clones("LabProps", 1, 2), Added(2));
            // The lab opens: its window hides and its colliders turn on, while the witch cabinet
            // stays closed.
            Assert.True(!ground.LabWindow.activeSelf && ground.LabColliders.activeSelf && ground.WitchCabinetWindow01.activeSelf);
            // Returning to scene 1 builds a fresh upstairs controller, so the pantry being open
            // proves that state is kept outside the scene. The bathroom cabinet must still be
            // closed.
            Load(1);
            var top = Find<HALLOWEEN_CabinetController_Upstairs>();
            Assert.True(!top.PantryCabinetWindow.activeSelf && !top.PantryCabinetAdButton.activeSelf && top.PantryCabinetColliders.activeSelf);
            Assert.True(top.BathroomCabinetWindow.activeSelf && top.BathroomCabinetAdButton.activeSelf && !top.BathroomCabinetColliders.activeSelf);
            // Two cabinet presses, one star each.
            Assert.Equal(2, Stars());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HalloweenCostumeRacksHangThreeNewCostumesEachAndEveryCostumeCanCome()
        {
            Start(EventScene.Halloween);
            var rack = Find<HALLOWEEN_CostumeController>();
            Press<HALLOWEEN_Ad_Costume>(1);
            Press<HALLOWEEN_Ad_Costume>(2);
            // Three on each rack's bags; two racks of a six-costume list bring all six, the last too.
            Assert.Equal(rack.garmentBags01.Concat(rack.garmentBags02).Select(b => b.transform.position), AllProps.Select(p => p.transform.position));
            // Sorting the names makes this a check that all six list entries came, in any order.
            Assert.Equal(Clones("Costume", 1, 2, 3, 4, 5, 6), Added(0).OrderBy(n => n));
            Assert.Equal(2, Stars());
            // A list of five still hangs three new costumes: the record excludes no more than the list can spare.
            rack.costumeList.RemoveAt(5);
            // After the sixth costume is removed, two more presses on rack 1 must return within
            // Ends' ten seconds.
            Ends(() => { Press<HALLOWEEN_Ad_Costume>(1); Press<HALLOWEEN_Ad_Costume>(1); });
            // Six props existed before; the two presses add indices 6–8 and 9–11. Added(9) is the
            // last press's three, and they must all differ.
            Assert.Equal(3, Added(9).Distinct().Count());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CauldronBrewsAPotionAndBrewsAgainOnceThePotionIsTaken()
        {
            Start(EventScene.Halloween);
            var cauldron = Find<HALLOWEEN_CauldronController>();
            // The cauldron's button is checked directly: disabled while a potion waits, enabled
            // once it is taken.
            var button = cauldron.CauldronAdButton.myButton;
            void Brew()
            {
                Press(button.gameObject);
                // The fresh potion is the only one still flagged uncollected; potions dragged away
                // earlier no longer count.
                var potion = Object.FindObjectsOfType<HALLOWEEN_Potion>().Single(p => p.uncollected);
                Assert.Equal(cauldron.PotionLocation.position, potion.transform.position);
                Assert.False(button.interactable);
                // The second argument is the drop point, not an offset, so the potion is carried
                // to world point (-8, 3).
                Host.Drag(potion.transform.position, new Vector2(-8, 3));
                Assert.True(button.interactable);
            }
            // Each brew must bring a potion, place it at PotionLocation and free the button again.
            for (int i = 0; i < 4; i++) Brew();
            // Each brew avoids the last three, so four brews bring all four potions, the last too.
            Assert.Equal(Clones("Potion", 1, 2, 3, 4), Added(0).OrderBy(n => n));
            // A list of three keeps brewing: the record excludes no more than the list can spare.
            cauldron.PotionList.RemoveAt(3);
            // With PotionList cut to three, three more brews must finish rather than spin in the
            // selection loop.
            Ends(() => { for (int i = 0; i < 3; i++) Brew(); });
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DinnerButtonServesTheTable()
        {
            Start(EventScene.Halloween);
            Press<HALLOWEEN_Ad_Dinner>();
            Assert.Equal(Clones("Dish", 1, 2), Added(0));
            // Each served dish carries XMAS_Dinner_Dish, and its portion collider must already be
            // enabled.
            Assert.All(AllProps, d => Assert.True(d.GetComponent<XMAS_Dinner_Dish>().PortionCollider2d.enabled));
            Assert.Equal(1, Stars());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void LaserTurnsADollWalkingIntoItANewFurColourUntilItsTimerRunsOut()
        {
            Start(EventScene.Halloween);
            var laser = Find<HALLOWEEN_LaserController>();
            var doll = Find<Doll_Controller>();
            // The colours are compared after sorting by r + g, so their order of arrival does not
            // matter.
            var colours = new List<Color>();
            for (int i = 0; i < 3; i++)
            {
                // Each round turns on the light, which locks the button until the light times out.
                Press(laser.LaserAdButton.gameObject);
                Assert.True(laser.LaserLight.activeSelf && !laser.LaserAdButton.myButton.interactable);
                // The doll is dragged to (6, -2) and takes a new fur colour there; the colour is
                // read right after the drop.
                Host.Drag(doll.transform.position, new Vector2(6, -2));
                colours.Add(doll.myBody.myBodySpriteRenderer.color);
                // Moving the doll on to (9, -2) and running 1.1 seconds lets the laser's timer run
                // out, so the light is off and the button is back.
                Host.Drag(doll.transform.position, new Vector2(9, -2));
                Host.Run(1.1f);
                Assert.True(!laser.LaserLight.activeSelf && laser.LaserAdButton.myButton.interactable);
            }
            // Each light avoids the last two colours, so three lights bring all three, the last too.
            Assert.Equal(PERSISTENCE.instance.furColours.OrderBy(c => c.r + c.g), colours.OrderBy(c => c.r + c.g));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TrickOrTreatRingsTheBellBringsACandyBagAndOpeningItSpillsItsContents()
        {
            Start(EventScene.Halloween);
            var house = Find<HALLOWEEN_TrickOrTreat>();
            // Clicked without a frame, so the doorbell and the locked button are checked at once.
            house.myButton.Click();
            Assert.True(house.doorbellSound.isPlaying && !house.myButton.interactable);
            // After 2.1 seconds the front door is hidden and a candy bag, linked back through
            // myHouse, stands at candyPosition.
            Host.Run(2.1f);
            var bag = Object.FindObjectsOfType<HALLOWEEN_Candy>().Single(c => c.myHouse == house);
            Assert.False(house.FrontDoor.activeSelf);
            Assert.Equal(house.candyPosition.position, bag.transform.position);
            // The first tap on the bag brings the door back, starts the radial timer and turns the
            // window lights off.
            Host.Tap(bag.transform.position);
            Assert.True(house.FrontDoor.activeSelf && house.RadialTimer.activeSelf && house.leftWindow.color == house.lightsOff);
            // The count before the second tap marks where the spilled sweets start in allProps.
            int before = AllProps.Count;
            // The second tap spills exactly four sweets.
            Host.Tap(bag.transform.position);
            Assert.Equal(Clones("Sweet", 1, 2, 3, 4), Added(before));
            // Twenty seconds gives the sweets time to land and the house time to reset.
            Host.Run(20);
            // The sweets settle on the floor.
            Assert.All(AllProps.Skip(before), s => Assert.True(s.GetComponent<Rigidbody2D>().isKinematic && s.transform.position.y > -5.1f));
            // Once done, the bag is gone, the bell button works again and the window lights are
            // back on.
            Assert.True(!bag.gameObject.activeSelf && house.myButton.interactable && house.leftWindow.color == house.lightsOn);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CandyBowlGivesCandiesUntilItIsEmpty()
        {
            Start(EventScene.Halloween);
            var bowl = Find<HALLOWEEN_CandyBowl>();
            // Each drag starting on the bowl gives one candy; two drags go to (-1, 2) and (3, 2).
            Host.Drag(bowl.transform.position, new Vector2(-1, 2));
            Host.Drag(bowl.transform.position, new Vector2(3, 2));
            var candies = Object.FindObjectsOfType<HALLOWEEN_Candy>().Where(c => c.myBowl == bowl).ToList();
            Assert.Equal(2, candies.Count);
            // Both candies are shown, already collected, and sit above y 2, where they were
            // dropped.
            Assert.All(candies, c => Assert.True(!c.uncollected && c.mySpriteRenderer.enabled && c.transform.position.y > 2));
            // After two candies the bowl shows its empty sprite.
            Assert.Same(bowl.emptyBowlImage, bowl.mySpriteRenderer.sprite);
            Assert.Empty(Host.Errors);
        }

        // ---- Hotel ----

        [Fact]
        public void TappingTheAtmGivesMoneyAndAStar()
        {
            Start(EventScene.Hotel);
            // A tap, not a button press, triggers the ATM: three banknotes and one star.
            Host.Tap(Find<HOTEL_Ad_ATM>().transform.position);
            Assert.Equal(Clones("Banknote", 1, 2, 3), Added(0));
            Assert.Equal(1, Stars());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HotelCostumeRacksHangThreeCostumesOnTheirBags()
        {
            Start(EventScene.Hotel);
            var rack = Find<HOTEL_CostumeController>();
            Press<HOTEL_Ad_Costume>(1);
            // Places 1 and 3 are pressed; the positions check below matches rack 1's bags first,
            // then rack 2's.
            Press<HOTEL_Ad_Costume>(3);
            Assert.Equal(rack.garmentBags01.Concat(rack.garmentBags02).Select(b => b.transform.position), AllProps.Select(p => p.transform.position));
            // The two racks give three costumes and three gowns, told apart by name prefix.
            Assert.Equal(3, Added(0).Count(n => n.StartsWith("Costume")));
            Assert.Equal(3, Added(0).Count(n => n.StartsWith("Gown")));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PoolTerraceServesIcecreamsOrDrinks()
        {
            Start(EventScene.Hotel);
            // Place 1 serves two ice creams and place 2 two cocktails, a star each.
            Press<HOTEL_Ad_PoolTerrace>(1);
            Assert.Equal(Clones("Icecream", 1, 2), Added(0));
            Press<HOTEL_Ad_PoolTerrace>(2);
            Assert.Equal(Clones("Cocktail", 1, 2), Added(2));
            Assert.Equal(2, Stars());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TennisAndPoolShopsOpenAndStayOpen()
        {
            Start(EventScene.Hotel);
            var shop = Find<HOTEL_ShopController>();
            // Each shop button gives two props.
            Press(shop.TennisShopButton);
            Assert.Equal(Clones("Racket", 1, 2), Added(0));
            Press(shop.PoolShopButton);
            Assert.Equal(Clones("Float", 1, 2), Added(2));
            // Reloading scene 1 builds a new shop controller. Both shops must come back open, with
            // their buttons hidden and their costume buttons shown.
            Load(1);
            shop = Find<HOTEL_ShopController>();
            Assert.True(!shop.TennisShopWindow.activeSelf && !shop.TennisShopButton.activeSelf && shop.TennisCostumeButton.activeSelf);
            Assert.True(!shop.PoolShopWindow.activeSelf && !shop.PoolShopButton.activeSelf && shop.PoolCostumeButton.activeSelf);
            // Triggers lists what the animator was sent; the pool costume got exactly one
            // "Reveal".
            Assert.Equal(new[] { "Reveal" }, shop.PoolCostumeAnimator.Triggers);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FreeTimersFillAndThenServeTheirItems()
        {
            Start(EventScene.Hotel);
            // The four timers share no type here, so their fields are read by name through
            // reflection.
            var timers = new Component[] { Find<HOTEL_Timer_Drink>(), Find<HOTEL_Timer_Icecream>(), Find<HOTEL_Timer_Restaurant>(), Find<HOTEL_Timer_Towels>() };
            GameObject Field(Component t, string name) => (GameObject)t.GetType().GetField(name).GetValue(t);
            // Each timer starts when its UnclickedButton is pressed.
            foreach (var t in timers) Press(Field(t, "UnclickedButton"));
            // After 1 second every radial timer runs and nothing has been served yet.
            Host.Run(1);
            Assert.All(timers, t => Assert.True(Field(t, "RadialTimer").activeSelf && !Field(t, "UnclickedButton").activeSelf));
            Assert.Empty(AllProps);
            // By 2.1 seconds all timers have served, in this order: drink, cone, two sandwiches,
            // two towels. Then each timer is back to its button.
            Host.Run(1.1f);
            Assert.Equal(new[] { "Drink(Clone)", "Cone(Clone)", "Sandwich1(Clone)", "Sandwich2(Clone)", "Towel1(Clone)", "Towel2(Clone)" }, Added(0));
            Assert.All(timers, t => Assert.True(!Field(t, "RadialTimer").activeSelf && Field(t, "UnclickedButton").activeSelf));
            Assert.Empty(Host.Errors);
        }

        // ---- School ----

        [Fact]
        public void SchoolCabinetButtonsOpenTheFloorsCabinetWithItsPropsAndItStaysOpen()
        {
            Start(EventScene.School);
            // The school mirrors the Halloween cabinets: scene 1 is the ground floor, scene 2 the
            // top floor.
            Press(Find<SCHOOL_CabinetController_GroundFloor>().CanteenAdButton);
            Assert.Equal(Clones("CanteenProps", 1, 2), Added(0));
            Load(2);
            var top = Find<SCHOOL_CabinetController_TopFloor>();
            // The top floor's props follow the two canteen props already in allProps.
            Press(top.SanCabinetAdButton);
            Assert.Equal(Clones("SanCabinetProps", 1, 2), Added(2));
            Assert.True(!top.SanCabinetWindow.activeSelf && top.SanCabinetColliders.activeSelf && top.LabCabinetWindow.activeSelf);
            // A fresh ground-floor controller must show the canteen open, with its button gone.
            // The trophy cabinet must still be closed and offered.
            Load(1);
            var ground = Find<SCHOOL_CabinetController_GroundFloor>();
            Assert.True(!ground.CanteenWindow.activeSelf && !ground.CanteenAdButton.activeSelf && ground.CanteenColliders.activeSelf);
            Assert.True(ground.TrophyCabinetWindow.activeSelf && ground.TrophyCabinetAdButton.activeSelf);
            Assert.Equal(2, Stars());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TappingTheComputerGivesItsReward()
        {
            Start(EventScene.School);
            // One tap on the computer gives two books and one star.
            Host.Tap(Find<SCHOOL_Ad_Computer>().transform.position);
            Assert.Equal(Clones("Book", 1, 2), Added(0));
            Assert.Equal(1, Stars());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SchoolCostumeRackHangsThreeCostumes()
        {
            Start(EventScene.School);
            Press<SCHOOL_Ad_Costume>();
            // With place 1 the three costumes go on garmentBags01 in spawn order.
            Assert.Equal(Find<SCHOOL_CostumeController>().garmentBags01.Select(b => b.transform.position), AllProps.Select(p => p.transform.position));
            Assert.Equal(3, Added(0).Distinct().Count());
            Assert.Equal(1, Stars());
            // A list of three hangs three costumes again and again: the record excludes no more than the list can spare.
            Find<SCHOOL_CostumeController>().costumeList.RemoveRange(3, 3);
            // With the list cut to three, two more presses must return; each press then has to use
            // the whole list.
            Ends(() => { Press<SCHOOL_Ad_Costume>(); Press<SCHOOL_Ad_Costume>(); });
            // Props 0–2 came first, the two presses add 3–5 and 6–8. Added(6) is the last press's
            // three, all distinct.
            Assert.Equal(3, Added(6).Distinct().Count());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FoodDeliveryOpensTheDoorBringsEachBagInTurnAndGivesTheButtonBack()
        {
            Start(EventScene.School);
            var door = Find<ENV_FrontDoor_SCHOOL>();
            var button = Find<SCHOOL_Ad_Delivery>().myButton;
            var bags = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                // Clicked directly; the button stays locked until the delivery completes.
                button.Click();
                Assert.False(button.interactable);
                // Each click sends one more "OpenDoor" trigger, so the count after round i is i +
                // 1.
                Assert.Equal(i + 1, door.myAnimator.Triggers.Count(t => t == "OpenDoor"));
                // The test calls the delivery steps itself. After one frame the newest
                // Prop_Controller, listed last, is the delivered bag.
                door.ActivateDelivery();
                door.CompleteDelivery();
                Host.Frame();
                bags.Add(Object.FindObjectsOfType<Prop_Controller>().Last().name);
                Assert.True(button.interactable);
            }
            // The bags come in a fixed order, one per delivery.
            Assert.Equal(new[] { "IceCreamBag(Clone)", "PizzaBox(Clone)", "BurgerBag(Clone)" }, bags);
            // Delivered bags are kept with the persistent props, so they stay after a scene change.
            Load(2);
            // After loading scene 2, allProps holds exactly the three bags, in delivery order.
            Assert.Equal(bags, Added(0));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void GymCyclesBasketballGymnasticsFootballAndKeepsItAcrossScenes()
        {
            Start(EventScene.School);
            // Exactly one sport is shown at a time; Single fails otherwise. The controller is
            // found anew on each call because a load replaces it.
            string Shown() => new[] { Find<SCHOOL_GymController>().Basketball, Find<SCHOOL_GymController>().Gymnastics, Find<SCHOOL_GymController>().Football }.Single(g => g.activeSelf).name;
            Assert.Equal("Basketball", Shown());
            Press<SCHOOL_Ad_Gym>();
            Assert.Equal("Gymnastics", Shown());
            // The sport chosen in scene 1 is still shown after loading scene 2.
            Load(2);
            Assert.Equal("Gymnastics", Shown());
            Press<SCHOOL_Ad_Gym>();
            Assert.Equal("Football", Shown());
            // After Football the cycle wraps back to Basketball.
            Press<SCHOOL_Ad_Gym>();
            Assert.Equal("Basketball", Shown());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void VendingMachineServesThreeFoodItemsOrThreeDrinks()
        {
            Start(EventScene.School);
            var machine = Find<SCHOOL_VendingMachineController>();
            // Two presses on tray 1 give six snacks.
            Press<SCHOOL_Ad_VendingMachine>(1);
            Press<SCHOOL_Ad_VendingMachine>(1);
            // Each item avoids the last five, so two trays of a six-item list bring all six, the last too.
            Assert.Equal(Clones("Snack", 1, 2, 3, 4, 5, 6), Added(0).OrderBy(n => n));
            // Tray 2 serves three sodas onto foodTrayPositions02, after the six snacks.
            Press<SCHOOL_Ad_VendingMachine>(2);
            Assert.All(Added(6), n => Assert.StartsWith("Soda", n));
            Assert.Equal(machine.foodTrayPositions02.Select(t => t.transform.position), AllProps.Skip(6).Select(p => p.transform.position));
            // Three presses so far, one star each.
            Assert.Equal(3, Stars());
            // A list of three keeps serving: the record excludes no more than the list can spare.
            machine.drinksList.RemoveRange(3, 3);
            // With drinksList cut to three, two more tray-2 presses must return. There are 9 props
            // before them and 15 after, so Added(12) is the last press's three.
            Ends(() => { Press<SCHOOL_Ad_VendingMachine>(2); Press<SCHOOL_Ad_VendingMachine>(2); });
            Assert.Equal(3, Added(12).Distinct().Count());
            Assert.Empty(Host.Errors);
        }

        // ---- The ad buttons' rule ----

        [Fact]
        public void AdButtonsHideWhileNoAdIsReadyOrTheStarMeterIsFull()
        {
            // All three event builders go into one scene, so every ad button is present at once.
            Start(() => { EventScene.Halloween(); EventScene.Hotel(); EventScene.School(); });
            // Ad components are picked out by "_Ad_" in their type name; the test expects 15
            // distinct types.
            var ads = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name.Contains("_Ad_")).ToList();
            // Reads the public buttonIsHidden field by name, since the ad types share no base with
            // it.
            bool Hidden(MonoBehaviour ad) => (bool)ad.GetType().GetField("buttonIsHidden").GetValue(ad);
            Assert.Equal(15, ads.Select(a => a.GetType()).Distinct().Count());
            // Advertisement.Ready is set by the test; one frame later every ad must be hidden.
            Advertisement.Ready = false;
            Host.Frame();
            Assert.All(ads, a => Assert.True(Hidden(a)));
            // Ads with a Button lose interactability; the ATM, which is tapped, loses its collider
            // instead.
            Assert.All(ads.Select(a => a.GetComponent<Button>()).Where(b => b != null), b => Assert.False(b.interactable));
            Assert.False(Find<HOTEL_Ad_ATM>().myCollider.enabled);
            Advertisement.Ready = true;
            Host.Frame();
            Assert.All(ads, a => Assert.False(Hidden(a)));
            // Eight ATM taps, then 0.6 seconds for the meter, are enough to set AdbuttonDisable.
            // All ads must hide again even though an ad is ready.
            for (int i = 0; i < 8; i++) Host.Tap(Find<HOTEL_Ad_ATM>().transform.position);
            Host.Run(0.6f);
            Assert.True(PERSISTENCE.instance.myStarMeter.AdbuttonDisable);
            Assert.All(ads, a => Assert.True(Hidden(a)));
            Assert.Empty(Host.Errors);
        }
    }
}
