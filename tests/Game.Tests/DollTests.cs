/*
 * Exercises the house scene's dolls through simulated touches, drags and elapsed time: falling
 * onto floors and shelves, clamped dragging, sitting, sleeping, blinking, the character drawer and
 * its tabs, returning after a scene change, and pushing a trolley. The constructor registers the
 * house, starts scene 1, runs one frame and keeps the first doll from PERSIST_DOLLS. Several tests
 * add furniture, tabs or dolls afterwards through Host.Build, then drive them with Host.Drag and
 * Host.Run.
 */
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The doll jobs, each started by the player's finger through Input_Controller.
    public class DollTests
    {
        /// <summary>
        /// The doll under test, allDolls[0], taken once the first frame has run.
        /// </summary>
        readonly Doll_Controller doll;

        public DollTests()
        {
            Host.Reset();
            House.Register();
            Host.Start(1);
            Host.Frame();
            doll = PERSIST_DOLLS.instance.allDolls[0].GetComponent<Doll_Controller>();
        }

        [Fact]
        public void DroppedOverAFloorItFallsLandsAndComesOnTop()
        {
            // The other doll is landed first so the sorting orders can be compared: the doll
            // dropped later must be drawn above it.
            var other = PERSIST_DOLLS.instance.allDolls[1].GetComponent<Doll_Controller>();
            Host.Drag(other.transform.position, new Vector2(-2, 2));
            Host.Run(1.5f);
            Host.Drag(doll.transform.position, new Vector2(3, 2));
            // Right after release the rigidbody is dynamic so the doll can fall; once it lands it
            // is kinematic again.
            Assert.False(doll.myRigidbody2D.isKinematic);
            Host.Run(1.5f);

            Assert.True(doll.collidingWithFloor);
            Assert.True(doll.myRigidbody2D.isKinematic);
            Assert.Equal("Floor01", doll.mySortingGroup.sortingLayerName);
            // A landed doll rests 0.9 above the floor height: -7 + 0.9 = -6.1 here, and -2 + 0.9 =
            // -1.1 on the shelves below.
            Assert.Equal(-7 + 0.9f, doll.transform.position.y, 3);
            Assert.True(doll.mySortingGroup.sortingOrder > other.mySortingGroup.sortingOrder);
            // Landing also stores the resting position in Doll_Persistence.lastPosition.
            Assert.Equal(doll.transform.position, doll.GetComponent<Doll_Persistence>().lastPosition);

            // Slid from one shelf onto the next, entered before the first is left, it stays up there.
            Host.Build(() => { House.Floor("ShelfA", -3, -2, 4, 2); House.Floor("ShelfB", 1, -2, 4.2f, 2); });
            // Dropped on ShelfA and then dragged over to ShelfB, the doll must settle at the shelf
            // height rather than fall to the floor.
            Host.Drag(doll.transform.position, new Vector2(-3, -1.1f));
            Host.Drag(doll.transform.position, new Vector2(1.5f, -1.1f));
            Host.Run(1);
            Assert.Equal(-2 + 0.9f, doll.transform.position.y, 3);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DraggingClampsTheDollToThePlaySpace()
        {
            // The touch starts on the doll's own screen point and moves far above the screen; two
            // frames later the doll is held at the 6.5 world-height limit and, still held, sits on
            // the "Selected" layer.
            var start = Camera.main.WorldToScreenPoint(doll.transform.position);
            Host.Touches(new Touch(0, TouchPhase.Began, start));
            Host.Touches(new Touch(0, TouchPhase.Moved, new Vector2(start.x, 4000)));
            Host.Frames(2);
            Assert.Equal(6.5f, doll.transform.position.y, 3);
            Assert.Equal("Selected", doll.mySortingGroup.sortingLayerName);
        }

        [Fact]
        public void DroppedOnAChairItSits()
        {
            var seat = Object.FindObjectOfType<ENV_Seat>();
            Host.Drag(doll.transform.position, seat.transform.position);
            Host.Run(0.5f);

            // The seated doll takes the seat's seatPosition with z set to -10.
            Assert.Equal((Vector3)seat.seatPosition + new Vector3(0, 0, -10), doll.transform.position);
            Assert.True(seat.isOccupied);
            Assert.True(doll.myBody.isSitting);
            Assert.Equal("furSitting", doll.myBody.mySpriteRenderer.sprite.name);
            Assert.Equal("Furniture", doll.mySortingGroup.sortingLayerName);

            // Taken away across a second chair to the floor, it frees the first.
            Host.Build(() => House.Seat("Chair2", 2, -3));
            Host.Drag(doll.transform.position, new Vector2(-2, 0));
            Host.Run(1.5f);
            Assert.False(seat.isOccupied);
            Assert.Null(seat.dollInChair);
        }

        [Fact]
        public void DroppedOnABedItSleepsAndWakesWhenPickedUp()
        {
            var bed = Object.FindObjectOfType<ENV_Bed>();
            Host.Drag(doll.transform.position, bed.transform.position);
            Host.Run(0.5f);

            Assert.True(doll.dollIsSleeping);
            Assert.True(doll.myBlanket.activeSelf);
            Assert.False(doll.myBody.gameObject.activeSelf);
            Assert.Equal("closedEyes", doll.myHead.leftEye.sprite.name);
            // A sleeping doll lies turned 90 degrees about z; once picked up it is turned back to
            // 0.
            Assert.Equal(90f, doll.transform.eulerAngles.z, 2);
            Assert.True(bed.isOccupied);
            // Bed 1 is tracked in PERSISTENCE by the sleeping doll's dollID and is set back to 0
            // when the doll leaves.
            Assert.Equal(doll.dollID, PERSISTENCE.instance.dollInBed01);

            Host.Drag(doll.transform.position, new Vector2(3, 2));
            Host.Run(1.5f);
            Assert.False(doll.dollIsSleeping);
            Assert.False(doll.myBlanket.activeSelf);
            Assert.True(doll.myBody.gameObject.activeSelf);
            Assert.False(bed.isOccupied);
            Assert.Equal(0, PERSISTENCE.instance.dollInBed01);
            Assert.Equal(0f, doll.transform.eulerAngles.z, 2);
            Assert.Empty(Host.Errors);

            // A bed numbered 4 to 6 woken before the persistent core exists wakes without error, as beds 1 to 3 do.
            PERSISTENCE.instance = null;
            Host.Build(() => House.Bed("Bed4", -12, -3, 4));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheHeadKeepsBlinking()
        {
            var animator = doll.myHead.myAnimator;
            // Blinks already triggered are counted first, so at least two new Blink triggers must
            // fire within the 21 seconds.
            int blinks = animator.Triggers.Count(t => t == "Blink");
            Host.Run(21);
            Assert.True(animator.Triggers.Count(t => t == "Blink") >= blinks + 2);
        }
    
        [Fact]
        public void TheCharacterDrawerOpensSwitchesTabsAndTakesADoll()
        {
            PERSISTENCE.instance.CDButton.GetComponent<UnityEngine.UI.Button>().Click();
            Host.Run(0.6f);
            Assert.True(Camera_Controller.instance.drawerIsOpen);
            // With the drawer open the camera sits at y -5.2, and tab 2 (tabs[1]) is visible.
            Assert.Equal(-5.2f, Camera.main.transform.position.y, 3);
            var tabs = House.Drawer.tabs;
            Assert.True(tabs[1].mySpriteRenderer.enabled);

            Host.Tap(tabs[1].transform.position);
            Assert.True(tabs[1].isActiveTab);
            Assert.False(tabs[0].isActiveTab);
            Host.Tap(tabs[0].transform.position);

            // (-7.5, -10.5) is the drawer drop point; the doll is parented to the slot at local
            // (0, -1.4, -35) and tab 1 is marked occupied.
            Host.Drag(doll.transform.position, new Vector2(-7.5f, -10.5f));
            Host.Run(1);
            Assert.True(doll.isInCD);
            Assert.Same(House.Drawer.slot.transform, doll.transform.parent);
            Assert.Equal(new Vector3(0, -1.4f, -35), doll.transform.localPosition);
            Assert.True(House.Drawer.slot.isOccupiedOnTab01);

            // A fifth tab shows the doll put away under it.
            UI_CharacterDrawer_Tab fifth = null;
            Doll_Controller visitor = null;
            Host.Build(() =>
            {
                // The fifth tab is cloned from the fourth, numbered 5, moved four units right and
                // appended to the drawer's tabs, and the visitor doll is created in the same
                // Build.
                fifth = Object.Instantiate(tabs[3], tabs[3].transform.parent);
                fifth.tabNumber = 5;
                fifth.transform.localPosition += new Vector3(4, 0);
                House.Drawer.tabs = tabs.Append(fifth).ToArray();
                visitor = House.Doll(4, 3, 0, 1, 5);
            });
            Host.Drag(visitor.transform.position, new Vector2(-7.5f, -10.5f));
            Host.Run(1);
            Host.Tap(fifth.transform.position);
            Assert.True(fifth.isActiveTab);
            // Only x and y are compared; the visitor shows at the same -1.4 offset below the slot
            // as the doll did under tab 1.
            Assert.Equal((Vector2)House.Drawer.slot.transform.position + new Vector2(0, -1.4f), (Vector2)visitor.transform.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PutAwayUnderAHiddenTabItHidesInTheDrawerAndStaysThereThroughTheMap()
        {
            PERSISTENCE.instance.CDButton.GetComponent<UnityEngine.UI.Button>().Click();
            Host.Run(0.6f);
            Host.Tap(House.Drawer.tabs[1].transform.position);
            // Tab 2 is shown: the doll rides to its own tab 1 and hides 13 below the slot.
            Host.Drag(doll.transform.position, new Vector2(0, -10.5f));
            Host.Run(1);
            var slot = House.Drawer.slot;
            // Hidden, the doll sits 13 below the slot instead of the 1.4 used when its tab is
            // shown, 11.6 lower.
            Assert.Equal((Vector2)slot.transform.position + new Vector2(0, -13), (Vector2)doll.transform.position);
            Assert.True(doll.isInCD && slot.isOccupiedOnTab01);

            // To the map and back to the house: it is still in the drawer.
            Host.Build(EconomyScene.MapButton);
            Object.FindObjectOfType<UI_Button_Map>().GetComponent<UnityEngine.UI.Button>().Click();
            Host.Frame();
            Object.FindObjectOfType<UI_Map>().GetComponentInChildren<UnityEngine.UI.Button>().Click();
            Host.Frames(2);
            Assert.True(doll.overCharacterDrawer);
            Assert.Same(slot.transform, doll.transform.parent);
            // After the round trip the local position, -13 included, is unchanged.
            Assert.Equal(new Vector3(0, -13, -35), doll.transform.localPosition);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DollsComeBackToTheirSpotAfterASceneChangeAndOthersWaitInTheDrawer()
        {
            Host.Drag(doll.transform.position, new Vector2(3, 2));
            Host.Run(1.5f);
            var spot = doll.transform.position;
            var visitor = PERSIST_DOLLS.instance.allDolls[1].GetComponent<Doll_Controller>();
            // The second doll starts parented to the drawer slot rather than placed in the room.
            Assert.Equal(House.Drawer.slot.transform, visitor.transform.parent);

            Host.RegisterScene(2, House.Core);
            SceneManager.LoadScene(2);
            Host.Frame();
            // Moving the doll far off while scene 2 is loaded makes its return to the spot show
            // that the position is restored, not merely kept.
            doll.transform.position = new Vector3(40, 0, -11);
            SceneManager.LoadScene(1);
            Host.Frames(2);

            Assert.Equal((Vector2)spot, (Vector2)doll.transform.position);
            Assert.Equal("Floor01", doll.mySortingGroup.sortingLayerName);
            Assert.True(visitor.overCharacterDrawer);
            Assert.Equal("CharacterDrawer", visitor.mySortingGroup.sortingLayerName);
            Assert.True(visitor.myCharacterDrawerSlot.GetComponent<UI_CharacterDrawer_Slot>().isOccupiedOnTab02);
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void ADollPushesATrolleyIsPushedOutOfTheDrawerAndLetsGo()
        {
            Shop_Trolley handle = null;
            Host.Build(() =>
            {
                // The trolley is a prop with a child Handle holding a 1.6 by 1 box and a
                // Shop_Trolley whose sprites and pushedPosition are set here.
                var trolley = House.Prop("Trolley", 8, -6.2f, "Trolley", 3);
                var go = Make.Obj("Handle", trolley.transform);
                go.Box(1.6f, 1);
                handle = go.Add<Shop_Trolley>(t =>
                {
                    t.HandleBarRenderer = go.Add<SpriteRenderer>(); t.heldHandleBarSprite = Make.Art("held");
                    t.unheldHandleBarSprite = Make.Art("unheld"); t.pushedPosition = new Vector3(1, -0.5f, -0.5f);
                });
            });
            Host.Drag(doll.transform.position, new Vector2(3, 2));
            Host.Run(1.5f);
            var trolleyRoot = handle.transform.parent;
            // Dropping the trolley's root onto the standing doll parents it to the doll, sets
            // isPushingTrolley, shows the held sprite and moves the feet to local y -2.6.
            Host.Drag(trolleyRoot.position, doll.transform.position);

            Assert.Same(doll.transform, trolleyRoot.parent);
            Assert.True(doll.isPushingTrolley);
            Assert.Equal("held", handle.HandleBarRenderer.sprite.name);
            Assert.Equal(-2.6f, doll.myFeet.transform.localPosition.y, 3);

            PERSISTENCE.instance.CDButton.GetComponent<UnityEngine.UI.Button>().Click();
            Host.Run(0.6f);
            // Dragged into the open drawer, within 0.22 seconds the doll has no parent and sits
            // near y -4.5, outside the drawer.
            Host.Drag(doll.transform.position, new Vector2(-7.5f, -10.5f));
            Host.Run(0.22f);
            Assert.Null(doll.transform.parent);
            Assert.Equal(-4.5f, doll.transform.position.y, 1);

            // Dragging the trolley away lets go of it: the trolley has no parent, the doll stops
            // pushing and the unheld sprite returns.
            Host.Drag(trolleyRoot.position, new Vector2(6, 0));
            Assert.False(doll.isPushingTrolley);
            Assert.Null(trolleyRoot.parent);
            Assert.Equal("unheld", handle.HandleBarRenderer.sprite.name);
            Assert.Empty(Host.Errors);
        }
    }
}
