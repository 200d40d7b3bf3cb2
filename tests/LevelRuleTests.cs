/*
 * Plays four levels from their build-list scenes using host commands (wait, click, drag, key) and
 * checks the skin each food gives the hole. It also checks sounds, rigidbody state, the camera
 * view and the pass panel. Some steps call level methods such as OnFoodTouch or Cooking directly
 * instead of steering the hole. A per-frame Probe samples state between commands. The last test
 * runs two worlds in turn, using Fresh to start the second in the same data folder.
 */
using System.Collections.Generic;
using System.Linq;
using Demo.HoleCore;
using Demo.Levels;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Level_3_YeWai, Level_4, Level_4_YeWai and Level_5 as the start plays them, and the food kinds they use.
    public class LevelRuleTests : GameTest
    {
        /// <summary>
        /// Calls each once per frame, so a test can sample state in every frame of a long wait
        /// rather than only after it.
        /// </summary>
        class Probe : MonoBehaviour { public System.Action each; void Update() => each(); }

        [Fact]
        public void Level3YeWaiBonfireDropsTheMeatAntsComeForItUntilItIsEatenAndTheLastFoodPasses()
        {
            Start(6);
            var level = Find<Level_3_YeWai>();
            var flame = Find<Transform>("Bonfire Flame");
            var states = new HashSet<AntsController.State>();
            // The set gathers every distinct state any ant is in during the run. The test later
            // expects exactly three distinct states.
            new GameObject("Probe").AddComponent<Probe>().each = () => level.antList.ForEach(a => states.Add(a.state));
            Run("wait 0.6");
            Assert.Equal("UI/Panel_Tips_03", Find<UIPanel_Tips>().name);
            Run("click Tips Close", "click Menu Start", "wait 1");
            // The meat is touched directly. Until the bonfire is eaten, the bonfire pieces and the
            // first step food remain kinematic.
            level.OnFoodTouch(level.meat);
            Assert.All(level.bonfire.Append(level.stepFood[0]), f => Assert.True(f.rig.isKinematic));
            Run("drag 0 100 3.3");
            // After the drag, every bonfire piece is dynamic and on layer 0. The drop clip has
            // played once, the flame is off, the steam has scale 2 and the level holds meat.
            Assert.All(level.bonfire, f => Assert.True(!f.rig.isKinematic && f.gameObject.layer == 0));
            Assert.Equal(1, Plays("sound_烤肉掉落"));
            Assert.False(flame.gameObject.activeSelf);
            Assert.Equal(2, Find<Transform>("Meat Steam").localScale.x, 3);
            Assert.True(level.HaveMeat);
            Assert.False(level.stepFood[0].rig.isKinematic);
            Assert.Equal(level.area[0].offset, View);
            Run("wait 2");
            // Two seconds later there is exactly one ant, and it is also a scene Food. Its
            // velocity points toward the meet point: the dot product with the offset to it is
            // positive.
            var ant = Assert.Single(level.antList);
            Assert.Contains(ant.GetComponent<Food>(), Object.FindObjectsOfType<Food>());
            Assert.True(Vector3.Dot(ant.GetComponent<Rigidbody>().velocity, level.meet.position - ant.transform.position) > 0);
            Run("wait 3");
            // Three seconds on, a second ant has come, and the first one is now in State.回家.
            Assert.Equal(2, level.antList.Count);
            Assert.Equal(AntsController.State.回家, ant.state);
            Run("drag 3 -100 2.2", "wait 3");
            Assert.False(level.meat || level.HaveMeat);
            Assert.Empty(level.antList);
            // By the end the meat is gone, no ant is left and three foods are counted as eaten.
            Assert.Equal(3, level.eatAmount);
            Assert.Equal(3, states.Count);
            Assert.False(level.lastFood);
            Assert.True(Passed);
        }

        [Fact]
        public void Level4ElectricSkinChargesTheWindowSetsFoodSoundsAndTheLampDropsLast()
        {
            Start(7);
            var level = Find<Level_4>();
            var window = Find<Food_CanChargeFood>("Window");
            var paper = Find<Food>("Paper");
            // This is the distance before the window opens. Afterwards the paper must be more than
            // 3 units farther away.
            float gap = Vector3.Distance(paper.transform.position, window.transform.position);
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 100 2.5");
            Assert.Single(Hole.effectPoint.GetComponentsInChildren<Skin_Electric>());
            Assert.True(window.foodSkin_Window.activeSelf);
            // An opened window shows its skin at scale 1, with its tween turned to 90 degrees on
            // y.
            Assert.Equal(1, window.foodSkin_Window.transform.localScale.x, 3);
            Assert.Equal(90, window.tweenAnimation.transform.localEulerAngles.y, 1);
            Assert.Equal(1, Plays("sound_开窗"));
            Assert.True(Vector3.Distance(paper.transform.position, window.transform.position) > gap + 3);
            // The first step food takes the electric clip and effect from the skin, and is
            // released from kinematic.
            var fridge = level.stepFood[0];
            Assert.Equal("sound_电", fridge.audioClip.name);
            Assert.Equal("电击", fridge.eatEffect.name);
            Assert.False(fridge.rig.isKinematic);
            Assert.Equal(level.area[0].offset, View);
            Run("wait 3");
            // Three seconds on, only the hanging lamp is left in the scene food list, and it is
            // still held kinematic.
            Assert.Equal(new Food[] { level.hangingFood }, level.SceneFoodList);
            Assert.True(level.hangingFood.rig.isKinematic);
            Run("wait 4");
            Assert.False(level.hangingFood);
            // Only single-digit log lines are selected. They must read 5 down to 1 in order, with
            // five plays of the electric clip, before the pass.
            Assert.Equal(new[] { "5", "4", "3", "2", "1" }, Host.log.Where(l => l.Length == 1 && char.IsDigit(l[0])));
            Assert.Equal(5, Plays("sound_电"));
            Assert.True(Passed);
        }

        [Fact]
        public void Level4YeWaiSmokeThenOilGiveTheirSkinsTheColaSpoutsAndChargesTheOilAndTheLastFoodPasses()
        {
            Start(8);
            var level = Find<Level_4_YeWai>();
            var oil = Find<Food_FoodMenu_Oil>();
            var cola = level.stepFood[0];
            // The cola stays kinematic until the smoke skin has acted.
            Assert.True(cola.rig.isKinematic);
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 100 1.5");
            Assert.Single(Hole.holeCenter.GetComponentsInChildren<Skin_Smoke>());
            Assert.Equal(1, Plays("sound_冒烟"));
            Run("wait 3.5");
            Assert.False(cola.rig.isKinematic);
            Assert.Equal(1, Plays("sound_喷射"));
            // The foam clone lands on the hole centre in x and z, within two decimal places.
            var foam = Find<Rigidbody>("Cola Foam(Clone)").position - Hole.holeCenter.position;
            Assert.Equal(0, new Vector2(foam.x, foam.z).magnitude, 2);
            // A used object is parked under the Object Pool root, in the child named for its type.
            // The spout effect's clone is found there.
            var parked = Find<Transform>("Object Pool").Cast<Transform>().Single(t => t.name == "喷射");
            Assert.Equal("喷射(Clone)", parked.GetChild(0).name);
            Assert.Equal(3, oil.useTimes);
            // The oil starts with 3 uses and a scale between 2 and 2.9. After the oil skin and 2
            // s, its scale becomes (3, 0.5, 3).
            Assert.InRange(oil.transform.localScale.x, 2, 2.9f);
            Run("drag 0 100 1.5");
            Assert.Single(Hole.holeCenter.GetComponentsInChildren<Skin_Oil>());
            Assert.Equal(1, Plays("sound_油"));
            Assert.Equal(level.area[0].offset, View);
            Run("wait 2");
            Assert.Equal(new Vector3(3, 0.5f, 3), oil.transform.localScale);
            Assert.False(level.lastFood);
            Assert.True(Passed);
        }

        [Fact]
        public void Level5GunSkinShootsTheKeptBallsOneAtATimeAndEatingAllPasses()
        {
            Start(9);
            var level = Find<Level_5>();
            Run("wait 0.1", "click Menu Start", "wait 1.5", "drag 0 100 1.2");
            var gun = Assert.Single(Hole.holeCenter.GetComponentsInChildren<Skin_Gun>());
            Assert.True(Find<UIPanel_Fire>());
            Run("wait 2");
            // Level_5.bulletList is static. After the gun skin it holds three live, kinematic
            // balls.
            Assert.Equal(3, Level_5.bulletList.Count);
            Assert.All(Level_5.bulletList, b => Assert.True(b && b.rig.isKinematic));
            Assert.Equal(new Vector3(-5.4f, 5.9f, 3.4f), View);
            Assert.False(level.stepFood[0].rig.isKinematic);
            for (int shots = 1; shots <= 3; shots++)
            {
                // The list is copied before each shot. Set difference with the list afterwards
                // must leave exactly one ball: the one fired.
                var before = Level_5.bulletList.ToList();
                Run("click Fire");
                var ball = Assert.Single(before.Except(Level_5.bulletList));
                Assert.False(ball.rig.isKinematic);
                // A fired ball is dynamic, moving upward faster than 1, and within 1.5 of the
                // muzzle. The gun has recoiled below local y 0 and its fire particle plays.
                Assert.True(ball.rig.velocity.y > 1);
                Assert.InRange(Vector3.Distance(ball.transform.position, gun.fireTransform.position), 0, 1.5f);
                Assert.True(gun.transform.localPosition.y < 0 && gun.fireEffect.particle.isPlaying);
                Assert.Equal(shots, Plays("sound_开炮"));
                Run("wait 1");
            }
            // With the list empty, a fourth click plays no further shot clip.
            Run("click Fire");
            Assert.Equal(3, Plays("sound_开炮"));
            Run("drag 0 100 2", "wait 3");
            Assert.Empty(level.SceneFoodList);
            Assert.True(Passed);

            // Reloads in the same world, the second with two balls left unshot: only this play's balls are shot.
            string[] play = { "wait 1", "click Menu Start", "wait 1.5", "drag 0 100 1.2", "wait 2" };
            Run("click Pass Reload");
            Run(play);
            // Fresh is not called between these reloads, so nothing here empties the static list.
            // A count of three, with kept[0] launched from the muzzle, shows the list holds the
            // new play's balls.
            Run("click Fire", "click Menu Reload");
            Run(play);
            gun = Assert.Single(Hole.holeCenter.GetComponentsInChildren<Skin_Gun>());
            var kept = Level_5.bulletList.ToList();
            Assert.Equal(3, kept.Count);
            Run("click Fire");
            Assert.InRange(Vector3.Distance(kept[0].transform.position, gun.fireTransform.position), 0, 1.5f);
            Assert.True(kept[0].rig.velocity.y > 1);
        }

        [Fact]
        public void MenuTextureScrollsLampSwaysMagnetPullsTouchedFoodInAndCookedFoodSpinsUntilItLands()
        {
            Start(7);
            var battery = Find<Food_FoodMenu_Electric>();
            var texture = battery.meshRenderer.materials[1];
            var lamp = Find<Food_HangingFood>();
            Run("wait 0.1");
            Assert.NotEqual(0, lamp.transform.eulerAngles.z);
            float y = texture.GetTextureOffset("_MainTex").y;
            Run("wait 0.02");
            // Each 0.02 s of waiting adds 0.02 to the texture's y offset, so it scrolls one unit
            // per second. An offset pushed to 10 is back at zero 0.02 s later.
            Assert.Equal(y + 0.02f, texture.GetTextureOffset("_MainTex").y, 4);
            texture.SetTextureOffset("_MainTex", new Vector2(0, 10));
            Run("wait 0.02");
            Assert.Equal(Vector2.zero, texture.GetTextureOffset("_MainTex"));
            float gap = Vector3.Distance(battery.transform.position, Hole.holeCenter.position);
            Run("key A", "wait 0.8");
            // After key A and 0.8 s, the battery is in the touch trigger list and more than 0.1
            // closer to the hole. A second later it has passed from the touch list to the eat
            // list.
            Assert.Contains(battery, Hole.foodTouchTrigger.foodTriggeredList);
            Assert.True(Vector3.Distance(battery.transform.position, Hole.holeCenter.position) < gap - 0.1f);
            Run("wait 1");
            Assert.Contains(battery, Hole.foodEatTrigger.foodTriggeredList);
            Assert.DoesNotContain(battery, Hole.foodTouchTrigger.foodTriggeredList);
            Run("wait 1.5");
            // Lamp sway ends at a z angle of 0, with the lamp kinematic.
            Assert.Equal(0, lamp.transform.eulerAngles.z, 3);
            Assert.True(lamp.rig.isKinematic);

            // This second world reuses the same data folder, with statics emptied and object
            // references dropped.
            Fresh();
            Start(3);
            Run("wait 0.1");
            // Cooking is called directly, without the hole touching the food.
            Find<Food_CanCookingFood>().Cooking();
            Run("wait 0.4");
            var cooked = Find<Food_CookingFood>();
            var turn = cooked.transform.rotation;
            Run("wait 0.02");
            // The rotation differs between samples 0.02 s apart while the cooked food spins. Once
            // it has settled, 1.5 s later, it is unchanged over 0.2 s.
            Assert.NotEqual(turn, cooked.transform.rotation);
            Assert.Equal(1, Plays("sound_爆"));
            Run("wait 1.5");
            turn = cooked.transform.rotation;
            Run("wait 0.2");
            Assert.Equal(turn, cooked.transform.rotation);
        }
    }
}
