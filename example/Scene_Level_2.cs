using System.Collections.Generic;
using Demo.HoleCore;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The fire pot puts a fire skin on the hole; the cooking pot, eaten on fire, throws out cooked food
        // (and shakes the camera); the tree the fire touches drops fired food, changes colour and leaves a trunk.
        // Drag up: the fire pot; drag up: the cooking pot (area 0 done: the view turns); drag right: the cooked
        // food where it landed, stopping where the fire reaches the tree; once it has burnt, drag on under it.
        static void Level_2()
        {
            Level();
            var level = Add<Level_2>("Level");
            var eat = Clip("sound_吃");

            var way = Quaternion.Euler(0, 330.88f, 0) * Vector3.forward; // the start view's yaw
            var side = Quaternion.Euler(0, 45, 0) * Vector3.forward;     // where the cooked food is thrown

            var firePot = Dish<Food_FoodMenu>(level, "Fire Pot", way * 1.5f);
            firePot.foodEnum = FoodEnum.Fire;
            firePot.newFood = Prefab(() =>
            {
                var skin = Obj("Skin_Fire", null, default, typeof(SphereCollider));
                skin.GetComponent<SphereCollider>().isTrigger = true;
                skin.GetComponent<SphereCollider>().radius = 1;
                var fire = skin.AddComponent<Skin_Fire>();
                fire.audioClip = Clip("sound_烧烤");
                fire.eatFoodEffect = Effect("火焰");
                return skin;
            });

            var cooking = Dish<Food_CanCookingFood>(level, "Cooking Pot", way * 3.2f, 0.1f, 0.5f);
            cooking.audioClip = Clip("sound_锅"); // the fire skin swaps it for its own
            cooking.cookingAmount = 2;
            cooking.delayCookingTime = 0.2f;
            cooking.cookingTimeInterval = 0.3f;
            cooking.duration = 0.5f;
            cooking.distance = 0.3f;
            cooking.strength = 1;
            cooking.cookingFoodList.Add(Prefab(() =>
            {
                var cooked = Food<Food_CookingFood>("Cooked Food", default, 0.1f, 0.3f);
                cooked.GetComponent<SphereCollider>().isTrigger = true; // so its OnTriggerEnter sees the Floor
                cooked.audioClip = eat;
                cooked.GetComponent<Rigidbody>().drag = 2;
                cooked.expForce = 400;
                cooked.expAudio = Clip("sound_爆");
                cooked.offset = new Vector2(150, 149); // thrown with 150 along x and z: towards yaw 45
                cooked.rotateValue = new Vector2(-10, 10);
                return cooked;
            }));

            var treePosition = way * 4.1f + side * 3.5f;
            var tree = Dish<Food_CanFireFood>(level, "Tree", treePosition, 0.3f, 0.8f);
            // A small trigger that stays on when burning turns the tree's collider off, so the burnt tree is still eaten.
            var keep = tree.gameObject.AddComponent<SphereCollider>();
            keep.isTrigger = true;
            keep.radius = 0.05f;
            tree.audioClip = Clip("sound_树");
            tree.amount = 2;
            tree.dropForce = 1;
            tree.clip = Clip("sound_掉落");
            tree.color = new Color(0.2f, 0.1f, 0.05f);
            tree.fireEffect = Obj("Fire Effect", tree.transform, default, typeof(ParticleSystem));
            tree.changeEffect = Obj("Change Effect", tree.transform, default, typeof(ParticleSystem));
            tree.changeEffect.SetActive(false);
            tree.dropCenter = Obj("Drop Center", tree.transform, Vector3.up).transform;
            tree.shugan = Obj("Trunk", level.transform, treePosition, typeof(MeshRenderer));
            tree.firedFood = Prefab(() =>
            {
                var fired = Food<Food>("Fired Food", default, 0.05f, 0.3f);
                fired.audioClip = eat;
                return fired;
            });

            level.area = new List<global::Level_2.Area>
            {
                new global::Level_2.Area { foods = new List<Food> { firePot, cooking }, unlockNextArea = 5 },
                new global::Level_2.Area { foods = new List<Food> { tree }, unlockNextArea = 5 },
            };
        }
    }
}
