using System.Collections.Generic;
using Demo.HoleCore;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The gravitation food gives the hole a skin that pulls food in from the sides; areas; all food passes.
        // Drag up: the gravitation food and Food 1 on the way (area 0 done: the view pulls back), then the
        // skin pulls in the foods that lie off the way on both sides.
        static void Level_3()
        {
            Level();
            var level = Add<Level_3>("Level");

            var way = Quaternion.Euler(0, 347, 0) * Vector3.forward;  // the start view's yaw (the area view's too)
            var right = Quaternion.Euler(0, 77, 0) * Vector3.forward;

            var gravitation = Dish<Food_Gravitation>(level, "Gravitation", way * 1.2f);
            gravitation.audioClip = Clip("sound_磁铁");
            gravitation.skin = Prefab(() =>
            {
                var skin = Obj("Skin_Gravitation", null, default, typeof(SphereCollider));
                skin.GetComponent<SphereCollider>().isTrigger = true;
                skin.GetComponent<SphereCollider>().radius = 2;
                skin.AddComponent<Skin_Gravitation>().gravitationForce = 30;
                return skin;
            });

            level.area = new List<global::Level_3.Area>
            {
                new global::Level_3.Area { foods = new List<Food> { gravitation, Dish<Food>(level, "Food 1", way * 2.4f) }, unlockNextArea = 5 },
                new global::Level_3.Area
                {
                    foods = new List<Food>
                    {
                        Dish<Food>(level, "Food 2", way * 3.6f + right * 1.3f),
                        Dish<Food>(level, "Food 3", way * 3.6f - right * 1.3f),
                        Dish<Food>(level, "Food 4", way * 4.8f + right * 1.5f),
                    },
                    unlockNextArea = 5,
                },
            };
        }
    }
}
