/*
 * Abstract base for a level script: subclasses supply the level number and their reactions to food
 * eaten, food touched and hole changes, which LevelManager routes here. The shared StartGame, Pass
 * and camera-switch calls forward back to the LevelManager singleton.
 */
namespace Demo.Levels {
    using System.Collections.Generic;
    using Demo.HoleCore;
    using UnityEngine;

    public abstract class LevelBase : MonoBehaviour {
        public List<Food> SceneFoodList { get; set; }
        public abstract int level { get; }
        public Sprite[] tipsSprite;

        public abstract void OnFoodEat(Food food);
        public abstract void OnFoodTouch(Food food);
        public abstract void OnHoleChanged(HoleController holeController);

        /// <summary>
        /// 开始游戏
        /// </summary>
        public virtual void StartGame() {

            LevelManager.Instance.StartGame();
        }

        public virtual void Pass() {
            LevelManager.Instance.Pass();
        }

        public virtual void SetSwitchView(Vector3 posOffset,Vector3 rotation,float duration) {
            LevelManager.Instance.levelCamera.SwitchView(posOffset, rotation, duration);
        }

        
    }
}
