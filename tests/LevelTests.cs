/*
 * Plays four levels from their build-list scenes, either with host commands or with direct calls
 * such as AddHoleRadius and OnFoodTouch. It checks hole radius, step foods, skins, sounds and
 * colours. Each level's View is compared with the offset of its current area. View reads the
 * camera controller's private posOffset by reflection, so it shows the view the level last
 * switched to. The last test checks that the tips panel fades in and can only be closed once fully
 * shown.
 */
using System.Linq;
using Demo.HoleCore;
using Demo.Levels;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Level_1_YeWai, Level_2, Level_2_YeWai and Level_3 as the start plays them, and the tips panel.
    public class LevelTests : GameTest
    {
        [Fact]
        public void Level1YeWaiStepsWaitForTheirRadiusAreasTurnTheViewAndTheLastFoodPasses()
        {
            Start(2);
            var level = Find<Level_1_YeWai>();
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 100 1");
            // The hole radius is 0.6 after the first drag and 0.7 two seconds later. The first
            // step food is kinematic until then.
            Assert.Equal(0.6f, Hole.holeRadius, 3);
            Assert.True(level.stepFood[0].rig.isKinematic);
            Run("wait 2");
            Assert.Equal(0.7f, Hole.holeRadius, 3);
            // A destroyed Unity object compares as false, so this asserts Food 2 has been eaten.
            Assert.False(Find<Food>("Food 2"));
            Assert.False(level.stepFood[0].rig.isKinematic);
            Assert.Equal(level.area[0].offset, View);
            Run("drag 0 100 0.3", "wait 2");
            Assert.False(level.stepFood[0]);
            // Once step food 0 is eaten, step food 1 becomes kinematic and the view moves to area
            // 1.
            Assert.True(level.stepFood[1].rig.isKinematic);
            Assert.Equal(level.area[1].offset, View);
            Run("drag 0 100 0.6", "wait 2");
            // The pass comes from the last food being eaten, while step food 1 still exists.
            Assert.True(level.stepFood[1]);
            Assert.False(level.lastFood);
            Assert.True(Passed);
        }

        [Fact]
        public void Level2FireSkinCooksAndBurnsFoodAndEatingAllPasses()
        {
            Start(3);
            var level = Find<Level_2>();
            var tree = Find<Food_CanFireFood>("Tree");
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 100 0.5", "wait 1");
            Assert.Single(Hole.effectPoint.GetComponentsInChildren<Skin_Fire>());
            Run("drag 0 100 0.4");
            // The camera height is sampled over 150 single frames. It must drop from one frame to
            // the next more than four times.
            var heights = Enumerable.Range(0, 150).Select(_ => { Host.Step(); return Camera.main.transform.position.y; }).ToList();
            Assert.True(heights.Zip(heights.Skip(1), (a, b) => b < a).Count(down => down) > 4);
            Assert.Contains("play: sound_烧烤", Log);
            Assert.DoesNotContain("play: sound_锅", Log);
            // Two pops and two cooked foods, with the grill clip played and the pot clip not.
            Assert.Equal(2, Plays("sound_爆"));
            Assert.Equal(2, level.SceneFoodList.OfType<Food_CookingFood>().Count());
            Run("drag 97 -22 0.45", "wait 4.5");
            Assert.Contains("play: sound_掉落", Log);
            Assert.True(Find<Food>("Fired Food(Clone)"));
            // Burning the tree gives its material the colour (0.2, 0.1, 0.05) and hides its
            // renderer. The Trunk renderer stays on.
            Assert.Equal(new Color(0.2f, 0.1f, 0.05f), tree.GetComponent<MeshRenderer>().material.color);
            Assert.False(tree.GetComponent<MeshRenderer>().enabled);
            Assert.True(Find<MeshRenderer>("Trunk").enabled);
            Run("drag 97 -22 0.15", "wait 3");
            Assert.Empty(level.SceneFoodList);
            Assert.True(Passed);
        }

        [Fact]
        public void Level2YeWaiWaterGrowsTheTreeSinksAndTheLastFoodPasses()
        {
            Start(4);
            var level = Find<Level_2_YeWai>();
            var tree = Find<Food_CanGrowingFood>("Tree");
            Run("wait 0.6");
            Assert.True(Find<UIPanel_Tips>());
            // The tips panel shown at start holds timeScale at 0 until it is closed.
            Assert.Equal(0, Time.timeScale);
            Run("click Tips Close", "click Menu Start", "wait 0.5");
            // Half a second after start the tip colour is still off white, and it returns to white
            // by 2 s.
            Assert.NotEqual(Color.white, level.tipMeshRenderer.material.color);
            Run("wait 1.5");
            Assert.Equal(Color.white, level.tipMeshRenderer.material.color);
            Run("drag 0 100 0.9");
            Assert.Contains("play: sound_倒水", Log);
            var water = Hole.effectPoint.GetComponentInChildren<Skin_Water>();
            Assert.Equal(new Color(0.2f, 0.8f, 0.2f), tree.meshRenderer.material.color);
            Assert.False(water.IsUsed);
            // The water skin sits below local y -1 and is unused, while the tree has taken the
            // colour (0.2, 0.8, 0.2).
            Assert.True(water.transform.localPosition.y < -1);
            Assert.Equal(level.area[0].offset, View);
            Run("wait 2");
            Assert.True(tree.IsGrow);
            Assert.All(tree.foods, f => Assert.True(f.gameObject.activeSelf));
            Assert.All(tree.effect, e => Assert.True(e.gameObject.activeSelf));
            // Two seconds on, the tree has grown, its foods and effects are active and the water
            // skin is hidden.
            Assert.False(water.gameObject.activeSelf);
            Run("drag 0 100 0.7", "wait 3");
            Assert.False(level.stepFood[0].rig.isKinematic);
            Assert.Equal(level.area[1].offset, View);
            Run("drag 0 100 0.8", "wait 2");
            Assert.False(level.stepFood[0]);
            Assert.True(Passed);
        }

        [Fact]
        public void Level2YeWaiWaterOnTheTreeTurnsTheViewToTheCurrentArea()
        {
            Start(4);
            var level = Find<Level_2_YeWai>();
            Run("wait 0.6", "click Tips Close", "click Menu Start", "wait 1");
            // Adding the difference sets the radius to exactly the unlock radius. For example, 0.6
            // with an unlock radius of 0.8 adds 0.2, giving 0.8.
            Hole.AddHoleRadius(level.area[0].unlockNextAreaRadius - Hole.holeRadius);
            Run("wait 1");
            Assert.Equal(level.area[0].offset, View);
            // The hole touches the pot (new water), then the tree.
            level.OnFoodTouch(Find<Food_FoodMenu_Water>());
            level.OnFoodTouch(Find<Food_CanGrowingFood>());
            Run("wait 1.2");
            Assert.Equal(level.area[1].offset, View);
            // The camera's yaw turns to the area's rotation as well, within one decimal place.
            Assert.Equal(level.area[1].rotation.y, Camera.main.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void Level3GravitationSkinPullsFoodInAndEatingAllPasses()
        {
            Start(5);
            var level = Find<Level_3>();
            var side = new[] { Find<Food>("Food 2"), Find<Food>("Food 3") };
            // These are the side foods' positions before the skin acts. Each lies more than 1.5
            // from the hole centre and is still eaten.
            var lay = side.Select(f => f.transform.position).ToList();
            Run("wait 0.1", "click Menu Start", "wait 1.5", "drag 0 100 0.5");
            Assert.Contains("play: sound_磁铁", Log);
            Assert.Single(Hole.effectPoint.GetComponentsInChildren<Skin_Gravitation>());
            Run("wait 1");
            Assert.Empty(side.Intersect(level.SceneFoodList));
            Assert.All(lay, p => Assert.True(Vector3.Distance(p, Hole.holeCenter.position) > 1.5f));
            Assert.Equal(new Vector3(2, 10.2f, -8), View);
            // Food 4 set on a shelf within the skin's reach, its local position at the hole: it is pulled in too.
            var food = Find<Food>("Food 4").transform;
            var shelf = new GameObject("Shelf").transform;
            shelf.position = new Vector3(1.5f, 0, 0);
            // With the hole centre at (hx, y, hz), the food goes to world x = hx + 1.5. Since
            // SetParent keeps the world position and the unrotated, unscaled shelf sits at x 1.5,
            // the food's local x becomes hx.
            food.position = new Vector3(Hole.holeCenter.position.x + 1.5f, food.position.y, Hole.holeCenter.position.z);
            food.SetParent(shelf, true);
            Run("wait 2");
            Assert.Empty(level.SceneFoodList);
            Assert.True(Passed);
        }

        [Fact]
        public void TipsPanelFreezesTimeFadesInAndClosesOnlyOnceIn()
        {
            Start(4);
            Run("wait 0.1");
            var tips = Find<UIPanel_Tips>();
            Assert.Equal("UI/Panel_Tips_02", tips.name);
            // Opened by the level at start, then by the Tips button (TpisButton). Program.Click tells if the click took.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(0, Time.timeScale);
                Assert.True(tips.GetComponent<CanvasGroup>().alpha < 1);
                // While alpha is below 1, a close click does not take. After 0.6 s alpha is 1, the
                // click closes the panel and timeScale returns to 1.
                Assert.False(Example.Program.Click("Tips Close"));
                Run("wait 0.6");
                Assert.Equal(1, tips.GetComponent<CanvasGroup>().alpha);
                Assert.True(Example.Program.Click("Tips Close"));
                Assert.False(tips.gameObject.activeSelf);
                Assert.Equal(1, Time.timeScale);
                Run("click Tips");
            }
        }
    }
}
