/*
 * Tests that drive the prop scenes built by PropScene with simulated touches and frames, then
 * check how props behave: landing on floors and shelves, being held or worn by a doll, eaten,
 * binned, flushed, dispensed, stacked in machines, carried in containers and unpacked from
 * deliveries. Each test passes a build delegate to Start, acts through Drop, Tap, Drag, Press and
 * Lift, lets physics settle with Host.Run or Host.Frames, and ends by checking that Host.Errors is
 * empty. The build delegate runs again whenever scene 1 is loaded. Some tests reassign their
 * captured locals that way, and others guard against building twice.
 */
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Example.Make;
using static Game.Tests.PropScene;

namespace Game.Tests
{
    public class PropTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this clears the static Host before every
        /// test and no scenes, touches or errors carry over from an earlier test.
        /// </summary>
        public PropTests() { Host.Reset(); }

        [Fact]
        public void DroppedPropLandsOnTheShelfOnTopAndOnlyThisLevelsPropsShowAfterALoad()
        {
            Prop_Controller cup = null, jug = null, upstairs = null;
            // Every prop starts at y -4.5, which is the room floor's y of -5 plus the 0.5
            // floorOffset that Prop sets. "Upstairs" belongs to level 2 and is built while level 1
            // is showing.
            Start(() =>
            {
                House.Floor("Shelf", 5, 0, 4, 0);
                cup = Prop("Cup", -4, -4.5f);
                jug = Prop("Jug", -2, -4.5f);
                upstairs = Prop("Upstairs", 2, -4.5f, level: 2);
            });
            // A prop from another level is expected to be hidden by a zero scale rather than
            // removed.
            Assert.Equal(Vector3.zero, upstairs.transform.localScale);

            // Drop lifts the finger one unit below the target, at (5, 2). The held cup's centre is
            // then at (5, 3), above the shelf whose top is y 0.
            Drop(cup, 5, 3);
            Host.Run(2);

            Assert.Equal("Shelves", cup.mySortingGroup.sortingLayerName);
            // After settling, the cup stands on the shelf at y 0 + 0.5 floorOffset = 0.5. It is
            // kinematic, so physics no longer moves it.
            Assert.True(cup.myRigidbody2D.isKinematic && Mathf.Abs(cup.transform.position.y - 0.5f) < 0.01f);
            // The cup was dropped after the jug, so it is expected to draw in front of it.
            Assert.True(cup.mySortingGroup.sortingOrder > jug.mySortingGroup.sortingOrder);

            // Loading scene 2 swaps which level shows. The props themselves are kept, so the same
            // references can still be checked.
            SceneManager.LoadScene(2);
            Host.Frames(2);
            // The level-1 cup is hidden by scale and its collider is turned off, so it cannot be
            // touched upstairs.
            Assert.True(cup.transform.localScale == Vector3.zero && !cup.myBoxCollider2D.enabled);
            Assert.True(upstairs.transform.localScale == Vector3.one && upstairs.myRigidbody2D.simulated);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PropBehindAClosedCupboardDoorFallsPastTheHiddenShelf()
        {
            Prop_Controller cup = null;
            Start(() =>
            {
                // The shelf's last argument differs from the visible shelf's 0. The door below
                // covers this shelf.
                House.Floor("HiddenShelf", 5, 0, 4, -2);
                var door = Obj("CupboardDoor", null, 5, 1, 0, 0, "CupboardDoor");
                // The closed door's collider is 4 by 4 around (5, 1), so it spans y -1 to 3 and
                // covers the whole drop point.
                door.Add<ENV_Door>(d => d.DoorColliderClosed = door.Box(4, 4));
                cup = Prop("Cup", -4, -4.5f);
            });

            // The cup's centre is released at (5, 2), inside the closed door's box. The test
            // expects it to fall past the shelf and onto the room floor.
            Drop(cup, 5, 2);
            Host.Run(2);

            Assert.Equal("Floor01", cup.mySortingGroup.sortingLayerName);
            // No cupboard is counted, because the closed door kept the cup out.
            Assert.Equal(0, cup.cupboardCount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PropDroppedOnAPawIsHeldAndTakingItBackFreesThePaw()
        {
            Prop_Controller ball = null;
            // With dollX 0, doll 1 stands at (0, 1), so its head and paws are on screen and within
            // reach of the drops that follow.
            Start(() => ball = Prop("Ball", -4, -4.5f), dollX: 0);
            var doll = Doll1;
            var paw = doll.myLeftArm.GetComponent<Doll_Arm>();

            // The drop point (-1.4, 1) is to the doll's left of centre, where the test expects the
            // left arm to be.
            Drop(ball, -1.4f, 1);
            Host.Run(1);

            // A held prop is reparented under the paw so that it moves with the arm.
            Assert.Same(paw.transform, ball.transform.parent);
            Assert.True(paw.armIsBent && paw.currentlyHoldingProp && doll.holdingPropInLeftPaw);
            // The hold is also recorded in the prop's saved state, and the holding doll is given
            // by its number (1).
            Assert.True(ball.propSavedState.isBeingHeld && ball.propSavedState.dollBeingHeldBy == 1);

            // Taking the ball away and dropping it on open floor has to clear all three holding
            // flags on the paw and the doll together.
            Drop(ball, -4, -3);
            Host.Run(2);

            // A freed prop goes back under its Props parent.
            Assert.Same(ball.Props, ball.transform.parent);
            Assert.False(paw.armIsBent || paw.currentlyHoldingProp || doll.holdingPropInLeftPaw);
            Assert.Equal("Floor01", ball.mySortingGroup.sortingLayerName);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HatDroppedOnTheHeadIsWornWithEarsTuckedAndGlassesOnTheFace()
        {
            Prop_Controller hat = null, glasses = null, beard = null;
            ENV_Bed bed = null;
            Start(() =>
            {
                // The bed is used later in the test, when the doll is dragged into it.
                bed = House.Bed("Bed", 6, -3, 1);
                hat = Prop("Hat", -4, -4.5f, "Hat");
                hat.gameObject.Add<Prop_Hat>();
                glasses = Prop("Glasses", 4, -4.5f, "Accessory");
                glasses.gameObject.Add<Prop_Accessory>(a => a.thisAccessoryType = Prop_Accessory.kindOfAccessory.glasses);
                beard = Prop("Beard", 2, -4.5f, "Accessory");
                beard.gameObject.Add<Prop_Accessory>(a => a.thisAccessoryType = Prop_Accessory.kindOfAccessory.beard);
            }, dollX: 0);
            var head = Doll1.myHead;
            var face = Doll1.myFace;

            // Both drops go straight through to the head and face with no settling run between
            // them. The hat is aimed at y 2.6, above the glasses at y 2.1.
            Drop(hat, 0, 2.6f);
            Drop(glasses, 0, 2.1f);
            Host.Run(1);

            Assert.Same(head.transform, hat.transform.parent);
            Assert.True(head.isWearingHat && hat.isChildedToDoll);
            // Wearing a hat swaps the head's sprite for headForHat, which is checked here by
            // reference.
            Assert.Same(head.headForHat, head.mySpriteRenderer.sprite);
            Assert.Same(face.transform, glasses.transform.parent);
            // The face keeps a reference to the worn glasses object as well as a flag.
            Assert.True(face.isWearingGlasses && face.glassesOnHead == glasses.gameObject);

            // In bed, the hat worn into it and a beard put on there, each put back by two fingers at once, are turned once only.
            Host.Drag(Doll1.transform.position, bed.transform.position);
            // Half a second lets the doll settle in the bed before the beard is dropped onto its
            // face's current position.
            Host.Run(0.5f);
            Drop(beard, face.transform.position.x, face.transform.position.y);
            // The taps are offset from the props' centres (+0.3 for the beard, -0.4 for the hat)
            // but still land on them.
            TwoFingerTap(beard.transform.position + new Vector3(0.3f, 0));
            TwoFingerTap(hat.transform.position + new Vector3(-0.4f, 0));
            // Both props are expected at exactly 90 degrees, to two decimal places, which is a
            // single quarter turn. A second turn would give 180.
            Assert.All(new[] { hat, beard }, p => Assert.Equal(90f, p.transform.eulerAngles.z, 2));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CostumeDroppedOnTheBodyIsWornAndTheOldOutfitIsLeftAsAProp()
        {
            Prop_Controller dress = null;
            Prop_Costume costume = null;
            Start(() =>
            {
                dress = Prop("Dress", -4, -4.5f, "Costume");
                // The stack part is a child of the dress's art, made by Part, and the costume
                // takes it as its prop stack.
                var stack = Part(dress, "Stack").Add<Prop_Stackable>();
                costume = dress.gameObject.Add<Prop_Costume>(c => { c.costumeOutfitIndex = 2; c.mySpriteRenderer = dress.mySpriteRenderer; c.myPropStack = stack; });
            }, dollX: 0);
            var body = Doll1.myBody;
            var outfits = PERSISTENCE.instance;

            // Dropped on the doll, then once more before it falls clear: the outfits swap there and back, none is lost.
            Drop(dress, 1, 1);
            // The second drop comes before any settling run, while the dress is still over the
            // doll.
            Drop(dress, 1, 1);
            // After two swaps the body is back on outfit 0 and the dress on outfit 2, so neither
            // outfit was lost or duplicated.
            Assert.Equal((0, 2), (body.currentOutfitIndex, costume.costumeOutfitIndex));

            // A single drop at (0, 1), followed by a settling run, makes the swap that is kept.
            Drop(dress, 0, 1);
            Host.Run(1);

            // The doll now wears outfit 2. Its standing sprite comes from PERSISTENCE's list at
            // that index, and the old outfit 0 is left on the dress as its folded sprite.
            Assert.Equal(2, body.currentOutfitIndex);
            Assert.Same(outfits.OutfitListForStandingOutfit[2], body.mySpriteRenderer.sprite);
            Assert.Contains("Yummy", Doll1.myHead.myAnimator.Triggers);
            Assert.Equal(0, costume.costumeOutfitIndex);
            Assert.Same(outfits.foldedOutfitList[0], dress.mySpriteRenderer.sprite);

            // Tapping the doll afterwards must not undo the outfit, so the sprite is checked
            // again.
            Host.Tap(Doll1.transform.position);
            Assert.Same(outfits.OutfitListForStandingOutfit[2], body.mySpriteRenderer.sprite);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FoodIsEatenAFullGlassIsDrunkAndABottlePoursIntoAGlass()
        {
            Prop_Controller apple = null, cup = null, glass = null, bottle = null;
            Prop_Drink cupDrink = null, glassDrink = null;
            Prop_Bottle pour = null;
            Start(() =>
            {
                apple = Prop("Apple", -6, -4.5f, "Food");
                Part(apple, "Food").Add<Prop_Food>();
                cup = Prop("Cup", -4, -4.5f, "Drink");
                // The cup starts full and the glass empty, so the cup can be drunk and the glass
                // can be filled.
                cupDrink = Glass(cup, true);
                glass = Prop("Glass", 4, -4.5f, "Drink");
                glassDrink = Glass(glass, false);
                bottle = Prop("Bottle", 6, -4.5f, "Bottle");
                var art = bottle.mySpriteRenderer.gameObject;
                // The bottle's script sits on the art object, not the prop root. It holds 2 units
                // of a red liquid that differs from the glasses' blue.
                pour = art.Add<Prop_Bottle>(b =>
                {
                    b.unitsInBottle = 2; b.liquidColor = new Color(1, 0, 0); b.HalfBottleImage = Art("half"); b.FullBottleImage = Art("full");
                    b.contentsSpriteRenderer = Obj("Contents", art.transform).Add<SpriteRenderer>();
                    b.mySortingGroup = art.GetComponent<UnityEngine.Rendering.SortingGroup>(); b.myAnimator = art.Add<Animator>(); b.myAudioSource = art.Add<AudioSource>();
                });
            }, dollX: 0);
            var head = Doll1.myHead;
            var mouth = head.GetComponentInChildren<Doll_Mouth>();

            // y 2.35 aims at the doll's mouth. No settling run is needed, because eating happens
            // at once.
            Drop(apple, 0, 2.35f);
            Assert.False(apple.gameObject.activeSelf);
            Assert.Contains("Yummy", head.myAnimator.Triggers);
            Assert.True(mouth.myParticleSystem.isPlaying && mouth.myAudioSource.isPlaying);
            // Eating also logs a "FoodEaten" analytics event. It is checked in Unity's recorded
            // Analytics events.
            Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.Item1 == "FoodEaten");

            // The triggers are cleared so that the "Yummy" checked next comes from drinking, not
            // from the apple.
            head.myAnimator.Triggers.Clear();
            Drop(cup, 0, 2.35f);
            Assert.False(cupDrink.glassIsFull);
            Assert.Contains("DRINK", cupDrink.myAnimator.Triggers);
            Assert.Contains("Yummy", head.myAnimator.Triggers);
            // DrinkFromProp is called by hand, standing in for the drink clip's event. Only after
            // it runs is the liquid hidden.
            cup.GetComponentInChildren<Prop_DrinkController>().DrinkFromProp();
            Assert.False(cupDrink.mySpriteRenderer.enabled);

            // The finger lifts at (4, -4.8) with the bottle centred at (4, -3.8), above the glass
            // at (4, -4.5).
            Drop(bottle, 4, -3.8f);
            // One pour takes a single unit (2 to 1) and switches the bottle to its half image.
            Assert.Equal(1, pour.unitsInBottle);
            Assert.Same(pour.HalfBottleImage, pour.contentsSpriteRenderer.sprite);
            // The filled glass takes the bottle's red, replacing the blue that Glass set.
            Assert.True(glassDrink.glassIsFull && glassDrink.mySpriteRenderer.enabled && glassDrink.mySpriteRenderer.color == new Color(1, 0, 0));
            Assert.Empty(Host.Errors);
        }

        // A glass: Prop_Drink on the prop, its liquid a sprite of the art, and the drink clip's event holder.
        static Prop_Drink Glass(Prop_Controller prop, bool full)
        {
            // The liquid is a child sprite of the art, so it sorts with the art's SortingGroup.
            // The controller on the art reaches the drink through myDrink.
            var art = prop.mySpriteRenderer.gameObject;
            var drink = prop.gameObject.Add<Prop_Drink>(d =>
            {
                d.glassIsFull = full; d.liquidColor = new Color(0, 0, 1); d.myCollider = prop.GetComponent<BoxCollider2D>();
                d.mySpriteRenderer = Obj("Liquid", art.transform).Add<SpriteRenderer>();
                d.mySortingGroup = art.GetComponent<UnityEngine.Rendering.SortingGroup>(); d.myAnimator = prop.gameObject.Add<Animator>();
            });
            art.Add<Prop_DrinkController>(c => c.myDrink = drink);
            return drink;
        }

        [Fact]
        public void OpenBinSwallowsADroppedPropAndToiletPaperIsFlushed()
        {
            ENV_Bin bin = null;
            GameObject binMouth = null, toilet = null;
            Prop_Controller cup = null, sheet = null;
            Start(() =>
            {
                // The bin body is on the tap layer, so a tap opens it. Its mouth child sits 0.5
                // above at (4, -3.5) and carries the "Bin" tag.
                var binObj = Obj("Bin", null, 4, -4, 0, House.TapLayer);
                binObj.Box(1.5f, 1.5f, false);
                binMouth = Obj("BinMouth", binObj.transform, 0, 0.5f, 0, 0, "Bin");
                binMouth.Add<AudioSource>();
                binMouth.Add<ParticleSystem>();
                bin = binObj.Add<ENV_Bin>(b =>
                {
                    b.mySpriteRenderer = binObj.Add<SpriteRenderer>(); b.myAudioSource = binObj.Add<AudioSource>();
                    b.openLid = Art("open"); b.closedLid = Art("closed");
                    // The mouth's trigger starts disabled. A prop dropped there only disappears
                    // after a tap has opened the bin.
                    b.triggerCollider = binMouth.Add<CircleCollider2D>(c => { c.isTrigger = true; c.enabled = false; });
                });
                binObj.Add<Tap_Controller>(t => t.triggerBin = true);
                toilet = Obj("Toilet", null, -6, -4, 0, 0, "Toilet");
                toilet.Box(1.5f, 1.5f);
                toilet.Add<AudioSource>();
                toilet.Add<ParticleSystem>();
                cup = Prop("Cup", 0, -4.5f);
                // The sheet comes from a downstairs-left holder set to 5 sheets, and the test
                // moves its Prop_Controller.
                sheet = ToiletRollHolder(-2, 2, 5).mySheetOfToiletPaper.GetComponent<Prop_Controller>();
            });

            // Opening enables the trigger and shows the open-lid sprite together.
            Host.Tap(bin.transform.position);
            Assert.True(bin.binOpen && bin.triggerCollider.enabled && bin.mySpriteRenderer.sprite == bin.openLid);
            // The cup's centre is released at (4, -3.2), within the bin mouth's circle, and the
            // cup is expected to be deactivated at once.
            Drop(cup, 4, -3.2f);
            Assert.False(cup.gameObject.activeSelf);
            Assert.True(binMouth.GetComponent<AudioSource>().isPlaying && binMouth.GetComponent<ParticleSystem>().isPlaying);

            // Toilet paper dropped over the toilet at (-6, -4) is flushed. It is both deactivated
            // and marked disabled in its saved state, which lets it stay gone after a load.
            Drop(sheet, -6, -3.5f);
            Assert.True(!sheet.gameObject.activeSelf && sheet.propSavedState.isDisabled);
            Assert.True(toilet.GetComponent<AudioSource>().isPlaying && toilet.GetComponent<ParticleSystem>().isPlaying);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ToiletRollHolderDispensesUntilEmptyIsRefilledByANewRollAndKeepsItsCount()
        {
            ENV_ToiletRollHolder holder = null;
            Prop_Controller roll = null;
            Start(() =>
            {
                // The holder starts with 2 sheets, so two takes empty it.
                holder = ToiletRollHolder(4, 0, 2);
                roll = Prop("Roll", -4, -4.5f, "ToiletRoll");
                roll.gameObject.Add<Prop_Toiletry>(t => t.thisToiletry = Prop_Toiletry.toiletryType.ToiletPaperRoll);
            });
            var persistence = PERSISTENCE.instance;
            // Sheets counts every toilet-paper object, counting both the taken sheets and the one
            // waiting in the holder.
            int Sheets() => Object.FindObjectsOfType<Prop_ToiletPaper>().Length;

            Drop(holder.mySheetOfToiletPaper, -6, -2);
            // Taking a sheet lowers both the holder and PERSISTENCE from 2 to 1. A new sheet
            // appears in the holder, so the count is 2.
            Assert.True(holder.sheetsRemaining == 1 && persistence.sheetsLeftDownstairs01 == 1 && Sheets() == 2);
            Drop(Object.FindObjectsOfType<Prop_ToiletPaper>().Last(), -4, -2);
            // The second take empties the holder. No new sheet replaces it, so the count stays at
            // 2.
            Assert.True(holder.empty && holder.mySpriteRenderer.sprite == holder.emptyRoll && Sheets() == 2);

            // A roll dropped on the holder at (4, 0) is used up and refills it. PERSISTENCE goes
            // to 10 and a new sheet appears, so the count is 3.
            Drop(roll, 4, 0);
            Assert.True(!roll.gameObject.activeSelf && !holder.empty && holder.mySpriteRenderer.sprite == holder.fullRoll);
            Assert.True(persistence.sheetsLeftDownstairs01 == 10 && Sheets() == 3);
            Drop(Object.FindObjectsOfType<Prop_ToiletPaper>().Last(), -2, -2);
            Assert.Equal(4, Sheets());

            // Reloading scene 1 runs the build delegate again, so holder now refers to a newly
            // built holder. That holder shows 9, which is 10 minus the one sheet taken, because
            // the first PERSISTENCE keeps its count and the new one's setting of 2 does not apply.
            SceneManager.LoadScene(1);
            Host.Frames(2);
            Assert.Equal(9, holder.sheetsRemaining);
            Assert.Same(holder, persistence.toiletRollHolderDownstairsLeft);
            // The first sheet found points back at the rebuilt holder, the same one PERSISTENCE
            // now records.
            Assert.Same(holder, Object.FindObjectsOfType<Prop_ToiletPaper>().First().myToiletRollHolder);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void KitchenRollHolderDispensesUntilEmptyIsRefilledAndKeptAcrossLoads()
        {
            ENV_KitchenRollHolder holder = null;
            Prop_Controller roll = null;
            Start(() =>
            {
                holder = KitchenRollHolder(4, 0, 2);
                roll = Prop("KitchenRoll", -4, -4.5f, "KitchenRoll");
                roll.gameObject.Add<Prop_KitchenPaper_Roll>();
            });
            // The build delegate reassigns holder on reload, so a copy is kept to check that the
            // original object survives.
            var kept = holder;
            Prop_KitchenPaper_Sheet Next() => Object.FindObjectsOfType<Prop_KitchenPaper_Sheet>().Last();

            // Same counting as the toilet roll: 2 sheets, each take lowers the count by one, and 0
            // shows the empty sprite.
            Drop(holder.mySheetOfKitchenPaper, -6, -2);
            Assert.Equal(1, holder.sheetsRemaining);
            Drop(Next(), -2, -2);
            Assert.True(holder.empty && holder.mySpriteRenderer.sprite == holder.emptyRoll);

            // The roll refills the holder to 10. One more take leaves 9.
            Drop(roll, 4, 0);
            Assert.True(!roll.gameObject.activeSelf && holder.sheetsRemaining == 10 && holder.mySpriteRenderer.sprite == holder.fullRoll);
            Drop(Next(), 0, -2);
            Assert.Equal(9, holder.sheetsRemaining);

            SceneManager.LoadScene(1);
            Host.Frames(2);
            // After the reload, the holder built again by the delegate is gone. Only the kept
            // original remains as the instance, still at 9.
            Assert.True(ENV_KitchenRollHolder.instance == kept && kept.sheetsRemaining == 9);
            Assert.Single(Object.FindObjectsOfType<ENV_KitchenRollHolder>());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ShampooWashesTheHairAndPerfumeSpraysWhileHeld()
        {
            Prop_Controller shampoo = null, perfume = null;
            Prop_Toiletry spray = null;
            Start(() =>
            {
                shampoo = Prop("Shampoo", -4, -4.5f, "Shampoo");
                shampoo.gameObject.Add<Prop_Toiletry>(t => t.thisToiletry = Prop_Toiletry.toiletryType.Shampoo);
                perfume = Prop("Perfume", 4, -4.5f, "Perfume");
                spray = perfume.gameObject.Add<Prop_Toiletry>(t => { t.thisToiletry = Prop_Toiletry.toiletryType.Perfume; t.myParticleSystem = Part(perfume, "Spray").Add<ParticleSystem>(p => p.loop = true); });
            }, dollX: 0);
            var head = Doll1.myHead;

            // y 2.6 puts the shampoo on the doll's head. The effect's play count shows how many
            // uses were taken from the bottle's 3.
            Drop(shampoo, 0, 2.6f);
            Assert.True(head.shampooPE.isPlaying);
            Assert.Equal(3 - head.shampooPE.PlayCount, shampoo.GetComponent<Prop_Toiletry>().numberOfUses);

            // Ten frames of holding the perfume keep its looping spray running.
            Press(perfume.transform.position);
            Host.Frames(10);
            Assert.True(spray.myParticleSystem.isPlaying);
            // Lifting the finger stops the spray, and Lift runs one frame.
            Lift(perfume.transform.position);
            Assert.False(spray.myParticleSystem.isPlaying);
            // Two more presses follow. After all three, the spray is expected to have started only
            // twice in total and not to be running.
            Press(perfume.transform.position);
            Lift(perfume.transform.position);
            Press(perfume.transform.position);
            Assert.Equal(2, spray.myParticleSystem.PlayCount);
            Assert.False(spray.myParticleSystem.isPlaying);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WashingMachineStacksUpToFivePropsAndOnlyTheTopOneComesOut()
        {
            var socks = new Prop_Controller[6];
            MACHINE_Container machine = null;
            Start(() =>
            {
                // The machine puts its slots in the props' parent's space: the parent sits so they fall in the machine.
                Object.FindObjectOfType<PERSIST_PROPS>().transform.position = new Vector3(-58.8f, 11.26f, 0);
                // The machine is at (0, -1.5) and is 2 by 2, so every later drop at that point
                // lands inside it.
                var go = Obj("WashingMachine", null, 0, -1.5f, 0, 0, "Machine");
                go.Box(2, 2);
                machine = go.Add<MACHINE_Container>();
                // The socks[5] == null condition stops the loop from building socks again when the
                // delegate reruns on a reload. The x positions are -8, -6, -4, 4, 6 and 8, which
                // keeps the first and last three away from the machine.
                for (int i = 0; i < 6 && socks[5] == null; i++)
                {
                    socks[i] = Prop("Sock" + i, 0, 0);
                    socks[i].transform.position = new Vector3(i < 3 ? -8 + 2 * i : 2 * i - 2, -4.5f, -11);
                }
            });

            // Five socks fill the machine. Only the top one (the fifth) keeps its collider, so
            // only it can be taken out.
            foreach (var sock in socks.Take(5)) Drop(sock, 0, -1.5f);
            Assert.All(socks.Take(5), s => Assert.True(s.inMachine));
            Assert.All(socks.Take(4), s => Assert.False(s.myBoxCollider2D.enabled));

            // Upstairs and back: the house's new machine is the full one, and the sixth sock stays out.
            UpstairsAndBack();
            // The machine variable now holds the rebuilt machine. The sixth sock dropped on it is
            // refused and falls to the floor.
            Drop(socks[5], 0, -1.5f);
            Host.Run(2);
            // The full count of 5 comes back from PERSISTENCE, and the fifth slot still refers to
            // sock 4.
            Assert.True(machine.containerIsFull && PERSISTENCE.instance.slotsFilled == 5 && machine.fifthProp == socks[4].gameObject);
            Assert.True(!socks[5].inMachine && socks[5].mySortingGroup.sortingLayerName == "Floor01");

            // Dragging from the machine takes the top sock (4). The count drops to 4, and sock 3's
            // collider is turned back on so that it becomes the next one out.
            Host.Drag(new Vector2(0, -1), new Vector2(6, -2));
            Assert.True(!socks[4].inMachine && machine.slotsFilled == 4 && !machine.containerIsFull && socks[3].myBoxCollider2D.enabled);
            // A second drag takes sock 3, and PERSISTENCE follows the count down to 3.
            Host.Drag(new Vector2(0, -1), new Vector2(-6, -2));
            Assert.True(!socks[3].inMachine && PERSISTENCE.instance.slotsFilled == 3);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PropDroppedInACarryContainerTravelsWithItAndComesOutAgain()
        {
            Prop_Controller basket = null, apple = null;
            Prop_Container container = null;
            Start(() =>
            {
                basket = Prop("Basket", -4, -4.5f);
                // The basket is 2 by 1.6 around y -4.5, so it spans y -5.3 to -3.7. The container
                // child sits 0.3 higher and is 1.6 by 1, so it spans y -4.7 to -3.7.
                basket.GetComponent<BoxCollider2D>().size = new Vector2(2, 1.6f);
                var inside = Obj("Container", basket.transform, 0, 0.3f, 0, 0, "Container");
                inside.Box(1.6f, 1);
                container = inside.Add<Prop_Container>();
                apple = Prop("Apple", 4, -4.5f);
            });

            // The apple's centre is released at (-4, -4), inside the container's box.
            Drop(apple, -4, -4);
            Host.Run(1);
            Assert.Same(container.transform, apple.transform.parent);
            Assert.True(apple.inContainer && apple.myRigidbody2D.isKinematic && container.propsInContainer.Contains(apple.gameObject));

            // Grabbing at y -5.1 hits the basket below the container. Moving it 6 units right
            // shifts the apple with it, from x -4 to x 2.
            Host.Drag(new Vector2(-4, -5.1f), new Vector2(2, -3));
            Host.Run(2);
            Assert.True(apple.inContainer && Vector2.Distance(new Vector2(2, -4), apple.transform.position) < 0.01f);

            // Dropping the apple on open floor takes it out of the container. It must leave the
            // container's list, return under Props and become kinematic-free on the floor layer.
            Drop(apple, 6, -2);
            Host.Run(2);
            Assert.True(apple.transform.parent == apple.Props && !apple.inContainer && container.propsInContainer.Count == 0);
            Assert.Equal("Floor01", apple.mySortingGroup.sortingLayerName);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FryingPanOnTheHobSizzlesWhileTheBurnersAreOn()
        {
            Prop_Controller pan = null;
            Prop_FryingPan frying = null;
            Machine_Kitchen_Hob hob = null;
            Start(() =>
            {
                // The worktop is a floor at y -1. The hob's 2 by 1 box sits at y -0.5, just above
                // it.
                House.Floor("Worktop", 4, -1, 3, 0);
                var top = Obj("Hob", null, 4, -0.5f, 0, 0, "Hob");
                top.Box(2, 1);
                hob = top.Add<Machine_Kitchen_Hob>();
                // The burner knobs are on the tap layer at (4, -2), and tapping them toggles the
                // hob.
                var knobs = Obj("Knobs", null, 4, -2, 0, House.TapLayer);
                knobs.Box(1, 0.5f, false);
                knobs.Add<ENV_Hob_Burners>(b => { b.myHob = hob; b.myAnimator = knobs.Add<Animator>(); });
                knobs.Add<Tap_Controller>(t => t.triggerHob = true);
                pan = Prop("Pan", -4, -4.5f);
                var sizzle = Part(pan, "Sizzle");
                // The sizzle child is given a Renderer alongside its looping particle system.
                sizzle.Add<Renderer>();
                frying = pan.gameObject.Add<Prop_FryingPan>(f => { f.myParticleSystem = sizzle.Add<ParticleSystem>(p => p.loop = true); f.mySortingGroup = pan.mySpriteRenderer.GetComponent<UnityEngine.Rendering.SortingGroup>(); });
            });

            // The finger lifts at (4, -0.5) over the hob. The pan registers as over the hob but
            // stays silent while the burners are off.
            Drop(pan, 4, 0.5f);
            Host.Run(1);
            Assert.True(frying.isOverHob && !frying.myParticleSystem.isPlaying);

            Host.Tap(new Vector2(4, -2));
            Assert.True(hob.isOn);
            // The sizzle only starts on a later frame after the burners are turned on, so a run is
            // needed before the check.
            Host.Run(1);
            Assert.True(frying.myParticleSystem.isPlaying);
            // A second tap turns the burners off, and the sizzle stops at once.
            Host.Tap(new Vector2(4, -2));
            Assert.False(frying.myParticleSystem.isPlaying);
            Assert.Empty(Host.Errors);
        }

        // A package that arrives closed: hidden art, a large collider, particles and a sound; a template without x.
        static T Package<T>(string tag, float? x) where T : MonoBehaviour
        {
            // With an x, the package is a scene prop on the floor. Without one, it is an
            // Instantiate template outside the scene.
            var prop = x is float at ? Prop(typeof(T).Name, at, -4.5f, tag) : Template(typeof(T).Name, tag);
            prop.mySpriteRenderer.enabled = false;
            var go = prop.gameObject;
            var package = go.Add<T>();
            // The four fields are set by name through reflection. Each package type has to declare
            // public fields with these exact names: GetField would return null for a missing one,
            // and SetValue would then throw.
            foreach (var (field, value) in new (string, object)[] { ("LargeCollider", go.Box(3, 3)), ("mySpriteRenderer", prop.mySpriteRenderer), ("myPE", go.Add<ParticleSystem>()), ("mySE", go.Add<AudioSource>()) })
                typeof(T).GetField(field).SetValue(package, value);
            return package;
        }

        // The house's front door with its delivery person's animator, which the door hands to
        // PERSISTENCE itself; the postman brings the given box, the others a plain parcel.
        static ENV_FrontDoor FrontDoor(GameObject box = null)
        {
            var go = Obj("FrontDoor");
            // The pizza box and the grocery bag share one plain parcel template. The delivery box
            // is the given one, or null when none is passed.
            return go.Add<ENV_FrontDoor>(d => { d.frontDoorAnimator = go.Add<Animator>(); d.mySpriteRenderer = go.Add<SpriteRenderer>(); d.DeliveryBox = box; d.pizzaBox = d.groceryBag = Template("Parcel").gameObject; d.DeliveryBoxPosition = new Vector3(-6, -4.5f, -11); });
        }

        [Fact]
        public void DeliveryBoxAndGroceryBagsShowOnTheFirstTouchAndOpenIntoNewProps()
        {
            ENV_FrontDoor door = null;
            Prop_DeliveryBox template = null, box = null;
            Prop_GroceryBag bag = null;
            Prop_GroceryBag_SCHOOL schoolBag = null;
            Start(() =>
            {
                // The first load brings the box template and the two bags, kept across loads; each load its own door.
                if (bag == null)
                {
                    // There are eight gift templates. The delivery box gets the first six, the
                    // grocery bag all eight with four empty slots, and the school bag the first
                    // four.
                    var gifts = Enumerable.Range(0, 8).Select(i => Template("Gift" + i).gameObject).ToList();
                    template = Package<Prop_DeliveryBox>("DeliveryBox", null);
                    template.PresentList = gifts.Take(6).ToList();
                    bag = Package<Prop_GroceryBag>("GroceryBag", -1);
                    bag.GroceryList = gifts;
                    bag.contentsOfBag = new GameObject[4].ToList();
                    schoolBag = Package<Prop_GroceryBag_SCHOOL>("GroceryBag", 4);
                    schoolBag.contentsOfBag = gifts.Take(4).ToList();
                }
                // The door is rebuilt on every load, but it reuses the box template kept from the
                // first load.
                door = FrontDoor(template.gameObject);
            });
            var all = PERSIST_PROPS.instance.allProps;
            // The door's clip calls its event until the postman brings a box; upstairs and back before it is touched.
            while (box == null) { door.ActivateDelivery(); box = all.Last().GetComponent<Prop_DeliveryBox>(); }
            // The box and bags are touched only after a round trip upstairs, which checks that
            // they survive the load.
            UpstairsAndBack();
            var packages = new MonoBehaviour[] { box, bag, schoolBag };

            // The first touch on each package collects it. Each of the three fires "HidePostman",
            // turns off its large collider and shows the school bag.
            foreach (var p in packages) Host.Tap(p.transform.position);
            Assert.Equal(3, door.frontDoorAnimator.Triggers.Count(t => t == "HidePostman"));
            Assert.True(!box.LargeCollider.enabled && !bag.LargeCollider.enabled && schoolBag.mySpriteRenderer.enabled);
            // Props added to the roster after this point are the packages' contents.
            int before = all.Count;

            // The second touch on each package opens it. A run lets the contents spawn and settle.
            foreach (var p in packages) Host.Tap(p.transform.position);
            Host.Run(2);
            var contents = all.Skip(before).Select(g => g.GetComponent<Prop_Controller>()).ToList();
            // The three packages yield 9 gifts in all. The last four, in order, are the school
            // bag's Gift0 to Gift3, and the first five come from the box and the grocery bag.
            Assert.Equal(9, contents.Count);
            Assert.All(contents, c => Assert.True(c.name.StartsWith("Gift") && c.transform.parent == c.Props && c.mySortingGroup.sortingLayerName == "Floor01"));
            Assert.Equal(new[] { "Gift0", "Gift1", "Gift2", "Gift3" }, contents.Skip(5).Select(c => c.name.Replace("(Clone)", "")));
            Assert.All(packages, p => Assert.False(p.gameObject.activeSelf));
            // The box's particles play once across both touches.
            Assert.Equal(1, box.myPE.PlayCount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PizzaBoxOpensIntoABoxWhoseSlicesAreTakenOneByOneUntilItIsGone()
        {
            Prop_PizzaBox_Closed closed = null;
            Start(() =>
            {
                FrontDoor();
                var open = Template("OpenPizzaBox");
                var lid = open.GetComponent<BoxCollider2D>();
                // The open box's collider is a strip 1.6 by 0.5, raised 0.6, which leaves the
                // slice inside it reachable.
                lid.size = new Vector2(1.6f, 0.5f);
                lid.offset = new Vector2(0, 0.6f);
                open.gameObject.Add<Prop_PizzaBox_Open>(b => { b.numberOfServings = 3; b.mySpriteRenderer = open.mySpriteRenderer; b.portions01 = Art("slice1"); b.portions02 = Art("slices2"); });
                // The slice waits inside the open box, outside the roster until it is taken.
                var slice = PropIn(open.transform, "Slice", "Untagged");
                slice.isSliceOfPizza = true;
                slice.mySpriteRenderer.enabled = false;
                slice.gameObject.Add<Prop_Food_PizzaSlice>(s => { s.PizzaBox = open.transform; s.myBoxCollider2D = slice.GetComponent<BoxCollider2D>(); });
                closed = Package<Prop_PizzaBox_Closed>("PizzaBox", 0);
                closed.openPizzaBox = open.gameObject;
            });

            // The first tap collects the closed box and shows it. The second opens it into an
            // open-box instance that joins the roster.
            Host.Tap(closed.transform.position);
            Assert.True(closed.isCollected && closed.mySpriteRenderer.enabled);
            Host.Tap(closed.transform.position);
            Host.Run(2);
            Assert.False(closed.gameObject.activeSelf);
            var box = Object.FindObjectOfType<Prop_PizzaBox_Open>();
            Assert.Contains(box.gameObject, PERSIST_PROPS.instance.allProps);

            for (int i = 0; i < 3; i++)
            {
                var slice = box.GetComponentInChildren<Prop_Food_PizzaSlice>();
                // Slices are dropped at x -6, -3 and 0, each on a different spot. Servings go 3 to
                // 2 to 1 to 0.
                Drop(slice, -6 + 3 * i, -2);
                var taken = slice.GetComponent<Prop_Controller>();
                Assert.True(slice.transform.parent == taken.Props && taken.mySpriteRenderer.enabled);
                // Unity's == null is also true for a destroyed object. After the last slice the
                // box is gone, and the expected 2 - i reaches 0 at i = 2.
                Assert.Equal(2 - i, box == null ? 0 : box.numberOfServings);
            }
            Assert.True(box == null);
            // The three slices survive the box, and the roster holds no destroyed entries.
            Assert.Equal(3, Object.FindObjectsOfType<Prop_Food_PizzaSlice>().Length);
            Assert.DoesNotContain(PERSIST_PROPS.instance.allProps, g => g == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ShoppingBagSpillsItsItemsAndCandyAndTrayDispensersGiveANewOneEachTime()
        {
            Prop_ShoppingBag shopping = null;
            Prop_Controller candy = null, tray = null;
            Start(() =>
            {
                var bag = Prop("ShoppingBag", -6, -4.5f);
                shopping = bag.gameObject.Add<Prop_ShoppingBag>(b => { b.item01 = Template("Shoes").gameObject; b.item02 = Template("Scarf").gameObject; });
                // The open button sits 0.3 above the bag, so the tap at (-6, -4.2) hits it.
                var button = Obj("OpenButton", bag.transform, 0, 0.3f, -1, House.TapLayer);
                button.Box(0.5f, 0.3f, false);
                button.Add<Tap_Controller>(t => t.triggerOpenBag = true);
                // Candy and tray start hidden at (0, 0) and (5, 0). Taking one shows it and leaves
                // a new hidden one in its place.
                candy = Prop("Candy", 0, 0);
                candy.isCandy = true;
                candy.mySpriteRenderer.enabled = false;
                candy.gameObject.Add<Prop_Candy>(c => c.inUnitCollider = candy.gameObject.Add<CircleCollider2D>(x => x.isTrigger = true));
                var spare = Template("Tray");
                spare.isTray = true;
                spare.mySpriteRenderer.enabled = false;
                // The spare tray clones itself, so every tray made from it can make the next.
                spare.gameObject.Add<Prop_Tray>(t => t.clonedTray = spare.gameObject);
                tray = Prop("Tray", 5, 0);
                tray.isTray = true;
                tray.mySpriteRenderer.enabled = false;
                tray.gameObject.Add<Prop_Tray>(t => t.clonedTray = spare.gameObject);
            });

            // Opening the bag deactivates it and spawns one clone of each item, which are sorted
            // here by name to compare.
            Host.Tap(new Vector2(-6, -4.2f));
            Assert.False(shopping.gameObject.activeSelf);
            Assert.Equal(new[] { "Scarf(Clone)", "Shoes(Clone)" }, Object.FindObjectsOfType<Prop_Controller>().Select(p => p.name).Where(n => n.Contains("(Clone)")).OrderBy(n => n));

            for (int i = 0; i < 2; i++)
            {
                var taken = new[] { candy, tray };
                // Each prop is moved two units left and down to y -2, clear of its spawn point.
                foreach (var p in taken) Drop(p, p.transform.position.x - 2, -2);
                Assert.All(taken, p => Assert.True(p.mySpriteRenderer.enabled));
                // The taken candy's trigger is switched off, so it no longer counts as the one in
                // the dispenser.
                Assert.False(candy.GetComponent<Prop_Candy>().inUnitCollider.enabled);
                // The newest candy and tray become the next ones to take. Each must sit at its
                // spawn point, hidden, and the new tray must join the roster.
                candy = Object.FindObjectsOfType<Prop_Candy>().Last().GetComponent<Prop_Controller>();
                tray = Object.FindObjectsOfType<Prop_Tray>().Last().GetComponent<Prop_Controller>();
                Assert.True(Vector2.Distance(candy.transform.position, new Vector2(0, 0)) < 0.01f && !candy.mySpriteRenderer.enabled);
                Assert.True(Vector2.Distance(tray.transform.position, new Vector2(5, 0)) < 0.01f && !tray.mySpriteRenderer.enabled);
                Assert.Contains(tray.gameObject, PERSIST_PROPS.instance.allProps);
            }
            // One original plus two rounds of taking makes 3 of each.
            Assert.Equal(3, Object.FindObjectsOfType<Prop_Candy>().Length);
            Assert.Equal(3, Object.FindObjectsOfType<Prop_Tray>().Length);
            Assert.Empty(Host.Errors);
        }
    }
}
