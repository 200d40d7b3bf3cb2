/*
 * Checks the pass, pause, level-select and tips panels, and the debug keys F1 to F5, through host
 * clicks and key presses. Panels are found by object name, and scene changes are read from the
 * active scene's name. Two tests call Fresh mid-run. That gives a second world in the same data
 * folder, so saved settings and the last scene index carry over.
 */
using Demo.Levels;
using Demo.Manager;
using DG.Tweening;
using GameFreamwork;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The pass, pause, level-select and tips panels, and the debug keys.
    public class PanelTests : GameTest
    {
        /// <summary>
        /// Open finds a UIModule by its path name. Shown finds a RectTransform by name, which
        /// FindObjectsOfType returns only for active objects.
        /// </summary>
        static bool Open(string name) => Find<UIModule>(name) != null;
        static bool Shown(string name) => Find<RectTransform>(name) != null;

        /// <summary>
        /// Starts the scene and passes it with F4. It then steps up to 200 frames until the pass
        /// panel is open, plus one more so the panel gets a frame.
        /// </summary>
        static void Pass(int scene)
        {
            Start(scene);
            Run("wait 1.5", "click Menu Start", "wait 2.1", "key F4");
            for (int i = 0; i < 200 && !Open(UIPanel_Pass.path); i++) Host.Step();
            Host.Step();
        }

        [Fact]
        public void PassingClosesTheHoleThenOpensThePassPanel()
        {
            Pass(1);
            Assert.Equal(0, Find<Demo.HoleCore.HoleController>().holeRadius);
            Assert.True(Open(UIPanel_Pass.path));
            Assert.Equal(0, Time.timeScale);
            Assert.Equal("第 1 关", Find<UIPanel_Pass>().levelText.text);
            Assert.Contains("play: sound_过关", Log);
            // The logged clear time is 2, after 2.1 s of waiting between Start and F4.
            Assert.Contains("logTrackEvent(第1关过关, {\"通关时间\":2})", Log);
            Assert.False(Shown("Star 1"));
            Run("wait 1.1");
            // No star shows at first, Star 1 shows alone after 1.1 s, Star 3 shows a second later,
            // and Star 1 has settled at scale 1.2.
            Assert.True(Shown("Star 1") && !Shown("Star 2"));
            Run("wait 1");
            Assert.True(Shown("Star 3"));
            Assert.Equal(1.2f, Find<RectTransform>("Star 1").localScale.x, 3);
            Run("click Pass Next", "wait 1");
            Assert.Equal("Level_1_YeWai", Scene);
            Assert.False(Open(UIPanel_Pass.path));
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void PassPanelReloadsOrOpensLevelSelectAndGoesBackToTheTitleAfterTheLast()
        {
            Pass(1);
            var hole = Find<Demo.HoleCore.HoleController>();
            Run("click Pass Reload", "wait 1");
            Assert.Equal("Level_1", Scene);
            // Reloading destroys the old hole and unfreezes time.
            Assert.False(hole);
            Assert.Equal(1, Time.timeScale);
            Run("click Menu Start", "key F4", "wait 1.4", "click Pass Select");
            Assert.True(Open(UIPanel_Level.path));

            Fresh();
            // The last scene index is Names.Length - 1. Next from there logs the out-of-range
            // message and goes to Title without a menu panel.
            Pass(Example.Scenes.Names.Length - 1);
            Run("click Pass Next", "wait 1");
            Assert.Contains("超出场景长度,返回第一个场景", Log);
            Assert.Equal("Title", Scene);
            Assert.False(Find<UIPanel_Menu>());
        }

        [Fact]
        public void PauseFreezesTimeAndItsTogglesAreKeptAcrossARestart()
        {
            Start(1);
            Run("wait 0.1", "click Menu Return");
            Assert.True(Open(UIPanel_Pause.path));
            Assert.Equal(0, Time.timeScale);
            Assert.True(Find<DOTweenAnimation>("Pause Window").IsPlaying);
            Run("wait 0.6");
            Assert.Equal(Vector3.one, Find<RectTransform>("Pause Window").localScale);
            Run("click Pause Music", "click Pause Sound", "click Pause Vibrate");
            Assert.False(GameManager.Instance.musicManager.GetComponent<AudioSource>().enabled);
            Assert.False(GameManager.Instance.soundManager.GetComponent<AudioSource>().enabled);
            Assert.False(SaveManager.vibrateEnable);
            // Each toggle turns its source or flag off and hides its On indicator.
            Assert.False(Shown("Pause Music On") || Shown("Pause Sound On") || Shown("Pause Vibrate On"));
            Run("click Pause Close");
            Assert.Equal(1, Time.timeScale);

            Fresh();
            Start(1);
            Run("wait 0.1", "click Menu Return", "wait 0.1");
            // After the restart, the saved toggles are loaded before the pause panel opens. Music
            // is still off, and no button clip plays because sound is off.
            Assert.False(GameManager.Instance.musicManager.GetComponent<AudioSource>().enabled);
            Assert.Equal(0, Plays("sound_按钮"));
            Assert.False(Shown("Pause Music On") || Shown("Pause Sound On") || Shown("Pause Vibrate On"));
            Run("click Pause Music");
            Assert.True(GameManager.Instance.musicManager.GetComponent<AudioSource>().enabled && Shown("Pause Music On"));
            Run("click Pause Continue");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Open(UIPanel_Pause.path));
            Run("click Menu Start", "wait 1", "drag 0 100 0.2", "wait 0.6");
            Assert.Equal(3, LevelManager.Instance.curLevel.SceneFoodList.Count);
            // Eating with vibration off must log no Vibration.Vibrate call.
            Assert.DoesNotContain("Vibration.Vibrate", Log);

            Run("click Menu Return", "click Pause Menu", "wait 1");
            Assert.Equal("Title", Scene);
            Assert.False(Find<UIPanel_Menu>());
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void LevelSelectLoadsTheChosenLevelAndClosesThePanels()
        {
            Start(1);
            // Level 3 Button loads the scene named Level_2. The button number is one ahead of the
            // scene name's number.
            Run("wait 0.1", "click Menu Return", "click Pause Select Level", "click Level 3 Button", "wait 1");
            Assert.Equal("Level_2", Scene);
            Assert.False(Open(UIPanel_Level.path) || Open(UIPanel_Pause.path));
            // Loading a level closes both panels, clears the focused panel and restores timeScale.
            Assert.Null(UIManager.Instance.focusedPanel);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void DebugKeysMoveThroughTheScenesPassAndOpenLevelSelect()
        {
            Start(1);
            Run("wait 0.1", "key F1", "wait 1");
            Assert.Equal("Level_1_YeWai", Scene);
            var level = LevelManager.Instance;
            Run("key F2", "wait 1");
            Assert.Equal("Level_1_YeWai", Scene);
            // F2 keeps the scene but replaces it, so the old LevelManager reads as destroyed. F1
            // moves forward one scene and F3 back one.
            Assert.False(level);
            Run("key F3", "wait 1");
            Assert.Equal("Level_1", Scene);
            Run("key F5");
            Assert.True(Open(UIPanel_Level.path));
            Run("key F4", "wait 1.4");
            // F5 opens level select, and F4 passes the level, opening the pass panel within 1.4 s.
            Assert.True(Open(UIPanel_Pass.path));
        }
    }
}
