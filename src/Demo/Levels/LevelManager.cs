/*
 * Scene-level hub that finds the camera, current level and hole on Awake when unassigned, exposes
 * itself through a static Instance cleared on destroy, and forwards food and hole events to the
 * current level. StartGame resets the play timer that Update advances each frame. Pass hides the
 * hole, starts a coroutine that opens the pass panel once the hole has shrunk to zero, and logs
 * the level number with the whole seconds played.
 */
namespace Demo.Levels {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Demo.HoleCore;
    using GameFreamwork;
    using GameFreamwork.UISystem;
    using UnityEngine;

    public class LevelManager : MonoBehaviour {
        public static LevelManager Instance;
        public LevelCameraController levelCamera;

        public LevelBase curLevel;
        public HoleController holeController;

        private long startTime;
        private long endTime;
        private double timer;
        private float playTime { get; set; }


        private void Awake() {
            Instance = this;

            if (!levelCamera) {
                levelCamera = FindObjectOfType<LevelCameraController>();
            }
            if (!curLevel) {
                curLevel = FindObjectOfType<LevelBase>();
            }
            if (!holeController) {
                holeController = FindObjectOfType<HoleController>();
            }
        }

        void Start() {
            
        }

        private void OnDestroy() {
            Instance = null;
        }

        void Update() {
            // Scaled frame time, so time spent with timeScale at 0 adds nothing.
            playTime += Time.deltaTime;
        }

        public void OnFoodTouch(Food food) {
            curLevel.OnFoodTouch(food);
        }

        public void OnFoodEat(Food food) {
            curLevel.OnFoodEat(food);
        }

        public void OnHoleRadiusChanged(HoleController holeController) {
            curLevel.OnHoleChanged(holeController);
        }

        public void StartGame() {
            startTime = DateTime.UtcNow.Ticks;
            playTime = 0;
        }

        public void Pass() {
            
            StartCoroutine(LoadPassModule());

            holeController.HideHole();
            try {
                
            
            var name = $"第{curLevel.level}关过关";
            var dic = new Dictionary<string, object>();
            // The cast truncates: 12.9 seconds played is logged as 12.
            dic.Add("通关时间", (int)playTime);
            PelraNixSDK.CommitLog(name, dic);
            } catch {
                
            }
        }

        /// <summary>
        /// Uses UTC ticks, so the result is wall-clock seconds regardless of time scale.
        /// </summary>
        private double Summary() {
            endTime = DateTime.UtcNow.Ticks;
            var start = new TimeSpan(startTime);
            var end = new TimeSpan(endTime);
            return end.Subtract(start).TotalSeconds;
        }

        public void SetSeletctLevelView() {
            UIManager.Instance.LoadModule<UIPanel_Level>(UIPanel_Level.path).Open();
        }

        IEnumerator LoadPassModule() {
            // Polled each frame; if the radius never reaches zero, the pass panel never opens.
            yield return new WaitUntil(() => holeController.holeRadius <= 0) ;
            yield return new WaitForSeconds(0.8f);
            UIManager.Instance.LoadModule<UIPanel_Pass>(UIPanel_Pass.path).Open();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
