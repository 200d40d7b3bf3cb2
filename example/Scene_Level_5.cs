using System.Collections.Generic;
using Demo.HoleCore;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The cannon level: along the way a drag up the screen steers lie the cannon, which gives the hole
        // its gun skin and the fire panel, and three cannonballs, kept once eaten for the gun to shoot.
        // Eating them turns the view (yaw 120) and lets the barrel (a step) go; ahead lie a cake, the barrel
        // and a donut. Drag up over the cannon and the balls; press Fire; drag up again.
        static void Level_5()
        {
            Level();
            var level = Add<Level_5>("Level");
            Vector3 Way(float yaw, Vector3 from, float ahead) => from + Quaternion.Euler(0, yaw, 0) * Vector3.forward * ahead;

            var area = new global::Level_5.Area { foods = new List<Food>(), unlockNextArea = 0.9f };
            var cannon = Dish<Food_FoodMenu>(level, "Cannon", Way(40, default, 1.2f));
            cannon.newFood = Prefab(() =>
            {
                var gun = Add<Skin_Gun>("Skin_Gun");
                gun.fireTransform = Obj("Muzzle", gun.transform, new Vector3(0, 1.5f, 0.5f)).transform;
                gun.fireEffect = Add<Effect>("Fire Effect", gun.fireTransform);
                gun.fireEffect.destroyDelay = float.MaxValue; // part of the gun: never sent back to the pool
                Obj("Particles", gun.fireEffect.transform, default, typeof(ParticleSystem));
                gun.audioClip = Clip("sound_开炮");
                return gun.gameObject;
            });
            area.foods.Add(cannon);
            for (int i = 0; i < 3; i++)
            {
                // Heavy balls: the gun's push (expForce × power) sends them up at about 10 m/s.
                var ball = Dish<Food_Bullet>(level, "Cannonball " + (i + 1), Way(40, default, 2.2f + i * 0.7f), 0.05f, 0.3f);
                ball.isDestroy = false;
                ball.GetComponent<Rigidbody>().mass = 30;
                ball.GetComponent<Rigidbody>().drag = 1;
                ball.expForce = 3000;
                ball.offset = new Vector2(2000, 4000);
                area.foods.Add(ball);
            }
            level.area.Add(area);

            var turn = Way(40, default, 4.5f);
            Dish<Food>(level, "Cake", Way(120, turn, 1.4f));
            var barrel = Dish<Food>(level, "Barrel", Way(120, turn, 5.5f), 0.15f, 0.8f);
            level.stepFood = new Food[] { barrel };
            level.stepRadius = new[] { 0.74f };
            Dish<Food>(level, "Donut", Way(120, turn, 7));
        }
    }
}
