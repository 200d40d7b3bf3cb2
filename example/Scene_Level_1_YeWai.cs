using System.Collections.Generic;
using Demo.HoleCore;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // Step foods that stay put until the hole is big enough, area views that turn the camera by radius
        // (so the same drag steers another way) and a last food that passes the level.
        // Drag up: eat Food 1, pass under the locked Step 1, eat Food 2 (r 0.7: Step 1 unlocks, the view turns
        // round); drag up again: back over Step 1 (r 0.8: the view turns left); drag up: under the locked
        // Step 2 (needs 0.85) to the Last Food.
        static void Level_1_YeWai()
        {
            Level();
            var level = Add<Level_1_YeWai>("Level");

            var way = Quaternion.Euler(0, 348.79f, 0) * Vector3.forward;   // the start view's yaw
            var left = Quaternion.Euler(0, 258.79f, 0) * Vector3.forward;  // the second area view's yaw
            Dish<Food>(level, "Food 1", way * 1.5f);
            var step1 = Dish<Food>(level, "Step 1", way * 2.5f);
            Dish<Food>(level, "Food 2", way * 3.5f);
            var step2 = Dish<Food>(level, "Step 2", way * 1.9f + left * 1.5f);
            level.lastFood = Dish<Food>(level, "Last Food", way * 1.9f + left * 3.2f, 0.2f);
            level.stepFood = new Food[] { step1, step2 };
            level.stepRadius = new[] { 0.65f, 0.85f };

            level.area = new List<global::Level_1_YeWai.Area>
            {
                new global::Level_1_YeWai.Area { unlockNextAreaRadius = 0.65f, offset = new Vector3(-1.4f, 9.1f, 7.7f), rotation = new Vector3(42.4f, 168.79f, 0), time = 1 },
                new global::Level_1_YeWai.Area { unlockNextAreaRadius = 0.75f, offset = new Vector3(7.7f, 9.1f, 1.4f), rotation = new Vector3(42.4f, 258.79f, 0), time = 1 },
            };
        }
    }
}
