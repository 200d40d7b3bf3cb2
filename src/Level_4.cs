/*
 * Runs level 4. Start gathers every Food in the scene and calls SetImpacted(false) on the step
 * foods, and the level passes when all gathered foods are eaten. When exactly one gathered food is
 * left, the hanging food is told to drop. Eating an electric menu food gives the hole its skin.
 * Hole growth moves the camera through the areas and enables step foods one at a time.
 */
using Demo.HoleCore;
using Demo.Levels;
using GameFreamwork;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 电90°
/// </summary>
public class Level_4 : LevelBase
{
    public override int level
    {
        get
        {
            return 4;
        }
    }
    /// <summary>
    /// 区域
    /// </summary>
    public List<Area> area = new List<Area>();
    [System.Serializable]
    public class Area
    {
        [Tooltip("解锁下一个区域所需的尺寸")]
        public float unlockNextArea;
        [Tooltip("相机偏移")]
        public Vector3 offset;
        [Tooltip("相机旋转")]
        public Vector3 rotation;
        public bool isUnlock { get; set; }
        [Tooltip("相机到达时间")]
        public float time = 1;
    }

    [Tooltip("悬挂的食物")]
    public Food_HangingFood hangingFood;
    /// <summary>
    /// 区域下标
    /// </summary>
    int areaIndex = 0;
    private HoleController holeController;
    private int stepIndex;

    [Header("步数")]
    [Tooltip("需要解锁的食物")]
    public Food[] stepFood;
    [Tooltip("食物解锁需要的最小尺寸")]
    public float[] stepRadius;


    private void Start()
    {
        SceneFoodList = FindObjectsOfType<Food>().ToList();
        holeController = LevelManager.Instance.holeController;
        // There is no length check here; foreach over an empty array simply does nothing.
        foreach (var item in stepFood)
        {
            item.SetImpacted(false);
        }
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
            print(SceneFoodList.Count);
            // Fires when one gathered food remains: with 10 foods, that is right after the ninth
            // is eaten.
            if (SceneFoodList.Count == 1)
            {
                hangingFood.Drop();
            }
            if (food.GetComponent<Food_FoodMenu_Electric>())
            {
                LevelManager.Instance.holeController.SetHoleSkin(
                    food.GetComponent<Food_FoodMenu_Electric>().newFood,
                    LevelManager.Instance.holeController.effectPoint);
            }
        }
    }

    public override void OnFoodTouch(Food food)
    {
        
    }

    public override void OnHoleChanged(HoleController holeController)
    {
        // Uses the parameter, which shadows the cached field, and moves the camera through
        // SetSwitchView. area must not be empty.
        if (holeController.holeRadius >= area[areaIndex].unlockNextArea)
        {
            if (!area[areaIndex].isUnlock)
            {
                SetSwitchView(area[areaIndex].offset, area[areaIndex].rotation, area[areaIndex].time);
                area[areaIndex].isUnlock = true;
                if (areaIndex < area.Count - 1)
                    areaIndex++;
            }
        }
        if (stepRadius.Length != 0)
        {
            // Same one-step-per-call walk as the other levels; stepFood must be at least as long
            // as stepRadius.
            if (holeController.holeRadius >= stepRadius[stepIndex])
            {
                stepFood[stepIndex].SetImpacted(true);

                if (stepIndex < stepRadius.Length - 1)
                    stepIndex++;
            }

        }
    }

    public override void StartGame()
    {
        base.StartGame();
        SetSwitchView(new Vector3(-3.8f, 6.9f, -4.3f), new Vector3(38.375f, 39.7f, 0), 0.5f);
    }
}
