/*
 * Checks that clicking the map button switches the active scene to build index 1, and that loading
 * that scene again keeps one persistent core, doll holder and camera controller, with no errors in
 * Host.Errors.
 */
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class StartTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset and registration run before
        /// each one.
        /// </summary>
        public StartTests() { Host.Reset(); House.Register(); }

        [Fact]
        public void MapButtonLoadsTheHouseAndTheCoreSurvivesASecondLoad()
        {
            Host.Start(0);
            Object.FindObjectOfType<UI_Map>().GetComponentInChildren<Button>().Click();
            // Unity finishes a scene load on the next frame, so the frame must pass before the
            // index check.
            Host.Frame();
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            var core = PERSISTENCE.instance;
            var camera = Camera_Controller.instance;
            var doll = PERSIST_DOLLS.instance.allDolls[0];

            SceneManager.LoadScene(1);
            Host.Frames(2);

            Assert.Same(core, PERSISTENCE.instance);
            Assert.Same(camera, Camera_Controller.instance);
            Assert.Single(Object.FindObjectsOfType<PERSISTENCE>());
            Assert.Single(Object.FindObjectsOfType<PERSIST_DOLLS>());
            Assert.Single(Object.FindObjectsOfType<Camera_Controller>());
            // The doll taken before the reload must be neither destroyed nor inactive afterwards.
            Assert.True(doll != null && doll.activeInHierarchy);
            Assert.Same(Camera.main, core.myRewardMeter.mainCamera);
            Assert.Empty(Host.Errors);
        }
    }
}
