/*
 * Checks the object pool in play and through direct calls. Eat effects go to a named child of the
 * Object Pool root when done, are reused from there, and are destroyed with the scene. Create
 * hands back a parked object only under the key it was recycled with.
 */
using System.Linq;
using GameFreamwork;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ObjectPoolTests : GameTest
    {
        /// <summary>
        /// The Object Pool child whose name is the key used for this level's eat effect.
        /// </summary>
        static Transform Parked => Find<Transform>("Object Pool").Cast<Transform>().Single(t => t.name == "烟雾");

        [Fact]
        public void EatEffectsAreParkedReusedAndClearedWithTheScene()
        {
            Start(1);
            Run("wait 0.1", "click Menu Start", "wait 1", "drag 0 300 0.5");
            var first = Find<Effect>();
            Assert.Equal("Effect Point", first.transform.parent.name);
            Run("wait 1", "drag 0 300 0.3");
            // One second after the first eat, its effect is parked inactive, with two effects
            // under the key.
            Assert.Equal(2, Parked.childCount);
            Assert.Same(Parked, first.transform.parent);
            Assert.False(first.gameObject.activeInHierarchy);
            Run("wait 1");
            // The next eat takes both back out of the pool, the first one included, and leaves the
            // child empty.
            Assert.Equal(new[] { "Effect Point", "Effect Point" }, Object.FindObjectsOfType<Effect>().Select(e => e.transform.parent.name));
            Assert.Contains(first, Object.FindObjectsOfType<Effect>());
            Assert.Equal(0, Parked.childCount);
            Run("wait 1.1");
            Assert.Same(Parked, first.transform.parent);
            Run("key F2", "wait 0.2");
            // After F2 the parked effect has been destroyed and the pool root has no children.
            Assert.True(first == null);
            Assert.Equal(0, Find<Transform>("Object Pool").childCount);
        }

        [Fact]
        public void PoolOnlyHandsOutAnObjectParkedUnderTheSameType()
        {
            var a = new GameObject("A");
            ObjectPool.Recycle(a, "a");
            // A different key gives a new object. The matching key returns a itself, active and
            // unparented, and a repeat then gives a new object because a is no longer parked.
            Assert.NotSame(a, ObjectPool.Create(a, "b"));
            Assert.Same(a, ObjectPool.Create(a, "a"));
            Assert.True(a.activeInHierarchy);
            Assert.Null(a.transform.parent);
            Assert.NotSame(a, ObjectPool.Create(a, "a"));
            ObjectPool.Recycle(a, "a");
            ObjectPool.Clear();
            // Unity destroys objects at the end of a frame, so one Host.Step must pass before a
            // reads as null.
            Host.Step();
            Assert.True(a == null);
        }
    }
}
