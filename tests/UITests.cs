/*
 * Exercises UIManager and UIButton: focus and pausing when panels stack, loading each module once
 * per path under uiCanvas and unloading one or all, button sounds and hover scaling, and a second
 * GameManager or UIManager destroying itself while the first stays Instance.
 */
using GameFreamwork;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class UITests : GameTest
    {
        [Fact]
        public void LevelSelectOverPausePausesItAndClosingResumesIt()
        {
            Start(1);
            Run("wait 0.1", "click Menu Return");
            var pause = Find<UIPanel_Pause>();
            Assert.Same(pause, UIManager.Instance.focusedPanel);
            Run("click Pause Select Level");
            var level = Find<UIPanel_Level>();
            Assert.Same(level, UIManager.Instance.focusedPanel);
            // Level select takes focus over pause, and the pause panel stays paused and can't be
            // interacted with.
            Assert.True(pause.isPausing);
            Assert.False(pause.GetComponent<CanvasGroup>().interactable);
            Run("click Pause Close");
            // While level select has focus, clicking Pause Close changes nothing.
            Assert.True(pause.gameObject.activeSelf);
            // Closing level select gives focus back to pause; closing pause then resumes and
            // clears the focus.
            Run("click Level Return", "click Pause Close");
            Assert.False(level.gameObject.activeSelf || pause.gameObject.activeSelf || pause.isPausing);
            Assert.Null(UIManager.Instance.focusedPanel);
        }

        [Fact]
        public void ModulesLoadOnceAPathAndUnloadOneOrAll()
        {
            Start(1);
            Run("wait 0.1");
            var ui = UIManager.Instance;
            // The menu is already loaded at this path, so LoadModule returns that instance;
            // modules are named by their path and parented to uiCanvas.
            var menu = ui.LoadModule<UIPanel_Menu>(UIPanel_Menu.path);
            Assert.Same(menu, Find<UIPanel_Menu>());
            Assert.Equal(UIPanel_Menu.path, menu.name);
            Assert.Same(ui.uiCanvas.transform, menu.transform.parent);
            var fire = ui.LoadModule<UIPanel_Fire>(UIPanel_Fire.path);
            ui.UnloadModule(UIPanel_Menu.path);
            // An unknown path is ignored.
            ui.UnloadModule("UI/None");
            Run("wait 0.1");
            Assert.True(menu == null);
            Assert.NotNull(Find<UIPanel_Fire>());
            ui.LoadModule<UIPanel_Pause>(UIPanel_Pause.path);
            ui.UnloadAllModule();
            Run("wait 0.1");
            Assert.Empty(ui.moduleDict);
            // UnloadAllModule empties both moduleDict and the canvas, taking the fire panel with
            // it.
            Assert.Equal(0, ui.uiCanvas.transform.childCount);
            Assert.True(fire == null);
        }

        [Fact]
        public void UIButtonPlaysItsClickSoundAndGrowsUnderThePointer()
        {
            Start(1);
            Find<UIButton>("Menu Return").audioClips = Example.Build.Clip("sound_own");
            Run("wait 0.1", "click Menu Return", "click Pause Close");
            // Menu Return plays its own clip and Pause Close plays the default button sound, in
            // that order.
            Assert.Contains("play: sound_own\nplay: sound_按钮", Log);
            var button = Find<UIButton>("Menu Reload");
            button.OnPointerEnter(null);
            // Hovering scales the button to 1.1, and leaving it sets the scale back to 1.
            Assert.Equal(Vector3.one * 1.1f, button.transform.localScale);
            button.OnPointerExit(null);
            Assert.Equal(Vector3.one, button.transform.localScale);
            button.OnPointerEnter(null);
            // Deactivating the button while it is hovered also resets its scale.
            button.gameObject.SetActive(false);
            Assert.Equal(Vector3.one, button.transform.localScale);
            button.isDisableAnimator = true;
            // With isDisableAnimator set, hovering leaves the scale alone.
            button.OnPointerEnter(null);
            Assert.Equal(Vector3.one, button.transform.localScale);
        }

        [Fact]
        public void SecondGameManagerOrUIManagerDestroysItself()
        {
            Start(1);
            Run("wait 0.1");
            var game = GameManager.Instance;
            var ui = UIManager.Instance;
            // AddComponent returns a component that has already destroyed itself, so == null
            // holds.
            Assert.True(new GameObject("Game 2").AddComponent<GameManager>() == null);
            Assert.True(new GameObject("Game 3").AddComponent<GameManager>() == null);
            // Destroying the duplicates logs no end call.
            Assert.DoesNotContain("TalkingDataGA.OnEnd()", Log);
            Assert.True(new GameObject("UI 2").AddComponent<UIManager>() == null);
            Assert.Same(game, GameManager.Instance);
            Assert.Same(ui, UIManager.Instance);
            Assert.Single(Object.FindObjectsOfType<GameManager>());
            Assert.Single(Object.FindObjectsOfType<UIManager>());
            Assert.NotNull(Find<UIPanel_Menu>());
        }
    }
}
