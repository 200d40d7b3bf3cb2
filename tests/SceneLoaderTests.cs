/*
 * Uses GameManager's scene loader from the title scene to check that a load started during another
 * is refused, that a preloaded scene stays inactive until it is asked for, and that UI modules
 * loaded in a level are destroyed with it while the menu panel stays.
 */
using GameFreamwork;
using GameFreamwork.UISystem;
using Xunit;

namespace Tests
{
    public class SceneLoaderTests : GameTest
    {
        /// <summary>
        /// Read through GameManager.Instance on each use.
        /// </summary>
        static SceneLoader Loader => GameManager.Instance.sceneLoader;

        [Fact]
        public void SecondLoadIsRefusedUntilTheFirstEndsThenByNameWorks()
        {
            Start();
            Run("wait 0.1");
            Loader.LoadScene("", null, 1);
            // This call, with 3, comes while the load with 1 is still running and is dropped, so
            // Level_1 is loaded.
            Loader.LoadScene("", null, 3);
            Run("wait 0.5");
            Assert.Equal("Level_1", Scene);
            // With an empty first argument, the scene is chosen by the name given second.
            Loader.LoadScene("", "Level_1_YeWai");
            Run("wait 0.5");
            Assert.Equal("Level_1_YeWai", Scene);
        }

        [Fact]
        public void PreloadedSceneWaitsUntilItIsLoaded()
        {
            Start();
            Run("wait 0.1");
            Loader.PreloadScene("Level_1");
            Run("wait 1");
            // A second after preloading, Title is still the active scene.
            Assert.Equal("Title", Scene);
            Loader.LoadScene("", "Level_1");
            Run("wait 0.1");
            Assert.Equal("Level_1", Scene);
            // The preloaded entry is used and removed, so the scene switches within 0.1 seconds
            // and sceneDict is left empty.
            Assert.Empty(Loader.sceneDict);
        }

        [Fact]
        public void ModulesNotKeptAcrossUnloadsGoWithTheScene()
        {
            Start(1);
            Run("wait 0.1");
            var menu = Find<UIPanel_Menu>();
            var tips = UIManager.Instance.LoadModule<UIPanel_Tips>("UI/Panel_Tips_02");
            Run("key F2", "wait 0.5");
            // Unity's == reports the destroyed tips panel as null after F2.
            Assert.True(tips == null);
            Assert.False(UIManager.Instance.moduleDict.ContainsKey("UI/Panel_Tips_02"));
            Assert.Same(menu, Find<UIPanel_Menu>());
        }
    }
}
