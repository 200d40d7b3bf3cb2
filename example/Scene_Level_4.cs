using Demo.HoleCore;
using DG.Tweening;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The electric level: along the way a drag up the screen steers, the electric food gives the hole
        // its electric skin, which charges the window (it opens and blows the paper ahead) and gives foods
        // its sound and effect; then the fridge (a step) and, last, the lamp hanging above the way's end.
        // Drag up the whole way, then wait under the lamp: with it the only food left, it drops in.
        static void Level_4()
        {
            Level();
            var level = Add<Level_4>("Level");
            var view = Quaternion.Euler(0, 39.7f, 0); // the yaw StartGame turns the camera to
            Vector3 At(float ahead, float right) => view * new Vector3(right, 0, ahead);

            var electric = Dish<Food_FoodMenu_Electric>(level, "Battery", At(1.2f, 0));
            electric.foodEnum = FoodEnum.Electric;
            electric.meshRenderer = electric.GetComponent<MeshRenderer>();
            electric.Offset = new Vector2(0, 0.02f);
            electric.newFood = Prefab(() =>
            {
                var skin = Obj("Skin_Electric", null, default, typeof(SphereCollider), typeof(Skin_Electric));
                skin.GetComponent<SphereCollider>().isTrigger = true;
                skin.GetComponent<SphereCollider>().radius = 1.5f;
                skin.GetComponent<Skin_Electric>().audioClip = Clip("sound_电");
                skin.GetComponent<Skin_Electric>().eatFoodEffect = Effect("电击");
                return skin;
            });

            Dish<Food>(level, "Bulb", At(2.5f, 0));

            // The window: charged, its skin opens (grows), plays its sound and blows light food away.
            var window = Dish<Food_CanChargeFood>(level, "Window", At(4.5f, 0), 0.1f, 0.5f);
            window.tweenAnimation = Tween(Obj("Window Pane", window.transform, Vector3.up * 0.5f).transform,
                DOTweenAnimationType.Rotate, new Vector3(0, 90, 0)).GetComponent<DOTweenAnimation>();
            var windowSkin = Obj("Window Skin", window.transform, default, typeof(SphereCollider), typeof(FoodSkin_Window));
            windowSkin.transform.localScale = Vector3.one * 0.2f;
            windowSkin.GetComponent<SphereCollider>().isTrigger = true;
            windowSkin.GetComponent<SphereCollider>().radius = 2.5f;
            windowSkin.GetComponent<FoodSkin_Window>().audioClip = Clip("sound_开窗");
            windowSkin.GetComponent<FoodSkin_Window>().tweenAnimation = Tween(windowSkin.transform,
                DOTweenAnimationType.Scale, Vector3.one, 0.5f).GetComponent<DOTweenAnimation>();
            window.foodSkin_Window = windowSkin;
            Dish<Food>(level, "Paper", At(5.2f, 0)).GetComponent<Rigidbody>().drag = 2;

            var fridge = Dish<Food>(level, "Fridge", At(7.5f, 0), 0.15f, 0.8f);
            level.stepFood = new Food[] { fridge };
            level.stepRadius = new[] { 0.7f };
            level.area.Add(new global::Level_4.Area { unlockNextArea = 0.8f, offset = new Vector3(-5, 9, -6), rotation = new Vector3(40, 39.7f, 0) });

            var lamp = Dish<Food_HangingFood>(level, "Lamp", At(10, 0) + Vector3.up * 2, 0.1f, 0.5f);
            lamp.impacted = false;
            level.hangingFood = lamp;
        }
    }
}
