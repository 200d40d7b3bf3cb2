/*
 * Runs level 3. Awake gathers every Food in the scene, and the level passes once all of them have
 * been eaten. Each other eaten food is removed from the current area's list, and the camera moves
 * once when that area is cleared or the hole grows past its threshold. Eating a food that carries
 * Food_Gravitation gives the hole that food's skin and deactivates the food's object.
 */
using Demo.HoleCore;
using Demo.Levels;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Demo.Levels.LevelManager;

/// <summary>
/// 重力通关
/// </summary>
public class Level_3 : LevelBase
{
    public Food_Gravitation food_Gravitation;
    public override int level
    {
        get
        {
            return 3;
        }
    }
    /// <summary>
    /// 区域
    /// </summary>
    public List<Area> area = new List<Area>();
    [System.Serializable]
    public class Area
    {
        [Tooltip("当前区域内的食物")]
        public List<Food> foods;
        [Tooltip("解锁下一个区域所需的尺寸")]
        public float unlockNextArea;

        public bool isUnlock { get; set; }
    }
    /// <summary>
    /// 区域下标
    /// </summary>
    private int areaIndex;

    private void Awake()
    {
        SceneFoodList = FindObjectsOfType<Food>().ToList();
    }
    public override void OnFoodEat(Food food)
    {
        SceneFoodList.Remove(food);
        if (SceneFoodList.Count == 0)
        {
           Pass();
        }
        else
        {
            if (area.Count > 0)
            {
                // Same area walk as in Level_2: an empty current list moves to the next area and
                // removes the food there without an unlock check.
                if (area[areaIndex].foods.Count > 0)
                {
                    area[areaIndex].foods.Remove(food);
                    if (area[areaIndex].foods.Count == 0 || LevelManager.Instance.holeController.holeRadius >= area[areaIndex].unlockNextArea)
                    {
                        if (!area[areaIndex].isUnlock)
                        {
                            // Every area unlock moves the camera to the same fixed view.
                            LevelManager.Instance.levelCamera.SwitchView(new Vector3(2, 10.2f, -8), new Vector3(36.800007f, 347, -7), 0.75f);
                            area[areaIndex].isUnlock = true;
                        }
                    }
                }
                else
                {
                    if (areaIndex < area.Count - 1)
                    {
                        areaIndex++;
                        area[areaIndex].foods.Remove(food);
                    }
                }
            }

            // Checked after the area walk and only while foods remain. If the gravity food is the
            // last one, Pass runs and no skin is set.
            if (food.GetComponent<Food_Gravitation>())
            {
                LevelManager.Instance.holeController.SetHoleSkin(food.GetComponent<Food_Gravitation>().skin, LevelManager.Instance.holeController.effectPoint);
                food.gameObject.SetActive(false);
            }

        }
    }

   

    public override void OnFoodTouch(Food food)
    {
        
    }

    public override void OnHoleChanged(HoleController holeController)
    {
        
    }

    public override void StartGame()
    {
        base.StartGame();
        SetSwitchView(new Vector3(0.8f, 4.7f, -3.7f), new Vector3(36.8f, 347, 0), 1f);
    }
}
