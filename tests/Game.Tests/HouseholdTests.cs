/*
 * Checks the household scenes: taps on household objects, objects that answer the mouse message,
 * the legacy Selectable drag, camera panning, scene changes, the splash and floor masks. The
 * constructor resets Host and registers HouseholdScene's scenes, so tests can start at scene 1 or
 * at the splash (5) and load 2 or 3. Tests add objects to the running scene with Host.Build and
 * HouseholdScene's builders. They then drive input with Host.Tap, Host.Drag, Hold and raw Touches,
 * and move time forward with Run and Frame(s). Each test ends by asserting Host.Errors is empty.
 */
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Example.Make;
using static Game.Tests.HouseholdScene;

namespace Game.Tests
{
    public class HouseholdTests
    {
        /// <summary>
        /// Register runs after Reset on every test, so the scene builders are in place before any
        /// Host.Start.
        /// </summary>
        public HouseholdTests() { Host.Reset(); HouseholdScene.Register(); }

        static int ActiveScene => SceneManager.GetActiveScene().buildIndex;

        // 1. Household taps

        [Fact]
        public void TapsSwitchLampBinWindowFireplaceRadioAndTreeLights()
        {
            // The scene starts first; Build then adds each test's objects into it.
            Host.Start(1);
            ENV_Bin bin = null; ENV_Window window = null; ENV_Fireplace fire = null; ENV_Radio radio = null; ENV_XmasTree tree = null;
            Host.Build(() =>
            {
                bin = Tappable<ENV_Bin>("Bin", -8, 4.5f, t => t.triggerBin = true, (go, b) =>
                {
                    b.closedLid = Art("closedLid"); b.openLid = Art("openLid"); b.openClip = new AudioClip("open"); b.closeClip = new AudioClip("close");
                    b.mySpriteRenderer = go.Add<SpriteRenderer>(r => r.sprite = b.closedLid); b.myAudioSource = Audio(go);
                    // The bin's opening collider starts disabled and must turn on when the lid
                    // opens.
                    b.triggerCollider = Obj("Opening", go.transform).Add<CircleCollider2D>(c => { c.isTrigger = true; c.enabled = false; });
                });
                window = Tappable<ENV_Window>("Window", -5, 4.5f, t => t.triggerWindow = true, (go, w) =>
                {
                    w.closedWindow = Art("closedWindow"); w.openWindow = Art("openWindow"); w.closeClip = new AudioClip("close");
                    // The window is built open, so one tap must close it.
                    w.mySpriteRenderer = go.Add<SpriteRenderer>(r => r.sprite = w.openWindow); w.myAudioSource = Audio(go);
                });
                // The flame renderer starts hidden and must show once the fireplace is lit.
                fire = Tappable<ENV_Fireplace>("Fireplace", -2, 4.5f, t => t.triggerFireplace = true, (go, f) => f.mySpriteRenderer = Renderer(go, "Flame", false));
                radio = Tappable<ENV_Radio>("Radio", 1, 4.5f, t => t.triggerRadio = true, (go, r) => r.myAudioSource = Audio(go));
                tree = Tappable<ENV_XmasTree>("XmasTree", 4, 4.5f, t => t.triggerXmasTree = true, (go, x) =>
                {
                    x.Lights = Obj("Lights", go.transform); x.Lights.SetActive(false); x.myAudioSource = Audio(go);
                });
            });
            // The lamp comes from the house scene itself, not from this test's Build.
            var lamp = Object.FindObjectOfType<ENV_Lamp>();

            // One tap each switches every object from its built state.
            foreach (var thing in new Component[] { lamp, bin, window, fire, radio, tree }) Host.Tap(thing.transform.position);

            Assert.True(lamp.lampOn && lamp.lightSpriteRenderer.enabled && lamp.myAudioSource.isPlaying);
            Assert.True(bin.binOpen && bin.triggerCollider.enabled && bin.myAudioSource.isPlaying);
            Assert.Same(bin.openLid, bin.mySpriteRenderer.sprite);
            Assert.Same(bin.openClip, bin.myAudioSource.clip);
            // The window went from open to closed, so it shows the closed sprite and plays the
            // close clip.
            Assert.False(window.windowOpen);
            Assert.Same(window.closedWindow, window.mySpriteRenderer.sprite);
            Assert.Same(window.closeClip, window.myAudioSource.clip);
            Assert.True(fire.isOn && fire.mySpriteRenderer.enabled);
            Assert.True(radio.isPlaying && radio.myAudioSource.isPlaying);
            Assert.True(tree.lightsOn && tree.Lights.activeSelf && tree.myAudioSource.isPlaying);

            // Second taps on the radio and lamp must turn both back off.
            Host.Tap(radio.transform.position);
            Host.Tap(lamp.transform.position);
            Assert.False(radio.isPlaying || radio.myAudioSource.isPlaying);
            Assert.False(lamp.lampOn || lamp.lightSpriteRenderer.enabled);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TapsOnDoorsSwapSpriteCollidersAndSoundAndDriveOvenDishwasherAndWashingMachine()
        {
            Host.Start(1);
            Machine_Kitchen_Oven oven = null; Machine_Kitchen_Dishwasher dishwasher = null; Machine_WashingMachine washer = null;
            ENV_Door ovenDoor = null, dishwasherDoor = null, washerDoor = null; ENV_DoubleDoor doubleDoor = null;
            Host.Build(() =>
            {
                var o = Obj("Oven", null, -8, 3);
                oven = o.Add<Machine_Kitchen_Oven>(m => m.OvenLight = Renderer(o, "OvenLight", false));
                var d = Obj("Dishwasher", null, -5, 3);
                dishwasher = d.Add<Machine_Kitchen_Dishwasher>(m => { m.DishwasherDrawer = Renderer(d, "Drawer", false); m.myParticleSystem = d.Add<ParticleSystem>(); });
                var w = Obj("WashingMachine", null, -2, 3);
                washer = w.Add<Machine_WashingMachine>(m => m.washCycleAnimator = w.Add<Animator>());
                // Each door is tied through Door's machine argument to the machine its MachineType
                // names.
                ovenDoor = Door("OvenDoor", -8, 4.5f, ENV_Door.MachineType.Oven, o);
                dishwasherDoor = Door("DishwasherDoor", -5, 4.5f, ENV_Door.MachineType.Dishwasher, d);
                washerDoor = Door("WashingMachineDoor", -2, 4.5f, ENV_Door.MachineType.WashingMachine, w);
                doubleDoor = Tappable<ENV_DoubleDoor>("DoubleDoor", 3, 4.5f, t => t.triggerDoubleDoor = true, (go, dd) =>
                {
                    dd.closedDoor = Art("closedDoubleDoor"); dd.openDoor = Art("openDoubleDoor"); dd.openClip = new AudioClip("open");
                    dd.mySpriteRenderer = go.Add<SpriteRenderer>(); dd.myAudioSource = Audio(go);
                    dd.LeftDoorColliderOpened = Obj("LeftOpened", go.transform).Box(0.2f, 2, false); dd.LeftDoorColliderOpened.enabled = false;
                    dd.RightDoorColliderOpened = Obj("RightOpened", go.transform).Box(0.2f, 2, false); dd.RightDoorColliderOpened.enabled = false;
                    dd.DoorColliderClosed = Obj("Closed", go.transform).Box(2, 2, false);
                    dd.isMaskingDoll = true; dd.maskGO = Obj("Mask", go.transform);
                });
            });

            // One tap opens every door.
            foreach (var door in new Component[] { ovenDoor, dishwasherDoor, washerDoor, doubleDoor }) Host.Tap(door.transform.position);

            Assert.True(ovenDoor.doorOpen && ovenDoor.myAudioSource.isPlaying);
            Assert.Same(ovenDoor.openDoor, ovenDoor.mySpriteRenderer.sprite);
            // An open door draws at sorting order 2.
            Assert.Equal(2, ovenDoor.mySpriteRenderer.sortingOrder);
            Assert.Same(ovenDoor.openClip, ovenDoor.myAudioSource.clip);
            Assert.True(ovenDoor.DoorColliderOpened.enabled && !ovenDoor.DoorColliderClosed.enabled);
            // Opening the oven door turns the oven light off; closing it turns the light back on.
            Assert.False(oven.OvenLight.enabled);
            // Opening the dishwasher shows its drawer and starts its particles.
            Assert.True(dishwasher.DishwasherDrawer.enabled && dishwasher.myParticleSystem.isPlaying);
            // Opening the washing machine sends "Deactivate", and closing it adds "Activate".
            Assert.Equal(new[] { "Deactivate" }, washer.washCycleAnimator.Triggers);
            // The washer door is asserted open while its closed collider stays on, unlike the oven
            // door.
            Assert.True(washerDoor.doorOpen && washerDoor.DoorColliderClosed.enabled && !washerDoor.DoorColliderOpened.enabled);
            Assert.True(doubleDoor.doorOpen && doubleDoor.LeftDoorColliderOpened.enabled && doubleDoor.RightDoorColliderOpened.enabled);
            // The open double door enables both side colliders and drops its closed collider and
            // doll mask.
            Assert.False(doubleDoor.DoorColliderClosed.enabled || doubleDoor.maskGO.activeSelf);
            Assert.Same(doubleDoor.openDoor, doubleDoor.mySpriteRenderer.sprite);

            // Only the three machine doors are tapped again; the double door stays open.
            foreach (var door in new Component[] { ovenDoor, dishwasherDoor, washerDoor }) Host.Tap(door.transform.position);

            Assert.False(ovenDoor.doorOpen);
            Assert.Same(ovenDoor.closedDoor, ovenDoor.mySpriteRenderer.sprite);
            Assert.Same(ovenDoor.closeClip, ovenDoor.myAudioSource.clip);
            Assert.True(ovenDoor.DoorColliderClosed.enabled && !ovenDoor.DoorColliderOpened.enabled);
            Assert.True(oven.OvenLight.enabled);
            Assert.False(dishwasher.DishwasherDrawer.enabled);
            Assert.Equal(new[] { "Deactivate", "Activate" }, washer.washCycleAnimator.Triggers);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TapsStartHobBurnersBathtubAnimationParticleEffectAndSound()
        {
            Host.Start(1);
            ENV_Hob_Burners burners = null; ENV_Bathtub bathtub = null; ENV_TriggerAnimation animation = null; ENV_TriggerPE effect = null; ENV_SE sound = null;
            Host.Build(() =>
            {
                var hob = Obj("Hob", null, -8, 3, 0, 0, "Hob").Add<Machine_Kitchen_Hob>();
                // The burners point at the hob, whose isOn must follow the burners' taps.
                burners = Tappable<ENV_Hob_Burners>("Burners", -8, 4.5f, t => t.triggerHob = true, (go, b) => { b.myHob = hob; b.myAnimator = go.Add<Animator>(); });
                bathtub = Tappable<ENV_Bathtub>("Bathtub", -5, 4.5f, t => t.triggerBathtub = true, (go, b) => { b.myAnimator = go.Add<Animator>(); b.myParticleSystem = go.Add<ParticleSystem>(p => p.loop = true); });
                // canBeSwitchedOff lets a second tap send "deactivate".
                animation = Tappable<ENV_TriggerAnimation>("Clock", -2, 4.5f, t => t.triggerAnimation = true, (go, a) => { a.canBeSwitchedOff = true; a.myAnimator = go.Add<Animator>(); });
                // The effect's particles and its looping sound must both stop on the second tap.
                effect = Tappable<ENV_TriggerPE>("Shower", 1, 4.5f, t => t.triggerPE = true, (go, e) => { e.MyPE = go.Add<ParticleSystem>(p => p.loop = true); e.MySE = Audio(go); e.MySE.loop = true; });
                sound = Tappable<ENV_SE>("Doorbell", 4, 4.5f, t => t.triggerSE = true, (go, s) => s.myAudioSource = Audio(go));
            });

            // Each tap sends a lowercase "activate" or starts the effect or sound.
            foreach (var thing in new Component[] { burners, bathtub, animation, effect, sound }) Host.Tap(thing.transform.position);

            Assert.Equal(new[] { "activate" }, burners.myAnimator.Triggers);
            Assert.True(burners.animationIsActive && burners.myHob.isOn);
            Assert.Equal(new[] { "activate" }, bathtub.myAnimator.Triggers);
            Assert.True(bathtub.bathtubIsActive && bathtub.myParticleSystem.isPlaying);
            Assert.Equal(new[] { "activate" }, animation.myAnimator.Triggers);
            Assert.True(effect.isActive && effect.MyPE.isPlaying && effect.MySE.isPlaying);
            Assert.True(sound.myAudioSource.isPlaying);

            // Only the burners, the animation and the effect are toggled back; the bathtub and
            // doorbell are not tapped again.
            foreach (var thing in new Component[] { burners, animation, effect }) Host.Tap(thing.transform.position);

            Assert.False(burners.myHob.isOn);
            Assert.Equal("deactivate", burners.myAnimator.Triggers.Last());
            Assert.Equal("deactivate", animation.myAnimator.Triggers.Last());
            Assert.False(effect.isActive || effect.MyPE.isPlaying || effect.MySE.isPlaying);
            Assert.Empty(Host.Errors);
        }

        // 2. Objects that answer the mouse message

        [Fact]
        public void TouchDownTogglesFixedTapableAndOpensTheDoorOfBullshitScript()
        {
            Host.Start(1);
            FixedTapable tapable = null; bullshitScript handle = null; ENV_Door door = null;
            Host.Build(() =>
            {
                // The cupboard has a collider but no Tap_Controller, so it reacts through the
                // mouse message.
                var t = Obj("Cupboard", null, -8, 4.5f, -1);
                t.Box(1, 1, false);
                tapable = t.Add<FixedTapable>(f => f.myAnimator = t.Add<Animator>());
                // The shed door is linked to no machine (null), so the handle only opens the door.
                door = Door("ShedDoor", -4, 6, ENV_Door.MachineType.Oven, null);
                var h = Obj("Handle", null, -2, 4.5f, -1);
                h.Box(1, 1, false);
                handle = h.Add<bullshitScript>(b => b.myDoor = door);
            });

            // First tap activates the cupboard, second deactivates it, giving the two triggers
            // asserted below.
            Host.Tap(tapable.transform.position);
            Assert.True(tapable.FT_active);
            Host.Tap(tapable.transform.position);
            Host.Tap(handle.transform.position);

            Assert.False(tapable.FT_active);
            Assert.Equal(new[] { "activate", "deactivate" }, tapable.myAnimator.Triggers);
            Assert.True(door.doorOpen);
            Assert.Same(door.openDoor, door.mySpriteRenderer.sprite);
            Assert.Empty(Host.Errors);
        }

        // 3. Legacy drag with Selectable

        [Fact]
        public void SelectableFollowsTheFingerIsClampedIntoTheScreenAndSnapsOntoAChair()
        {
            Host.Start(1);
            Selectable toy = null;
            Host.Build(() =>
            {
                // The toy's centre is (-4, 4); it is kinematic so only the drag moves it.
                var go = Obj("Toy", null, -4, 4);
                go.Box(1, 1, false);
                go.Add<Rigidbody2D>(r => r.isKinematic = true);
                toy = go.Add<Selectable>(s => s.mySpriteRenderer = go.Add<SpriteRenderer>());
            });

            // Held 0.2 right of and 0.3 above its centre, dragged 2 right and 2 down.
            Host.Touches(new Touch(0, TouchPhase.Began, Camera.main.WorldToScreenPoint(new Vector2(-3.8f, 4.3f))));
            // The grab point keeps its offset: (-1.8, 2.3) minus (0.2, 0.3) puts the centre at
            // (-2, 2), at z -1 while held.
            Host.Touches(new Touch(0, TouchPhase.Moved, Camera.main.WorldToScreenPoint(new Vector2(-1.8f, 2.3f))));
            Host.Frames(2);
            Assert.Equal(new Vector3(-2, 2, -1), toy.transform.position);
            // While held, the toy draws on the "Selected" layer at newScale.
            Assert.Equal("Selected", toy.mySpriteRenderer.sortingLayerName);
            Assert.Equal(toy.newScale, toy.transform.localScale);
            Host.Touches(new Touch(0, TouchPhase.Ended, Camera.main.WorldToScreenPoint(new Vector2(-1.8f, 2.3f))));
            Host.Frame();
            // Release drops it back to z 0.
            Assert.Equal(new Vector3(-2, 2, 0), toy.transform.position);

            // Grabbed at its centre and dragged toward x 14, it is kept inside the screen and ends
            // at x 9.
            Host.Drag(new Vector2(-2, 2), new Vector2(14, 2));
            Assert.Equal(new Vector3(9, 2, 0), toy.transform.position);
            // After release the layer is "Default" again and the scale is oldScale.
            Assert.Equal("Default", toy.mySpriteRenderer.sortingLayerName);
            Assert.Equal(toy.oldScale, toy.transform.localScale);

            // The chair comes from the house scene; dropping the toy at (6.5, -2.5) must snap it
            // to the chair's position.
            var chair = Object.FindObjectOfType<ENV_Seat>();
            Host.Drag(new Vector2(9, 2), new Vector2(6.5f, -2.5f));
            Assert.Equal(chair.transform.position, toy.transform.position);
            Assert.Empty(Host.Errors);
        }

        // 4. Camera panning

        [Fact]
        public void DraggingTheBackgroundPansTheCameraWithinTheSceneEdges()
        {
            Host.Start(1);
            var cam = Camera.main.transform;

            // The camera moves against the finger; a 16-unit drag right leaves it at x -15.4,
            // within the scene's left edge.
            Host.Drag(new Vector2(-8, 4), new Vector2(8, 4));
            Assert.Equal(new Vector3(-15.4f, 0, -100), cam.position);

            // A 5-unit drag left moves the camera 5 right, from -15.4 to -10.4.
            Host.Drag(new Vector2(-13.4f, 4), new Vector2(-18.4f, 4));
            Assert.Equal(-10.4f, cam.position.x, 3);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HoldingADraggedDollOrPropAgainstAScreenEdgePansTheCameraStepByStep()
        {
            Host.Start(1);
            // The extra frame lets the persistent doll and teacup be placed before they are read.
            Host.Frame();
            var cam = Camera.main.transform;
            var doll = PERSIST_DOLLS.instance.allDolls[0].transform;
            var teacup = PERSIST_PROPS.instance.allProps[0].transform;

            // Holding the teacup at (-9, -4.2) for five frames, near the left edge, must pan the
            // camera left.
            Hold(teacup.position, new Vector2(-9, -4.2f), 5);
            Assert.True(cam.position.x < -0.4f, $"camera at {cam.position.x}");
            Host.Run(2); // the teacup lands and stops asking for pans
            var left = cam.position.x;

            // The doll is held 9 units right of the camera, at the right edge, for ten frames.
            Hold(doll.position, new Vector2(left + 9, 1), 10);
            Assert.True(cam.position.x > left + 1, $"camera at {cam.position.x}");
            Assert.InRange(doll.position.x - cam.position.x, 8, 9.01); // held at the edge as the view moves
            Assert.Empty(Host.Errors);
        }

        // 5. Scene changes (and the camera's start and edges on each load)

        [Fact]
        public void StairsButtonShowsTheCurtainLoadsItsSceneAndTheNewSceneHidesIt()
        {
            Host.Start(1);
            var camera = Camera_Controller.instance;
            // The test sets the position the camera must take on entering scene 2.
            camera.SchoolUpstairsPosition = new Vector3(20, 0, -100);
            var curtain = PERSISTENCE.instance.LoadingCurtain;
            UI_SceneChange stairs = null;
            Host.Build(() => stairs = Stairs("StairsUp", 2, 8, 4.5f));
            // One frame lets the scene hide the curtain before the tap.
            Host.Frame();
            Assert.False(curtain.activeSelf);

            // The tap shows the curtain, pauses audio and logs a "SceneChange" analytics event
            // with SceneIndex 2.
            Host.Tap(stairs.transform.position);
            Assert.True(curtain.activeSelf && AudioListener.pause);
            Assert.Contains(Analytics.Events, e => e.name == "SceneChange" && (int)e.data["SceneIndex"] == 2);
            // After 0.6 seconds scene 2 is active, with the camera at its start and at scene 2's
            // edges.
            Host.Run(0.6f);

            Assert.Equal(2, ActiveScene);
            Assert.Equal(camera.SchoolUpstairsPosition, camera.transform.position);
            Assert.Equal((camera.LeftEdgeBoundaryScene2, camera.RightEdgeBoundaryScene2), (camera.leftScreenLimit, camera.rightScreenLimit));
            // One frame later the new scene hides the curtain and resumes audio.
            Host.Frame();
            Assert.False(curtain.activeSelf || AudioListener.pause);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ElevatorButtonClosesTheDoorsAndTheDoorAnimationEventLoadsThatButtonsScene()
        {
            Host.Start(1);
            ENV_Elevator elevator = null; UI_SceneChange up = null;
            Host.Build(() =>
            {
                var e = Obj("Elevator", null, 8, 2);
                elevator = e.Add<ENV_Elevator>(x => x.myAnimator = e.Add<Animator>());
                up = Tappable<UI_SceneChange>("ElevatorUp", 8, 4.5f, t => t.triggerElevator = true, (go, s) =>
                    { s.SceneIndex = 2; s.myAudioSource = Audio(go); s.Elevator = elevator; s.ButtonDirection = UI_SceneChange.ElevatorDirection.up; });
                elevator.UpButton = up;
                elevator.DownButton = Tappable<UI_SceneChange>("ElevatorDown", 8, 6, t => t.triggerElevator = true, (go, s) =>
                    { s.SceneIndex = 3; s.myAudioSource = Audio(go); s.Elevator = elevator; s.ButtonDirection = UI_SceneChange.ElevatorDirection.down; });
            });

            // A tap only closes the doors: after a second there is one "Close" trigger and the
            // scene is unchanged.
            Host.Tap(up.transform.position);
            Host.Run(1);
            Assert.Equal(new[] { "Close" }, elevator.myAnimator.Triggers);
            Assert.Equal(1, ActiveScene);

            elevator.ChangeScene(); // the door animation's event
            Host.Run(0.6f);
            Assert.Equal(2, ActiveScene);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SchoolToggleLoadsTheIslandAndTheCameraTakesItsStartAndEdges()
        {
            Host.Start(1);
            var camera = Camera_Controller.instance;
            // Scene 3 puts the camera at HousePosition and uses its own edges, set here to -4 and
            // 30.
            camera.HousePosition = new Vector3(5, 0, -100);
            camera.LeftEdgeBoundaryScene3 = -4; camera.RightEdgeBoundaryScene3 = 30;
            Button toggle = null;
            Host.Build(() => toggle = SchoolToggle());
            Host.Frame();

            // Clicking the toggle's Button calls ChangeScene and shows the loading curtain.
            toggle.Click();
            Assert.True(PERSISTENCE.instance.LoadingCurtain.activeSelf);
            Host.Run(0.6f);

            Assert.Equal(3, ActiveScene);
            Assert.Equal(camera.HousePosition, camera.transform.position);
            Assert.Equal((-4f, 30f), (camera.leftScreenLimit, camera.rightScreenLimit));
            Host.Frame();
            Assert.False(PERSISTENCE.instance.LoadingCurtain.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ChristmasSplashMovesOnToTheHouseAfterItsTime()
        {
            // The splash's durationOfScene is 2: still shown at 1.9 seconds, replaced by scene 1
            // by 2.1.
            Host.Start(5);
            Host.Run(1.9f);
            Assert.Equal(5, ActiveScene);
            Host.Run(0.2f);
            Assert.Equal(1, ActiveScene);
            Assert.Empty(Host.Errors);
        }

        // 6. Floor masks and camera collider hand-over

        [Fact]
        public void FloorMaskMarksTheDollOverItAndEachLoadHandsTheScenesCameraColliderToTheDolls()
        {
            Host.Start(1);
            var doll = PERSIST_DOLLS.instance.allDolls[0].GetComponent<Doll_Controller>();
            UI_SceneChange stairs = null;
            Host.Build(() =>
            {
                // The floor mask covers a 3 by 3 box around (5, 4).
                Obj("FloorMask", null, 5, 4).Box(3, 3).gameObject.Add<ENV_FloorMask>();
                stairs = Stairs("StairsUp", 2, -8, 4.5f);
            });

            // Holding the doll at (5, 4) marks it over the mask; moving it to (-3, 4) clears the
            // mark.
            Hold(doll.transform.position, new Vector2(5, 4), 2);
            Assert.True(doll.isOverFloorMask);
            Hold(doll.transform.position, new Vector2(-3, 4), 2);
            Assert.False(doll.isOverFloorMask);

            // Loading scene 2 by the stairs must hand that scene's CameraCollider box to every
            // persistent doll.
            Host.Tap(stairs.transform.position);
            Host.Run(0.6f);
            var box = Object.FindObjectOfType<CameraCollider>().myBoxCollider;
            Assert.All(PERSIST_DOLLS.instance.allDolls, d => Assert.Same(box, d.GetComponent<Doll_Controller>().CameraCollider));
            Assert.Empty(Host.Errors);
        }
    }
}
