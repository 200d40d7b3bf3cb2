// The prefabs and clips that the game loads by path (Resources.Load), built as the prefab files would hold them.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Builds each prefab on demand from a function registered under the path the game loads it by.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// Each panel's key is that panel's own path field. Both tips paths map to the same
        /// builder, so they give the same panel.
        /// </summary>
        public static void Register()
        {
            Host.assets["Music/Sound/sound_按钮"] = () => Clip("sound_按钮", 0.2f);
            Host.assets["Prefabs/Scenes/Transitions/UITransition_2"] = Transition;
            Host.assets[UIPanel_Menu.path] = Menu;
            Host.assets[UIPanel_Pass.path] = Pass;
            Host.assets[UIPanel_Pause.path] = Pause;
            Host.assets[UIPanel_Level.path] = LevelSelect;
            Host.assets[UIPanel_Fire.path] = Fire;
            Host.assets["UI/Panel_Tips_02"] = Tips;
            Host.assets["UI/Panel_Tips_03"] = Tips;
        }

        static Object Transition()
        {
            // A full-screen image that fades from black to clear.
            var fade = Ui("UITransition_2", null).gameObject.AddComponent<SceneTransition_Canves>();
            fade.fadeImage = Ui("Fade", fade.transform).gameObject.AddComponent<Image>();
            fade.fromeColor = Color.black;
            fade.toColor = Color.clear;
            return fade.gameObject;
        }

        static Object Menu()
        {
            // The Animator is added with no controller.
            var menu = Ui("Panel_Menu", null).gameObject.AddComponent<UIPanel_Menu>();
            menu.gameObject.AddComponent<Animator>();
            menu.startBtn = Button("Menu Start", menu.transform);
            menu.reloadBtn = Button("Menu Reload", menu.transform);
            menu.nextSceneBtn = Button("Menu Level", menu.transform);
            // A label under the level button.
            Text("Level Text", menu.nextSceneBtn.transform);
            menu.returnBtn = Button("Menu Return", menu.transform);
            return menu.gameObject;
        }

        static Object Pass()
        {
            var pass = Ui("Panel_Pass", null).gameObject.AddComponent<UIPanel_Pass>();
            pass.gameObject.AddComponent<Animator>();
            pass.audioClip = Clip("sound_过关");
            pass.starAudioClip = Clip("sound_星星", 0.3f);
            pass.selectBtn = Button("Pass Select", pass.transform);
            pass.reloadBtn = Button("Pass Reload", pass.transform);
            pass.nextBtn = Button("Pass Next", pass.transform);
            pass.levelText = Text("Pass Level Text", pass.transform);
            pass.starImages = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                // Each slot gets a child star that scales up to 1.2. With independent update set,
                // the star tween ignores the time scale, so it still runs while time is stopped.
                pass.starImages[i] = Ui("Star Slot " + (i + 1), pass.transform).gameObject.AddComponent<Image>();
                Tween(Ui("Star " + (i + 1), pass.starImages[i].transform), DOTweenAnimationType.Scale, Vector3.one * 1.2f, isIndependentUpdate: true);
            }
            // The ribbon sits under a Ribbons holder. It has two blank sprites and a 0.1 s tween
            // moving it 500 up.
            var ribbon = Ui("Ribbon", Ui("Ribbons", pass.transform)).gameObject.AddComponent<UI_KnifeShop_Ribbon>();
            ribbon.gameObject.AddComponent<Image>();
            ribbon.sprs = new[] { new Sprite(), new Sprite() };
            Tween(ribbon, DOTweenAnimationType.LocalMove, new Vector3(0, 500, 0), 0.1f, isIndependentUpdate: true);
            return pass.gameObject;
        }

        static Object Pause()
        {
            var pause = Ui("Panel_Pause", null).gameObject.AddComponent<UIPanel_Pause>();
            // The window starts at half scale and tweens to full. Tween returns the RectTransform,
            // so the start scale is set on that same object.
            Tween(Ui("Pause Window", pause.transform), DOTweenAnimationType.Scale, Vector3.one, isIndependentUpdate: true).localScale = Vector3.one * 0.5f;
            pause.closeBtn = Button("Pause Close", pause.transform);
            pause.musicBtn = Toggle("Pause Music", pause.transform);
            pause.soundBtn = Toggle("Pause Sound", pause.transform);
            pause.vibrateBtn = Toggle("Pause Vibrate", pause.transform);
            pause.selectLevelBtn = Button("Pause Select Level", pause.transform);
            pause.continueBtn = Button("Pause Continue", pause.transform);
            pause.menuBtn = Button("Pause Menu", pause.transform);
            return pause.gameObject;
        }

        // A button whose selection image marks the setting as on.
        static Button Toggle(string name, Transform parent)
        {
            var button = Button(name, parent);
            // Needs the UIButton that Button adds by default; its selection image marks the
            // setting as on.
            button.GetComponent<UIButton>().selectImage = Ui(name + " On", button.transform).gameObject.AddComponent<Image>();
            return button;
        }

        static Object LevelSelect()
        {
            var panel = Ui("Panel_Level", null).gameObject.AddComponent<UIPanel_Level>();
            panel.returnBtn = Button("Level Return", panel.transform);
            // Starts at 1 and stops before Scenes.Names.Length, so there is one element per scene
            // index except 0. A length of 6 gives levels 1 to 5.
            for (int level = 1; level < Scenes.Names.Length; level++)
            {
                var element = Ui("Level " + level, panel.transform).gameObject.AddComponent<LevelElement>();
                element.level = level;
                element.image = element.gameObject.AddComponent<Image>();
                element.selectSprite = new Sprite();
                // A button inside each element, with a Number label on the button.
                Text("Number", Button("Level " + level + " Button", element.transform).transform);
            }
            return panel.gameObject;
        }

        static Object Fire()
        {
            var fire = Ui("Panel_Fire", null).gameObject.AddComponent<UIPanel_Fire>();
            fire.fireBtn = Button("Fire", fire.transform);
            return fire.gameObject;
        }

        static Object Tips()
        {
            var tips = Ui("Panel_Tips", null).gameObject.AddComponent<UIPanel_Tips>();
            tips.gameObject.AddComponent<Animator>();
            // The window's tween is found again from the RectTransform that Tween returns, and
            // handed to the panel.
            tips.tweenAnimation = Tween(Ui("Tips Window", tips.transform), DOTweenAnimationType.LocalMove, Vector3.zero, isIndependentUpdate: true).GetComponent<DOTweenAnimation>();
            tips.closeBtn = Button("Tips Close", tips.transform);
            return tips.gameObject;
        }
    }
}
