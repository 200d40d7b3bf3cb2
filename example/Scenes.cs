// The build list: the title and one scene for each level class, built in code as the scene files would hold them.
using System;
using System.Collections.Generic;
using Demo.HoleCore;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Matched by index with the builders array in Register, so both lists must keep the same
        /// order. A name's position becomes its scene's build index: Level_4 is 7, and Title, at 0,
        /// is what Host.Start loads by default.
        /// </summary>
        public static readonly string[] Names =
            { "Title", "Level_1", "Level_1_YeWai", "Level_2", "Level_2_YeWai", "Level_3", "Level_3_YeWai", "Level_4", "Level_4_YeWai", "Level_5" };

        public static void Register()
        {
            Action[] builders = { Title, Level_1, Level_1_YeWai, Level_2, Level_2_YeWai, Level_3, Level_3_YeWai, Level_4, Level_4_YeWai, Level_5 };
            Host.scenes.Clear();
            // Clearing first keeps a second Register call from doubling the list. The loop counts
            // over Names, so builders must hold at least as many entries.
            for (int i = 0; i < Names.Length; i++) Host.scenes.Add((Names[i], builders[i]));
        }

        static void Title()
        {
            var hole = Obj("Title Hole", null, new Vector3(0, 0, 4));
            var camera = Obj("Main Camera", null, new Vector3(0, 3, -6), typeof(Camera));
            camera.tag = "MainCamera";
            camera.AddComponent<CameraAnimator>().hole = hole;

            var title = Ui("Panel_Title", null).gameObject.AddComponent<UIPanel_Title>();
            title.bgm = Clip("bgm_标题", 30);
            title.cameraAnimator = camera.GetComponent<CameraAnimator>();
            title.startBtn = Button("Start", title.transform);
            title.image1 = Ui("Title Image 1", title.transform).gameObject;
            title.image2 = Ui("Title Image 2", title.transform).gameObject;

            var label = Ui("Title Label", title.transform).gameObject.AddComponent<TextAnimator>();
            label.hole = Ui("Label Hole", title.transform, new Vector3(200, 0, 0)).gameObject;
            label.delayTime = 1;
            label.eatSpeed = 25;

            var sound = Add<SoundPlay>("Title Sound");
            sound.soundClip = Clip("sound_风", 2);
            sound.loop = true;
            sound.loopInterval = 1;
            sound.delay = 0.5f;

            Add<AutoDestroy>("Splash").delay = 2;
            var dissolve = Obj("Dissolve", null, default, typeof(MeshRenderer), typeof(Timed));
            dissolve.GetComponent<MeshRenderer>().materials = new[] { Mat(Color.white) };
            Obj("SDK", null, default, typeof(UserData), typeof(UnityVibrator));
        }

        // Four foods along the way a drag up the screen steers the hole once the level's view is on.
        static void Level_1()
        {
            Level();
            var level = Add<Level_1>("Level");
            level.readyBgm = Clip("bgm_准备", 20);
            // This is the unit direction at yaw 299.42°. Each food below sits at a distance along
            // it from the origin.
            var way = Quaternion.Euler(0, 299.42f, 0) * Vector3.forward;
            for (int a = 0; a < 2; a++)
            {
                var area = new global::Level_1.Area { foods = new List<Food>(), unlockNextArea = 1 + a };
                // Traced: area 0 holds Food 1 and Food 2 at 1 and 2 along the way, with
                // unlockNextArea 1. Area 1 holds Food 3 and Food 4 at 3.5 and 4.5 (1 + 2.5 + i),
                // with unlockNextArea 2.
                for (int i = 0; i < 2; i++) area.foods.Add(Dish<Food>(level, "Food " + (a * 2 + i + 1), way * (1 + a * 2.5f + i)));
                level.area.Add(area);
            }
            var teaching = Ui("Panel_Teaching", null).gameObject.AddComponent<UIPanel_Teaching>();
            // The start button is made under the Teaching Hand object, not directly under the
            // panel, so it moves and hides with the hand.
            teaching.startBtn = Button("Teaching Start", Ui("Teaching Hand", teaching.transform));
        }
    }
}
