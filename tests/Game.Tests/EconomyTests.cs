/*
 * Runs the star economy in the scenes EconomyScene registers. Each test starts a scene and
 * advances simulated time with Host.Run or Host.Frame. It drives input with taps and button
 * clicks, then checks component state, animator triggers, analytics events and that Host.Errors
 * stayed empty. The static helpers read through PERSISTENCE.instance, so they only work once
 * Host.Start has built a scene that holds the core. Where the game relies on an animation clip's
 * events, the tests call those event methods directly.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Example.Make;

namespace Game.Tests
{
    /// <summary>Stars, the star and reward meters, rewarded ads on the TV, promotions and decorations.</summary>
    public class EconomyTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset and re-registration run before
        /// every test. It keeps one test's objects and statics from reaching the next, including
        /// MeterCountAtStart, which Register sets back to zero.
        /// </summary>
        public EconomyTests() { Host.Reset(); EconomyScene.Register(); }

        /// <summary>
        /// Both read the persistent core's singleton, so they are only valid after Host.Start has
        /// built the house's core.
        /// </summary>
        static UI_Star_Meter Stars => PERSISTENCE.instance.myStarMeter;
        static UI_Reward_Meter Reward => PERSISTENCE.instance.myRewardMeter;
        /// <summary>
        /// Every free star under the manager, shown or not. Shown keeps only those whose sprite
        /// renderer is enabled.
        /// </summary>
        static ECON_StarGameObject[] FreeStars => ECON_FreeStar_Manager.instance.GetComponentsInChildren<ECON_StarGameObject>();
        static ECON_StarGameObject[] Shown => FreeStars.Where(s => s.mySpriteRenderer.enabled).ToArray();
        /// <summary>
        /// The same eight-slot order that EconomyScene.Economy uses to preset the meter, so index i
        /// is slot i + 1.
        /// </summary>
        static GameObject[] Slots => new[] { Stars.Star01, Stars.Star02, Stars.Star03, Stars.Star04, Stars.Star05, Stars.Star06, Stars.Star07, Stars.Star08 };
        /// <summary>
        /// Counts matching events sent since Host.Reset, so counts add up across everything a test
        /// does.
        /// </summary>
        static int Sent(string name) => Analytics.Events.Count(e => e.name == name);
        /// <summary>
        /// Single throws if no button or several buttons share the name, so a lookup cannot
        /// silently pick the wrong one.
        /// </summary>
        static Button Named(string name) => Object.FindObjectsOfType<Button>().Single(b => b.name == name);

        /// <summary>A reward as a filled meter's clip gives it.</summary>
        static void EarnReward() { Stars.ShowRewardMeter(); Stars.ReactivateFreeStarsFromAnimator(); }

        [Fact]
        public void FreeStarsAppearOneByOneAndATapFliesOneIntoTheMeter()
        {
            // Scene 1 is the house. The first free star appears between 4.9 and 5.1 seconds, and
            // the count reaches four within the next 30 seconds.
            Host.Start(1);
            Host.Run(4.9f);
            Assert.Empty(Shown);
            Host.Run(0.2f);
            Assert.Single(Shown);
            Host.Run(30);
            Assert.Equal(4, Shown.Length); // "Medium", first cycle
            Assert.Equal(4, ECON_FreeStar_Manager.instance.numberOfFreeStarsOnScreen);

            // Tapping the star's world position hides it and shrinks it to zero scale. It also
            // frees its spot in StarAvailability, indexed by the part of the star's name from the
            // sixth character on.
            var star = Shown[0];
            Host.Tap(star.transform.position);

            Assert.Equal(1, Sent("FreeStar_Collected"));
            Assert.False(star.mySpriteRenderer.enabled);
            Assert.Equal(Vector3.zero, star.transform.localScale);
            Assert.True(ECON_FreeStar_Manager.instance.StarAvailability[int.Parse(star.name.Substring(5))]);
            Assert.Equal(3, ECON_FreeStar_Manager.instance.numberOfFreeStarsOnScreen);
            // The star takes about half a second to fly into the meter, so the count and the first
            // slot are only checked after 0.6 seconds.
            Host.Run(0.6f);
            Assert.Equal(1, Stars.meterCount);
            Assert.Equal(new[] { true, false }, new[] { Stars.Star01.activeSelf, Stars.Star02.activeSelf });
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AFullMeterPaysARewardEmptiesAndBringsTheNextCycleOfFreeStars()
        {
            // An eight-star meter three short, filled while the fourth free star is still on its way.
            EconomyScene.MeterCountAtStart = 5;
            // Economy reads MeterCountAtStart while the scene builds, so the value has to be set
            // before Host.Start. With five, slots one to five start lit.
            Host.Start(1);
            // Forced to eight after the build, so exactly three more stars fill the meter.
            Stars.meterSize = 8;
            Host.Run(15.1f);
            // foreach reads Shown once, so only the stars shown at 15.1 seconds are tapped. Each
            // tap waits the 0.6-second flight so the meter counts that star before the next tap.
            foreach (var star in Shown) { Host.Tap(star.transform.position); Host.Run(0.6f); }

            Assert.Equal(8, Stars.meterCount);
            Assert.All(Slots, s => Assert.True(s.activeSelf));
            Assert.True(Stars.starMeterIsFull);
            Assert.True(Stars.AdbuttonDisable);
            Assert.Contains("play", Stars.myAnimator.Triggers);
            Assert.Equal(1, Sent("StarMeter_Filled"));

            // The meter's clips call their events.
            Stars.DeactivateFreeStars();
            // After DeactivateFreeStars, no free star has an enabled collider, so none can be
            // tapped while the meter empties.
            Assert.All(FreeStars, s => Assert.False(s.myCollider.enabled));
            // Calling these four clip events in this order pays one reward, empties the meter,
            // re-enables the free stars and unlocks the ad and reward buttons, as the checks below
            // confirm.
            Stars.ShowRewardMeter();
            Stars.ResetStarMeter();
            Stars.ReactivateFreeStars();
            Stars.ReactivateFreeStarsFromAnimator();

            Assert.Equal(1, Reward.rewardCounter);
            Assert.Equal("1", Reward.RewardMeterText.text);
            Assert.Equal(0, Stars.meterCount);
            Assert.All(Slots, s => Assert.False(s.activeSelf));
            Assert.Contains("moveDown", Stars.myAnimator.Triggers);
            Assert.All(FreeStars, s => Assert.True(s.myCollider.enabled));
            Assert.False(Stars.AdbuttonDisable);
            Assert.True(Reward.myButton.interactable);
            Assert.Contains("startlooping", Reward.myAnimator.Triggers);

            // The next cycle: three free stars ("Medium" after one fill), one by one.
            Assert.Empty(Shown);
            // The new cycle starts with nothing shown. The first star is up by 5.1 seconds and
            // three are on screen 20 seconds later.
            Host.Run(5.1f);
            Assert.Single(Shown);
            Host.Run(20);
            Assert.Equal(3, Shown.Length);
            Assert.Equal(3, ECON_FreeStar_Manager.instance.numberOfFreeStarsOnScreen);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SpendingARewardBringsTheNextDeliveryToTheFrontDoor()
        {
            Host.Start(1);
            // Gives the reward meter one reward, so the reward button has something to spend.
            EarnReward();
            var door = Object.FindObjectOfType<ENV_FrontDoor>();
            var curtain = PERSISTENCE.instance.LoadingCurtain;

            // The click moves the camera to x 50, where EconomyScene puts the front door. It shows
            // the curtain, locks the button, triggers OpenDoor and spends the reward. The curtain
            // hides again within 2.1 seconds.
            Reward.myButton.Click();
            Assert.Equal(new Vector3(50, 0, -50), Camera.main.transform.position);
            Assert.True(curtain.activeSelf);
            Assert.False(Reward.myButton.interactable);
            Assert.Contains("OpenDoor", Reward.DeliveryManAnimator.Triggers);
            Assert.Equal(0, Reward.rewardCounter);
            Host.Run(2.1f);
            Assert.False(curtain.activeSelf);

            // The door's clip calls its events: the delivery person of the turn leaves their package.
            var props = PERSIST_PROPS.instance.allProps;
            int before = props.Count;
            // ActivateDelivery adds exactly one prop, parented under PERSIST_PROPS and placed at
            // the door's DeliveryBoxPosition.
            door.ActivateDelivery();
            Assert.Equal(before + 1, props.Count);
            var parcel = props.Last();
            Assert.Same(PERSIST_PROPS.instance.transform, parcel.transform.parent);
            Assert.Equal(door.DeliveryBoxPosition, parcel.transform.position);
            // Maps each delivery person's sprite name to the prefab they leave, so the check holds
            // whichever of the three came. Instantiate adds "(Clone)" to a copy's name.
            var package = new Dictionary<string, string> { { "postman", "DeliveryBox" }, { "pizzaGuy", "PizzaBox" }, { "groceryGuy", "GroceryBag" } };
            Assert.Equal(package[door.mySpriteRenderer.sprite.name] + "(Clone)", parcel.name);
            // CompleteDelivery makes the reward button clickable again.
            door.CompleteDelivery();
            Assert.True(Reward.myButton.interactable);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ADeliveryFromUpstairsLoadsTheHouseFirst()
        {
            Host.Start(1);
            EarnReward();
            // Scene 2 builds only an Upstairs object; the core built in scene 1 carries over. One
            // frame lets the load finish.
            SceneManager.LoadScene(2);
            Host.Frame();

            // From upstairs, the click first makes scene 1 active within a frame and sets
            // rewardMeterIsChangingScene. About a second later the door opens and the reward is
            // spent; about two seconds after that the flag and the curtain clear.
            Reward.myButton.Click();
            Host.Frame();
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.True(Reward.rewardMeterIsChangingScene);
            Host.Run(1.1f);
            Assert.Contains("OpenDoor", Reward.DeliveryManAnimator.Triggers);
            Assert.Equal(0, Reward.rewardCounter);
            Assert.Equal(new Vector3(50, 0, -50), Camera.main.transform.position);
            Host.Run(2);
            Assert.False(Reward.rewardMeterIsChangingScene);
            Assert.False(PERSISTENCE.instance.LoadingCurtain.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheIslandButtonGoesToTheIslandAndTheBoatBringsThePlayerBackUsingTheReward()
        {
            Host.Start(1);
            EarnReward();
            var core = PERSISTENCE.instance;

            // The island button hides the star meter and the CD button and shows the curtain
            // before the load. Scene 3 is active after one frame.
            Named("IslandButton").Click();
            Assert.False(Stars.gameObject.activeSelf);
            Assert.False(core.CDButton.activeSelf);
            Assert.True(core.LoadingCurtain.activeSelf);
            Host.Frame();
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            Host.Run(3.1f);
            // On the island the reward meter receives its hide trigger and still holds the reward,
            // which only the boat spends.
            Assert.Contains("hide", Reward.myRewardMeterAnimator.Triggers);
            Assert.False(core.LoadingCurtain.activeSelf);
            Assert.Equal(1, Reward.rewardCounter);

            var boat = Object.FindObjectOfType<UI_BoatButton>();
            // The boat spends the reward, shows the star meter, locks itself and shows the
            // curtain. Scene 1 is active again within 1.1 seconds, with the CD button back.
            boat.myButton.Click();
            Assert.True(Stars.gameObject.activeSelf);
            Assert.Equal(0, Reward.rewardCounter);
            Assert.False(boat.myButton.interactable);
            Assert.True(core.LoadingCurtain.activeSelf);
            Host.Run(1.1f);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.True(core.CDButton.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AReadyAdLightsTheTvAndAFinishedOneSwapsTheScreensForAStar()
        {
            Host.Start(1);
            EarnReward();
            var core = PERSISTENCE.instance;
            var tv = Object.FindObjectOfType<MON_Ads>();
            // With an ad ready, the TV enables its collider, animator and particles within 1.1
            // seconds.
            Host.Run(1.1f);
            Assert.True(tv.myCollider.enabled && tv.myAnimator.enabled && tv.myPE.isPlaying);

            // The tap opens the full-screen panel through the TV's Tap_Controller, which
            // EconomyScene built with triggerPanel set.
            Host.Tap(tv.transform.position);
            Assert.True(core.FullScreenPanel.activeSelf);
            Assert.False(Reward.myButton.interactable); // UI_TV holds the reward meter
            // A completed rewarded video swaps Screen01 for Screen02 and sends Ad_Complete_TV with
            // the active scene's build index.
            core.PlayAdButton.Click();
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
            Assert.False(core.Screen01.activeSelf);
            Assert.True(core.Screen02.activeSelf);
            var complete = Analytics.Events.Single(e => e.name == "Ad_Complete_TV");
            Assert.Equal(1, complete.data["SceneIndex"]);

            // CollectStar is wired to AddStarToMeterFromTV. It hides the TV star at once. After
            // the 0.6-second flight the meter counts one and the first screen is back.
            core.Screen02.transform.Find("CollectStar").GetComponent<Button>().Click();
            Assert.False(Stars.TVStar.activeSelf);
            Host.Run(0.6f);
            Assert.Equal(1, Stars.meterCount);
            Assert.True(Stars.Star01.activeSelf);
            Assert.True(core.Screen01.activeSelf && Stars.TVStar.activeSelf);
            Assert.False(core.Screen02.activeSelf);

            // Closing the panel with EconomyScene's CloseButton gives the reward button back.
            core.FullScreenPanel.transform.Find("CloseButton").GetComponent<Button>().Click();
            Assert.True(Reward.myButton.interactable);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SkippedAndFailedAdsSendTheirEventsAndTheTvGoesDarkWithoutAnAd()
        {
            Host.Start(1);
            var core = PERSISTENCE.instance;
            var tv = Object.FindObjectOfType<MON_Ads>();
            Host.Run(1.1f);
            Host.Tap(tv.transform.position);

            // NextResult sets the outcome of the next show. The two clicks send one skip and then
            // one fail event, and neither swaps the screens.
            Advertisement.NextResult = ShowResult.Skipped;
            core.PlayAdButton.Click();
            Advertisement.NextResult = ShowResult.Failed;
            core.PlayAdButton.Click();
            Assert.Equal(new[] { "Ad_Skip_TV", "Ad_Fail_TV" }, Analytics.Events.Select(e => e.name).Where(n => n.StartsWith("Ad_")));
            Assert.True(core.Screen01.activeSelf);
            Assert.False(core.Screen02.activeSelf);

            // With no ad ready, the TV turns off its collider, animator and particles within 1.1
            // seconds and shows the tvOff art that EconomyScene assigned.
            Advertisement.Ready = false;
            Host.Run(1.1f);
            Assert.False(tv.myCollider.enabled || tv.myAnimator.enabled || tv.myPE.isPlaying);
            Assert.Equal("tvOff", tv.mySpriteRenderer.sprite.name);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PromotionButtonsOpenTheirStoreSendTheirEventAndHideAndTheNoAdsPanelOpensAndCloses()
        {
            // Scene 0 is the map, where EconomyScene.Promotions builds these buttons.
            Host.Start(0);
            var promoted = new MonoBehaviour[]
            {
                Object.FindObjectOfType<ButtonHandler_YPXmas>(), Object.FindObjectOfType<ButtonHandler_YPHalloween>(),
                Object.FindObjectOfType<ButtonHandler_YPHotel>(), Object.FindObjectOfType<ButtonHandler_YPSchool>(),
                Object.FindObjectOfType<ButtonHandler_YPVillage>(),
            };
            foreach (var handler in promoted)
            {
                handler.GetComponent<Button>().Click();
                Assert.False(handler.gameObject.activeSelf);
            }
            // The five event promotions open five different store links, all of them Android
            // market URLs.
            Assert.Equal(5, Application.OpenedUrls.Distinct().Count());
            Assert.All(Application.OpenedUrls, u => Assert.StartsWith("market://details?id=", u));
            // Each event name is the class name without "ButtonHandler_" plus "_ButtonPressed", in
            // click order. For example, ButtonHandler_YPXmas gives YPXmas_ButtonPressed.
            Assert.Equal(promoted.Select(h => h.GetType().Name.Substring("ButtonHandler_".Length) + "_ButtonPressed"),
                Analytics.Events.Select(e => e.name).Where(n => n.EndsWith("_ButtonPressed")));

            // The plain ButtonHandler adds a sixth opened URL; this count uses no Distinct.
            Object.FindObjectOfType<ButtonHandler>().GetComponent<Button>().Click();
            Assert.Equal(6, Application.OpenedUrls.Count);

            var noAds = Object.FindObjectOfType<UI_NoAdsButton>();
            noAds.GetComponent<Button>().Click();
            Assert.True(noAds.IAPPanel.activeSelf);
            // The panel itself has no Button, and Close is its only child button, so
            // GetComponentInChildren finds Close.
            noAds.IAPPanel.GetComponentInChildren<Button>().Click();
            Assert.False(noAds.IAPPanel.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void EventIconsFollowTheRemoteSettingsAndTheVersionIsSent()
        {
            // The icons read the settings when the session's first map starts.
            Host.Start(0);
            // The expected flags follow the remote settings seen at the first map's start: the
            // Xmas and school icons show, the Halloween icon does not.
            var icons = Object.FindObjectOfType<YP_RemoteSettings_Controller>();
            Assert.True(icons.xmasbuttonAnimator.GetBool("ShowButton"));
            Assert.False(icons.halloweenbuttonAnimator.GetBool("ShowButton"));
            Assert.True(icons.schoolbuttonAnimator.GetBool("ShowButton"));
            // consoleWrite hears the settings arrive in the first frame.
            Host.Frame();
            // After that frame the village icon's animator shows its button, and the version event
            // carries "1.0".
            Assert.True(Object.FindObjectOfType<consoleWrite>().localAnimator.GetBool("ShowButton"));
            Assert.Equal("1.0", Analytics.Events.Single(e => e.name == "Application_Version").data["Version"]);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AStarBlinksAtRandomIntervalsAndSpentParticlesDeactivateOrDestroyTheirObject()
        {
            // Built with Host.Build instead of a registered scene, so the locals are assigned
            // inside the builder and read after it.
            Star_Controller star = null;
            ParticleSystem kept = null, gone = null;
            Host.Build(() =>
            {
                var s = Obj("TwinkleStar");
                star = s.Add<Star_Controller>(c => c.myAnimator = s.Add<Animator>());
                kept = Obj("Sparkle").Add<ParticleSystem>();
                // Sparkle sets OnlyDeactivate, so its object is only deactivated. Burst keeps the
                // default, so its object is destroyed.
                kept.gameObject.Add<CFX_AutoDestructShuriken>(c => c.OnlyDeactivate = true);
                gone = Obj("Burst").Add<ParticleSystem>();
                gone.gameObject.Add<CFX_AutoDestructShuriken>();
                kept.Play(); gone.Play();
            });

            // The build time counts as the first blink, matching the single trigger the star
            // already holds.
            var blinks = new List<float> { Time.time };
            Assert.Single(star.myAnimator.Triggers);
            // 2500 frames leave room for several blinks. The particles are checked at frame 30,
            // still alive, and at frame 60, spent.
            for (int i = 0; i < 2500; i++)
            {
                Host.Frame();
                if (star.myAnimator.Triggers.Count > blinks.Count) blinks.Add(Time.time);
                if (i == 30) Assert.True(kept.gameObject.activeSelf && gone != null);
                // gone == null uses Unity's overloaded equality, which is true once the object has
                // been destroyed.
                if (i == 60) { Assert.False(kept.gameObject.activeSelf); Assert.True(gone == null); }
            }
            // Pairs each blink time with the next. For example, blinks at 0, 7.3 and 13.9 give
            // gaps of 7.3 and 6.6, rounded to one decimal.
            var gaps = blinks.Zip(blinks.Skip(1), (a, b) => (float)System.Math.Round(b - a, 1)).ToList();
            Assert.True(gaps.Count >= 4);
            // Every gap lies between six and nine seconds, and more than one distinct gap shows
            // the interval varies.
            Assert.All(gaps, g => Assert.InRange(g, 6, 9));
            Assert.True(gaps.Distinct().Count() > 1);
            Assert.Empty(Host.Errors);
        }
    }
}
