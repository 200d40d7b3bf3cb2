using Demo.HoleCore;
using DG.Tweening;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The ants level: a bonfire with the meat on it lies to the right of the way a drag up the screen
        // steers; once the hole is big enough, touching it drops the meat, and the meat hitting the floor
        // sends ants from their nest to it. Then a pumpkin (a step) and the last food, a watermelon.
        // Drag up: the mushroom (r 0.6), by the bonfire (it drops), the corn (r 0.7: the pumpkin is let go,
        // the view pulls back) and the pumpkin; wait for the ants; drag down: the meat, the logs, the watermelon.
        static void Level_3_YeWai()
        {
            Level();
            var level = Add<Level_3_YeWai>("Level");
            var view = Quaternion.Euler(0, 21, 0); // the yaw StartGame turns the camera to
            Vector3 At(float ahead, float right) => view * new Vector3(right, 0, ahead);

            Dish<Food>(level, "Mushroom", At(1.2f, 0));

            // The bonfire: two logs and the meat on them, held in place until touched by a big enough hole.
            var logs = new[] { Dish<Food>(level, "Bonfire Log 1", At(4.5f, 0.9f), 0.05f), Dish<Food>(level, "Bonfire Log 2", At(4.9f, 1.25f), 0.05f) };
            var flame = Obj("Bonfire Flame", logs[0].transform, Vector3.up, typeof(ParticleSystem));
            var meat = Dish<Food>(level, "Meat", At(4.5f, 0.9f) + Vector3.up * 0.4f, 0.1f);
            level.bonfire = new[] { logs[0], logs[1], meat };
            foreach (var food in level.bonfire)
            {
                food.impacted = false;
                food.GetComponent<Rigidbody>().drag = 3;
            }
            level.meat = meat;
            level.minRadius = 0.58f;

            // Falling on the floor, the meat sizzles, steams, puts the flame out and calls the ants.
            var sensor = Obj("Meat Floor Sensor", meat.transform, default, typeof(SphereCollider));
            sensor.GetComponent<SphereCollider>().isTrigger = true;
            sensor.GetComponent<SphereCollider>().radius = 0.6f;
            Tween(Obj("Meat Steam", sensor.transform, Vector3.up).transform, DOTweenAnimationType.Scale, Vector3.one * 2, 1);
            var broken = sensor.AddComponent<BrokenEvent>();
            var fall = Clip("sound_烤肉掉落");
            broken.unityEvent.AddListener(() => broken.PlaySound(fall));
            broken.unityEvent.AddListener(broken.EnableTween);
            broken.unityEvent.AddListener(() => broken.SetActiveFalse(flame));
            broken.unityEvent.AddListener(() => broken.InitAnts(level));

            level.ants = Prefab(() =>
            {
                var ant = Food<Food>("Ant", default, 0.05f, 0.2f);
                ant.audioClip = Clip("sound_蚂蚁");
                ant.gameObject.AddComponent<Animator>();
                ant.gameObject.AddComponent<AntsController>();
                return ant.gameObject;
            });
            level.createTra = Obj("Ant Hole", level.transform, At(7, 4) + Vector3.up * 0.1f).transform;
            level.home = Obj("Ant Nest", level.transform, At(7.5f, 4.5f) + Vector3.up * 0.1f).transform;
            level.meet = Obj("Meat Point", level.transform, At(4.5f, 0.9f) + Vector3.up * 0.2f).transform;

            Dish<Food>(level, "Corn", At(6.5f, 0));
            var pumpkin = Dish<Food>(level, "Pumpkin", At(10, 0), 0.15f, 0.8f);
            level.stepFood = new Food[] { pumpkin };
            level.stepRadius = new[] { 0.7f };
            level.area.Add(new global::Level_3_YeWai.Area { unlockNextAreaRadius = 0.7f, offset = new Vector3(-3.5f, 12, -9), rotation = new Vector3(40, 17.2f, 0) });
            level.lastFood = Dish<Food>(level, "Watermelon", At(2.5f, 1.3f), 0.2f, 0.6f);

            var tips = Button("Tips", null);
            var tipsButton = tips.gameObject.AddComponent<TpisButton>();
            tips.onClick.AddListener(() => tipsButton.OpenTips("UI/Panel_Tips_03"));
        }
    }
}
