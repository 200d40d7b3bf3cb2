/*
 * Starts the title scene and checks its start-up calls, then that pressing Start disables the
 * button, turns the camera to look straight down and moves the title image up, with Level_1 loaded
 * about a second after that.
 */
using Demo.HoleCore;
using GameFreamwork;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTests : GameTest
    {
        [Fact]
        public void StartButtonFliesTheCameraDownAndLoadsTheFirstLevel()
        {
            Start();
            Run("wait 0.1");
            Assert.Contains("TalkingDataGA.OnStart(YOUR_TALKINGDATA_APP_ID, TalkingData)", Log);
            Assert.Contains("CallStatic login()", Log);
            Assert.Contains("play: bgm_标题", Log);

            var image = Find<RectTransform>("Title Image 1");
            Run("click Start", "wait 2.1");
            Assert.False(Find<UnityEngine.UI.Button>("Start").enabled);
            // An X angle near 90 means looking straight down; the range allows for float error.
            Assert.InRange(Camera.main.transform.eulerAngles.x, 89.5f, 90.5f);
            Assert.True(image.transform.position.y > 2000);
            Assert.Equal("Title", Scene);
            Run("wait 1");
            Assert.Equal("Level_1", Scene);
            // The transition canvas is found in Level_1 as a child of the scene loader's
            // transform.
            Assert.Same(GameManager.Instance.sceneLoader.transform, Find<SceneTransition_Canves>().transform.parent);
            Assert.NotNull(Find<HoleController>());
        }
    }
}
