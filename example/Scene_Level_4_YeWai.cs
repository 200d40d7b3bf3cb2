using Demo.HoleCore;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The smoke and oil level, along the way a drag up the screen steers: the charcoal gives the smoke
        // skin; the cola beside the way (a step) drops on the floor once the hole is big enough, spouts
        // foam from the hole and charges the oil, which after the smoke gives the oil skin; the pizza passes.
        // Drag up past the cola; wait for the foam to spout and fall back in; drag up: the oil, the pizza.
        static void Level_4_YeWai()
        {
            Level();
            var level = Add<Level_4_YeWai>("Level");
            var eat = Clip("sound_吃");
            Vector3 At(float ahead, float right) => new Vector3(right, 0, ahead); // StartGame looks straight ahead
            // A skin that the hole wears: a sound as it appears.
            GameObject Skin<T>(string name, string sound) where T : Component => Prefab(() =>
            {
                var skin = Obj(name, null, default, typeof(T), typeof(SoundPlay));
                skin.GetComponent<SoundPlay>().soundClip = Clip(sound);
                return skin;
            });

            // The menu foods stay (not destroyed) after being eaten: the level looks for the other one when
            // the second is eaten.
            var smoke = Dish<Food_FoodMenu_Smoke>(level, "Charcoal", At(1.2f, 0));
            smoke.newFood = Skin<Skin_Smoke>("Skin_Smoke", "sound_冒烟");
            smoke.isDestroy = false;
            Dish<Food>(level, "Sausage", At(2.5f, 0));

            // The cola hangs on until the hole is big enough; on the floor it spouts and charges the oil.
            var cola = Dish<Food_ExplodeFood>(level, "Cola", At(4, 1.5f) + Vector3.up * 0.3f);
            cola.impacted = false;
            cola.explodeRig = Prefab(() =>
            {
                var foam = Food<Food>("Cola Foam", default, 0, 0.3f);
                foam.audioClip = eat;
                return foam.GetComponent<Rigidbody>();
            });
            cola.explodeForce = 500;
            cola.explodeEffect = Effect("喷射");
            cola.explodeClip = Clip("sound_喷射");
            level.stepFood = new Food[] { cola };
            level.stepRadius = new[] { 0.65f };

            var oil = Dish<Food_FoodMenu_Oil>(level, "Oil", At(8, 0));
            oil.newFood = Skin<Skin_Oil>("Skin_Oil", "sound_油");
            oil.isDestroy = false;
            var sensor = Obj("Cola Floor Sensor", cola.transform, default, typeof(SphereCollider));
            sensor.GetComponent<SphereCollider>().isTrigger = true;
            sensor.GetComponent<SphereCollider>().radius = 0.6f;
            var broken = sensor.AddComponent<BrokenEvent>();
            broken.unityEvent.AddListener(cola.CreateExplodeFood);
            broken.unityEvent.AddListener(oil.Charge);

            level.area.Add(new global::Level_4_YeWai.Area { unlockNextAreaRadius = 0.75f, offset = new Vector3(0, 12, -9.5f), rotation = new Vector3(44, 0, 0) });
            level.lastFood = Dish<Food>(level, "Pizza", At(10, 0), 0.2f, 0.6f);
        }
    }
}
