using System.Collections.Generic;
using Demo.HoleCore;
using DG.Tweening;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // Tips panel 02 at start; the tip lights the water pot; touching it puts a water skin on the hole; the
        // water makes the tree grow (colour, then fruits and effects) and sinks, touching the tree raises it and
        // turns the view; steps and areas by radius; the last food passes.
        // Drag up: by the pot to the tree; drag up: under the locked Step, eating two fruits (Step unlocks), and a
        // third (r 0.8: the view turns round); drag up: back over the Step, under the tree, to the Last Food.
        static void Level_2_YeWai()
        {
            var scene = Level();
            var level = Add<Level_2_YeWai>("Level");
            level.daoshui = Clip("sound_倒水");

            var way = Quaternion.Euler(0, 21, 0) * Vector3.forward;   // the start view's yaw
            var side = Quaternion.Euler(0, 111, 0) * Vector3.forward; // the first area view's yaw

            var pot = Dish<Food_FoodMenu_Water>(level, "Water Pot", way * 1.2f + side * 0.5f);
            pot.impacted = false;
            pot.meshRenderer = pot.GetComponent<MeshRenderer>();
            pot.meshRenderer.material = Mat(new Color(0.2f, 0.4f, 1));
            pot.newFood = Prefab(() =>
            {
                var skin = Obj("Skin_Water", null, new Vector3(0, -0.5f, 0), typeof(SphereCollider));
                skin.GetComponent<SphereCollider>().isTrigger = true;
                skin.GetComponent<SphereCollider>().radius = 1;
                var water = skin.AddComponent<Skin_Water>();
                water.tweenAnimation = Tween(skin.transform, DOTweenAnimationType.LocalMove, Vector3.zero, 0.5f, true).GetComponent<DOTweenAnimation>();
                water.audioClip = Clip("sound_水");
                water.effect = Effect("水花");
                return skin;
            });
            level.tipMeshRenderer = pot.meshRenderer;
            level.tipWaitTime = 1;

            var treePosition = way * 3.5f;
            var tree = Dish<Food_CanGrowingFood>(level, "Tree", treePosition, 0.5f, 1);
            tree.impacted = false;
            tree.meshRenderer = tree.GetComponent<MeshRenderer>();
            tree.growthTimes = 1;
            tree.colors = new[] { new Color(0.2f, 0.8f, 0.2f) };
            tree.foods = new Food[3];
            tree.effect = new Effect[3];
            for (int i = 0; i < 3; i++)
            {
                var at = treePosition + side * (2 + 0.8f * i);
                tree.foods[i] = Dish<Food>(level, "Fruit " + (i + 1), at);
                tree.foods[i].gameObject.SetActive(false);
                tree.effect[i] = Add<Effect>("Grow Effect " + (i + 1), level.transform, at);
                Obj("Particles", tree.effect[i].transform, default, typeof(ParticleSystem));
                tree.effect[i].poolTypeName = "Grow Effect";
                tree.effect[i].gameObject.SetActive(false);
            }

            level.holeCollider = Obj("Hole Collider", scene.hole.holeRig.transform, default, typeof(SphereCollider));
            level.stepFood = new Food[] { Dish<Food>(level, "Step", treePosition + side * 1.2f - way * 0.3f) };
            level.stepRadius = new[] { 0.65f };
            level.lastFood = Dish<Food>(level, "Last Food", treePosition - side * 1.4f - way * 0.5f, 0.2f);
            level.area = new List<global::Level_2_YeWai.Area>
            {
                new global::Level_2_YeWai.Area { unlockNextAreaRadius = 0.65f, offset = new Vector3(-7.5f, 7.6f, 3.3f), rotation = new Vector3(39, 111, 0), time = 1 },
                new global::Level_2_YeWai.Area { unlockNextAreaRadius = 0.75f, offset = new Vector3(7.5f, 7.6f, -3.3f), rotation = new Vector3(39, 291, 0), time = 1 },
            };

            var tips = Button("Tips", null).gameObject.AddComponent<TpisButton>();
            tips.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => tips.OpenTips("UI/Panel_Tips_02"));
        }
    }
}
