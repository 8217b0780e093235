/*
 * Drives the Christmas scene's gift boxes, oven, dinner table, plate, TV, tree portrait, pie
 * table, washing machine and afternoon tea through simulated clicks, taps, drags and elapsed time,
 * then checks the objects' public state. Each test builds its objects inside Start, resolved
 * through the static import of ChristmasScene, and captures the built component into a local for
 * later steps. The constructor resets the host and reseeds the static gift history before every
 * test. Every test ends by asserting that the host recorded no errors.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.ChristmasScene;

namespace Game.Tests
{
    public class ChristmasTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for every test, so this constructor runs
        /// before each one.
        /// </summary>
        public ChristmasTests()
        {
            Host.Reset();
            // LastFiveGifts is read through the type name, so it is static and would otherwise
            // carry over from the previous test; slots 1 to 5 are set to 1000 here, and slot 0 is
            // left untouched.
            for (int i = 1; i <= 5; i++) XMAS_Controller.LastFiveGifts[i] = 1000;
        }

        /// <summary>
        /// Returns the component's world position as a Vector2, dropping z, so positions compare in
        /// the plane whatever their depth.
        /// </summary>
        static Vector2 At(Component c) => c.transform.position;
        /// <summary>
        /// True when any recorded analytics event carries exactly the given name.
        /// </summary>
        static bool Logged(string name) => Analytics.Events.Any(e => e.name == name);

        /// <summary>
        /// One timer run reveals exactly one box and puts the timer back in its ready state; the
        /// box becomes available again only once its present has been dragged off it.
        /// </summary>
        [Fact]
        public void FreeTimerRevealsAGiftBoxThatUnwrapsIntoAPresentWhichFreesItsBoxWhenPickedUp()
        {
            XMAS_Controller xmas = null;
            Start(() => xmas = Gifts(2, 6));
            var timer = xmas.TimerButton;
            var box = xmas.BoxList[0].GetComponent<XMAS_Present>();

            timer.UnclickedButton.GetComponent<Button>().Click();
            Assert.True(timer.RadialTimer.activeSelf);
            // 5.1 seconds is just past the countdown that the assertions below expect to have
            // finished.
            Host.Run(5.1f);

            Assert.False(box.isAvailable);
            Assert.True(box.mySpriteRenderer.enabled && box.myBoxCollider2D.enabled);
            Assert.Equal(1, xmas.boxCounter);
            Assert.True(timer.UnclickedButton.activeSelf && !timer.RadialTimer.activeSelf);
            // After the reveal the loading bar is expected to be full while currentAmount is back
            // at zero.
            Assert.True(timer.LoadingBar.GetComponent<Image>().fillAmount >= 1);
            Assert.Equal(0, timer.currentAmount);

            Host.Tap(At(box));
            Assert.False(box.mySpriteRenderer.enabled || box.myBoxCollider2D.enabled);
            // The present is found through its presentSlot pointing back at the tapped box; that
            // link is what frees the box later.
            var present = Object.FindObjectsOfType<Prop_Controller>().Single(p => p.presentSlot == box.gameObject);
            // nextPresent is read after the tap, so the expected name uses its value at that
            // moment, e.g. 3 gives "Present3(Clone)".
            Assert.Equal("Present" + xmas.nextPresent + "(Clone)", present.name);
            Assert.Equal(At(box), At(present));

            // Dragging the present to (2, 0) takes it off the box, and that alone must make the
            // box available and bring boxCounter back to zero.
            Host.Drag(At(present), new Vector2(2, 0));
            Assert.True(box.isAvailable);
            Assert.Equal(0, xmas.boxCounter);
            Assert.True(present.presentReceivedFromSanta);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// With four boxes, the first ad reveals three and leaves one; the second reveals only the
        /// last box, which sets allBoxesUsed and sends "Hide" to both the ad and timer buttons.
        /// </summary>
        [Fact]
        public void AdButtonRevealsUpToThreeBoxesAndHidesBothButtonsWhenTheBoxesRunOut()
        {
            XMAS_Controller xmas = null;
            Start(() => xmas = Gifts(4, 6));
            var adButton = xmas.AdButton.GetComponent<Button>();

            adButton.Click();
            // The expected flags follow BoxList order, so boxes are revealed from the front of the
            // list.
            Assert.Equal(new[] { false, false, false, true }, xmas.BoxList.Select(b => b.GetComponent<XMAS_Present>().isAvailable));
            Assert.False(xmas.allBoxesUsed);

            adButton.Click();
            Assert.All(xmas.BoxList, b => Assert.False(b.GetComponent<XMAS_Present>().isAvailable));
            Assert.True(xmas.allBoxesUsed);
            // AdsWatched counts both clicks even though the second found only one box left.
            Assert.Equal(2, xmas.AdButton.AdsWatched);
            Assert.Contains("Hide", xmas.AdButton.myAnimator.Triggers);
            Assert.Contains("Hide", xmas.TimerButton.myAnimator.Triggers);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Two ad clicks reveal all six boxes, three at a time, and tapping each must give six
        /// distinct present names with the gift history as the constructor seeds it.
        /// </summary>
        [Fact]
        public void SixGiftsInARowAreSixDifferentPresents()
        {
            XMAS_Controller xmas = null;
            Start(() => xmas = Gifts(6, 6));
            xmas.AdButton.GetComponent<Button>().Click();
            xmas.AdButton.GetComponent<Button>().Click();

            foreach (var box in xmas.BoxList) Host.Tap(box.transform.position);

            // Only Prop_Controllers with a presentSlot are counted, which leaves out any other
            // prop in the scene.
            var presents = Object.FindObjectsOfType<Prop_Controller>().Where(p => p.presentSlot != null).Select(p => p.name).ToList();
            Assert.Equal(6, presents.Count);
            Assert.Equal(6, presents.Distinct().Count());
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// A finished oven timer opens the door and places a dish inside; dragging the dish out
        /// closes the door and re-arms the timer.
        /// </summary>
        [Fact]
        public void OvenTimerServesADishBehindTheOpenDoorAndTakingItOutClosesTheDoor()
        {
            XMAS_Oven oven = null;
            Start(() => oven = Oven(4, -2));
            var timer = oven.TimerButton;

            timer.UnclickedButton.GetComponent<Button>().Click();
            Host.Run(5.1f);

            Assert.True(oven.doorOpen);
            // Assert.Same compares references, so the renderer must hold the very openDoor sprite.
            Assert.Same(oven.openDoor, oven.mySpriteRenderer.sprite);
            Assert.False(timer.RadialTimer.activeSelf || timer.UnclickedButton.activeSelf);
            var dish = oven.nextDish.GetComponent<XMAS_Dinner_Dish>();
            Assert.True(dish.inOven);
            // The dish appears at the oven's own position, the (4, -2) it was built at.
            Assert.Equal(new Vector2(4, -2), At(dish));
            Assert.Contains(dish.gameObject, PERSIST_PROPS.instance.allProps);

            // Taking the dish out is what closes the door, restores closedDoor, shows the timer
            // button again and raises dishCounter to 1.
            Host.Drag(At(dish), new Vector2(-3, -3));
            Assert.False(oven.doorOpen);
            Assert.Same(oven.closedDoor, oven.mySpriteRenderer.sprite);
            Assert.True(timer.UnclickedButton.activeSelf);
            Assert.False(dish.inOven);
            // Out of the oven, the portion collider is on and the in-oven collider is off.
            Assert.True(dish.PortionCollider2d.enabled && !dish.InOvenCollider.enabled);
            Assert.Equal(1, oven.dishCounter);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DinnerRoundUncoversADishWhosePortionsStackOnAPlateUntilTheDishIsEmpty()
        {
            XMAS_DinnerController dinner = null;
            XMAS_Plate plate = null;
            Start(() => { dinner = Dinner(); plate = Plate(0, -3); });

            // The button is found by its object name, so this lookup depends on that exact name.
            Object.FindObjectsOfType<Button>().Single(b => b.name == "ServeDinnerButton").Click();
            var revealed = new[] { dinner.Fish, dinner.Greens, dinner.Cake };
            Assert.All(revealed, c => Assert.True(c.mySpriteRenderer.enabled && c.myBoxCollider2D.enabled));
            // The turkey is not part of this round: its collider stays off while the three others
            // are shown.
            Assert.False(dinner.Turkey.myBoxCollider2D.enabled);

            Host.Tap(At(dinner.Fish));
            Assert.False(dinner.Fish.mySpriteRenderer.enabled);
            var dish = Object.FindObjectOfType<XMAS_Dinner_Dish>();
            Assert.Equal(At(dinner.Fish), At(dish));

            // Each drag drops one portion one unit below the plate's centre; after three the dish
            // object is deactivated and the plate reports three slots filled and full.
            for (int i = 0; i < 3; i++) Host.Drag(At(dish), At(plate) - new Vector2(0, 1));
            Assert.False(dish.gameObject.activeSelf);
            Assert.Equal(3, plate.slotsFilled);
            Assert.True(plate.plateIsFull);
            Assert.All(new[] { plate.firstProp, plate.secondProp, plate.thirdProp }, f => Assert.Same(plate.transform, f.transform.parent));

            // The top portion is kept in a local before the drag so it can still be checked after
            // leaving the plate.
            var top = plate.thirdProp;
            Host.Drag(At(plate), new Vector2(4, -2));
            Assert.Equal(2, plate.slotsFilled);
            Assert.Same(PERSIST_PROPS.instance.transform, top.transform.parent);
            // Only the new top portion, secondProp, has an enabled collider and the one beneath
            // stays off, so only the top of the stack can be picked up.
            Assert.True(plate.secondProp.GetComponent<Collider2D>().enabled);
            Assert.False(plate.firstProp.GetComponent<Collider2D>().enabled);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void StockingGiftShowsWhenTaken()
        {
            Prop_Controller gift = null;
            Start(() => gift = StockingGift(-4, 0));
            // Once the stocking gift is dragged from its spot, its child sprite renderer must be
            // enabled.
            Host.Drag(At(gift), new Vector2(0, -1));
            Assert.True(gift.GetComponentInChildren<SpriteRenderer>().enabled);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ChristmasTvShowsARewardedAdWhenTappedAndReportsTheResult()
        {
            XMAS_TV tv = null;
            Start(() => tv = Tv(-5, 2));
            // One frame is run first so the TV has set its on sprite before it is checked.
            Host.Frame();
            Assert.Same(tv.tvOn, tv.mySpriteRenderer.sprite);

            Host.Tap(At(tv));
            // Tapping must show exactly one ad, on the "rewardedVideo" placement, and log both the
            // TV's start and complete events.
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
            Assert.True(Logged("Ad_Start_TV") && Logged("Ad_Complete_TV"));
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Each tap counts as one watched ad and lights one more bulb: after seven, Light07 is on
        /// and Light08 off; the eighth shows ElfPortriat and places Santa at (9.5, -4.1, -22); 2.1
        /// seconds later the lights go out; eight more, sixteen in all, place the Elf there and
        /// hide the lights object.
        /// </summary>
        [Fact]
        public void TreeAdsLightThePortraitFrameWithSantaAtEightAndTheElfAtSixteen()
        {
            XMAS_TreeButton tree = null;
            Start(() => tree = TreeAndPortrait(-3, 0));
            var portrait = tree.MyPortrait;

            for (int i = 0; i < 7; i++) Host.Tap(At(tree));
            Assert.True(portrait.Light07.enabled && !portrait.Light08.enabled);

            Host.Tap(At(tree));
            Assert.Equal(8, tree.AdsWatched);
            Assert.True(portrait.Light08.enabled);
            Assert.Same(portrait.ElfPortriat, portrait.myPortraitSpriteRenderer.sprite);
            Assert.Equal(new Vector3(9.5f, -4.1f, -22), portrait.Santa.transform.position);
            Host.Run(2.1f);
            Assert.False(portrait.Light01.enabled || portrait.Light08.enabled);

            for (int i = 0; i < 8; i++) Host.Tap(At(tree));
            Assert.Equal(new Vector3(9.5f, -4.1f, -22), portrait.Elf.transform.position);
            Assert.False(portrait.LightsGameobject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PieButtonServesTheNextPieAsAPropWithAStar()
        {
            VILL_PieController pies = null;
            Start(() => pies = PieTable(new Vector3(2, -1, -2)));

            // The pie button is found by its object name; the first pie served is Pie0, parented
            // to PERSIST_PROPS at the table's full position, z included, and nextPie moves on to
            // 1.
            Object.FindObjectsOfType<Button>().Single(b => b.name == "PieButton").Click();
            var pie = Object.FindObjectOfType<XMAS_Dinner_Dish>();
            Assert.Equal("Pie0(Clone)", pie.name);
            Assert.Equal(new Vector3(2, -1, -2), pie.transform.position);
            Assert.Same(PERSIST_PROPS.instance.transform, pie.transform.parent);
            Assert.Contains(pie.gameObject, PERSIST_PROPS.instance.allProps);
            Assert.True(pie.PortionCollider2d.enabled);
            Assert.Equal(1, pies.nextPie);

            // The star is added only after a short delay, so 0.6 seconds are run before reading
            // the meter.
            Host.Run(0.6f);
            Assert.Equal(1, PERSISTENCE.instance.myStarMeter.meterCount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WashingMachineAdClosesTheDoorAndAfterAFinishedAdWashesTheCostumesOpensTheDoorAndGivesAStar()
        {
            VILL_WashingMachineButton_AdView wash = null;
            Prop_Costume costume = null;
            Start(() => { wash = WashingMachine(5, -2); costume = Costume(0, -2, 2); });
            var machine = wash.myWashingMachineContainer;
            var door = wash.MyWashingMachineDoor;

            // Dropping the costume at (5, -3) puts it into the machine as its firstProp, still
            // unfolded.
            Host.Drag(At(costume), new Vector2(5, -3));
            Assert.Same(costume.gameObject, machine.firstProp);
            Assert.False(costume.isFolded);

            // The click closes the door and disables the button at once, before any ad is shown.
            wash.myButton.Click();
            Assert.False(door.doorOpen);
            Assert.False(wash.myButton.interactable);
            // At 2.1 seconds the ad has been shown but the door is still shut; the wash completes
            // only after 2.6 more, 4.7 seconds in all.
            Host.Run(2.1f);
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
            Assert.False(door.doorOpen);

            Host.Run(2.6f);
            Assert.True(door.doorOpen);
            Assert.True(costume.isFolded);
            // Index 2 matches the 2 passed to Costume when it was built.
            Assert.Same(PERSISTENCE.instance.foldedOutfitList[2], costume.mySpriteRenderer.sprite);
            Assert.True(wash.myButton.interactable);
            Assert.Equal(1, PERSISTENCE.instance.myStarMeter.meterCount);
            Assert.True(Logged("Ad_Complete_WashingMachineButton"));

            // A skipped ad puts the door back and the button comes back with the next ready ad.
            Advertisement.NextResult = ShowResult.Skipped;
            wash.myButton.Click();
            Host.Run(2.1f);
            Assert.True(Logged("Ad_Skip_WashingMachineButton"));
            Assert.True(door.doorOpen);
            Assert.True(wash.myButton.interactable);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AfternoonTeaButtonServesItsTableWithAStar()
        {
            XMAS_OvenButton_AdView button = null;
            Start(() => button = AfternoonTea());

            button.myButton.Click();
            var served = PERSIST_PROPS.instance.allProps.Select(p => p.name).ToList();
            // The order of allProps is asserted, so the four items must be registered in exactly
            // this order.
            Assert.Equal(new[] { "Cupcake0(Clone)", "Cupcake1(Clone)", "TeaPie(Clone)", "TeaPot(Clone)" }, served);
            Assert.All(PERSIST_PROPS.instance.allProps, p => Assert.Same(PERSIST_PROPS.instance.transform, p.transform.parent));
            // FindObjectOfType returns a single dish, and its portion collider must already be on.
            Assert.True(Object.FindObjectOfType<XMAS_Dinner_Dish>().PortionCollider2d.enabled);

            Host.Run(0.6f);
            Assert.Equal(1, PERSISTENCE.instance.myStarMeter.meterCount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AfternoonTeaButtonCannotBePressedWhileTheStarMeterIsFull()
        {
            XMAS_OvenButton_AdView button = null;
            Start(() => button = AfternoonTea());
            PERSISTENCE.instance.myStarMeter.AdbuttonDisable = true;
            // A frame runs after AdbuttonDisable is set so the button sees the full meter before
            // it is clicked; it then hides and serves nothing.
            Host.Frame();

            button.myButton.Click();
            Assert.Contains("Hide", button.myAnimator.Triggers);
            Assert.Empty(PERSIST_PROPS.instance.allProps);
            Assert.Empty(Host.Errors);
        }
    }
}
