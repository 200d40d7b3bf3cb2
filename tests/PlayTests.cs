/*
 * Drives Level_1 through scripted input and checks how the level starts, how a drag moves the
 * hole, its rim mesh and the camera, and how eating food grows the hole and turns the camera. Each
 * test calls Start(1), then passes Run a sequence of commands such as waits, clicks, drags and key
 * presses, and reads the results back through Find, View and Log. A test that checks two starts
 * calls Fresh between them, before the second Start(1).
 */
using System.Linq;
using Demo.HoleCore;
using Demo.Levels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    // Starting, steering and eating in Level_1, as the start plays them.
    public class PlayTests : GameTest
    {
        /// <summary>
        /// Expression-bodied, so the menu and its Animator are looked up again on each read; after
        /// Fresh it finds the menu that is then in the scene.
        /// </summary>
        static Animator MenuAnimator => Find<UIPanel_Menu>().GetComponentInChildren<Animator>();

        [Fact]
        public void MenuStartButtonStartsTheLevel()
        {
            Start(1);
            Run("wait 0.1");
            Assert.Equal("第 1 关", Find<UnityEngine.UI.Text>("Level Text").text);
            Run("click Menu Start", "wait 1");
            Assert.False(Find<UnityEngine.UI.Button>("Menu Start").enabled);
            Assert.True(MenuAnimator.GetBool("BoolStart"));
            // The third argument of this float overload is a precision, so the camera's Y angle
            // only has to match 299.42 to one decimal place.
            Assert.Equal(299.42f, Camera.main.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void DragOrTeachingButtonStartsTheLevelOnlyOnce()
        {
            Start(1);
            // A second drag two seconds after the first, then F4; the logged JSON value 2 matches
            // the time since the first drag, which shows the second drag did not start the level
            // again.
            Run("wait 0.1", "drag 0 0 0.1", "wait 2", "drag 0 0 0.1", "key F4");
            Assert.True(MenuAnimator.GetBool("BoolStart"));
            Assert.Equal(new Vector3(3.1f, 4.8f, -1.9f), View);
            Assert.Contains("{\"通关时间\":2}", Log);

            Fresh();
            Start(1);
            Run("wait 0.1", "click Teaching Start", "wait 1");
            // Assert.False on a Unity object passes for null or for a destroyed object, so the
            // teaching hand is gone once the teaching button has started the level.
            Assert.False(Find<RectTransform>("Teaching Hand"));
            Assert.True(MenuAnimator.GetBool("BoolStart"));
            Assert.Equal(299.42f, Camera.main.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void DragSteersTheHoleItsRingAndTheCamera()
        {
            Start(1);
            var hole = Find<HoleController>();
            var camera = Camera.main.transform.position;
            Run("wait 0.1", "click Menu Start", "wait 1");
            // The press is held for one Step at the starting point before the pointer moves, so
            // the 50-pixel downward move over 0.2 seconds is read as a drag.
            Host.mouseHeld = true;
            Host.Step();
            Host.mousePosition += new Vector3(0, -50, 0);
            Host.Run(0.2f);
            Assert.True(Find<MoveController>().joystick.activeSelf);
            Host.mouseHeld = false;
            Run("wait 0.5");
            Assert.False(Find<MoveController>().joystick.activeSelf);
            var center = hole.holeCenter.position;
            // Only the direction of the move is checked, not how far the hole went.
            Assert.True(center.x > 0.3f && center.z < -0.1f);
            var ring = hole.GetComponent<MeshFilter>().mesh.vertices.Take(24).ToArray();
            // The first 24 vertices are the rim; each is measured against the centre in the
            // horizontal plane, with y ignored, and must lie 0.5 away to two decimals.
            Assert.All(ring, v => Assert.Equal(0.5f, Vector3.Distance(new Vector3(v.x, 0, v.z), new Vector3(center.x, 0, center.z)), 2));
            Assert.NotEqual(camera, Camera.main.transform.position);

            var level = LevelManager.Instance.levelCamera;
            // Bounds of zero and one make the level camera clamp its x to 1 within half a second.
            level.SetLimit(Vector3.zero, Vector3.one);
            Run("wait 0.5");
            Assert.Equal(Vector3.one.x, level.transform.position.x, 3);
            var before = level.transform.position;
            level.Shake(0.5f, 1, 1);
            // A single Step after Shake is enough to move the camera off its clamped position.
            Host.Step();
            Assert.NotEqual(before, level.transform.position);

            Run("key A", "wait 0.5");
            Assert.Equal(1.1f, hole.holeRadius, 3);
        }

        [Fact]
        public void FoodInTheHoleIsEatenAndTheHoleGrows()
        {
            Start(1);
            var hole = Find<HoleController>();
            var food = Find<Food>("Food 1");
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 100 0.2", "wait 0.6");
            // Eating Food 1 raises the rim's radius from 0.5 to 0.6 and the move speed to 3.35.
            Assert.Equal(0.6f, hole.holeRadius, 3);
            Assert.Equal(3.35f, hole.moveSpeed, 3);
            Assert.Contains("play: sound_吃", Log);
            Assert.Contains("Vibration.Vibrate(30)", Log);
            Assert.Single(hole.effectPoint.GetComponentsInChildren<Effect>());
            Assert.DoesNotContain(food, LevelManager.Instance.curLevel.SceneFoodList);
            // The food leaves SceneFoodList at once, but its object lasts about another second
            // before it is destroyed; Unity's bool check sees that change.
            Assert.True(food);
            Run("wait 1");
            Assert.False(food);
            Run("wait 1");
            Assert.Empty(hole.effectPoint.GetComponentsInChildren<Effect>());
        }

        [Fact]
        public void EatingAnAreaOrOutgrowingItTurnsTheCameraAndEatingAllPasses()
        {
            Start(1);
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 100 0.2", "wait 0.6");
            Assert.Equal(new Vector3(3.1f, 4.8f, -1.9f), View);
            Run("drag 0 100 0.2", "wait 0.8");
            // The second drag eats another food, leaving two in the list, and the view moves to
            // the second area.
            Assert.Equal(2, LevelManager.Instance.curLevel.SceneFoodList.Count);
            Assert.Equal(new Vector3(5.1f, 8.3f, -2.7f), View);
            // Food 3 is eaten once area 0 is empty: it leaves area 1's list as well.
            Run("drag 0 100 0.3", "wait 0.8");
            Assert.Equal(new[] { "Food 4" }, Find<Level_1>().area[1].foods.Select(f => f.name));
            // The long drag eats the rest: the view stays, the radius drops to 0 and the pass
            // panel opens.
            Run("drag 0 100 2.5", "wait 3");
            Assert.Equal(new Vector3(5.1f, 8.3f, -2.7f), View);
            Assert.Equal(0, Find<HoleController>().holeRadius);
            Assert.True(Find<UIPanel_Pass>());

            Fresh();
            Start(1);
            // Key A is pressed before any food is eaten, so one food is enough to reach the second
            // view: outgrowing an area turns the camera as well.
            Run("wait 0.1", "click Menu Start", "key A", "wait 1", "drag 0 100 0.2", "wait 0.6");
            Assert.Equal(new Vector3(5.1f, 8.3f, -2.7f), View);
        }
    }
}
