/*
 * Runs the smoke-and-oil level, which passes at once when lastFood is eaten. Smoke and oil menu
 * foods are remembered when eaten, and the hole skin shown at the hole centre depends on which of
 * them have been eaten so far. Hole growth moves the camera through the areas and enables step
 * foods in radius order.
 */
using Demo.HoleCore;
using Demo.Levels;
using System.Collections.Generic;
using UnityEngine;

public class Level_4_YeWai : LevelBase
{
    public Food lastFood;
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
        public float unlockNextAreaRadius;
        [Tooltip("相机偏移")]
        public Vector3 offset;
        [Tooltip("相机旋转")]
        public Vector3 rotation;
        public bool isUnlock { get; set; }
        [Tooltip("相机到达时间")]
        public float time = 1;
    }
    [Header("步数")]
    [Tooltip("需要解锁的食物")]
    public Food[] stepFood;
    [Tooltip("食物解锁需要的最小尺寸")]
    public float[] stepRadius;
    /// <summary>
    /// 区域下标
    /// </summary>
    int areaIndex = 0;
    int stepIndex = 0;
    /// <summary>
    /// Both are set when the matching menu food is eaten and are never cleared here.
    /// </summary>
    Food_FoodMenu_Smoke foodSmoke;
    Food_FoodMenu_Oil foodOil;
    private void Start()
    {
        if (stepFood.Length != 0)
        {
            foreach (var item in stepFood)
            {
                item.SetImpacted(false);
            }
        }
    }
    public override void OnFoodEat(Food food)
    {
        if (food == lastFood)
        {
            Pass();
            return;
        }
        // The order of eating decides the skin. Smoke first: the smoke skin appears, and eating
        // oil later swaps to the oil skin. Oil first: nothing changes until smoke is eaten, which
        // then shows the oil skin. Either way, the oil skin appears only once both have been
        // eaten.
        var smoke = food.GetComponent<Food_FoodMenu_Smoke>();
        if (smoke)
        {
            foodSmoke = smoke;
            if (foodOil)
            {
                LevelManager.Instance.holeController.SetHoleSkin(foodOil.newFood,
                    LevelManager.Instance.holeController.holeCenter);
            }
            else
            {
                LevelManager.Instance.holeController.SetHoleSkin(foodSmoke.newFood,
                   LevelManager.Instance.holeController.holeCenter);
            }
        }
        var oil = food.GetComponent<Food_FoodMenu_Oil>();
        if (oil)
        {
            foodOil = oil;
            if (foodSmoke)
            {
                LevelManager.Instance.holeController.SetHoleSkin(foodOil.newFood,
                    LevelManager.Instance.holeController.holeCenter);
            }
        }
    }

    public override void OnFoodTouch(Food food)
    {
    }

    public override void OnHoleChanged(HoleController holeController)
    {
        // Each area moves the camera once, then the index advances and stays on the last area.
        // area must not be empty.
        if (LevelManager.Instance.holeController.holeRadius >= area[areaIndex].unlockNextAreaRadius)
        {
            if (!area[areaIndex].isUnlock)
            {
                LevelManager.Instance.levelCamera.SwitchView(area[areaIndex].offset, area[areaIndex].rotation, area[areaIndex].time);
                area[areaIndex].isUnlock = true;
                if (areaIndex < area.Count - 1)
                    areaIndex++;
            }
        }
        if (stepRadius.Length != 0)
        {
            // At most one step per call. Once its radius is reached, the last step food keeps
            // receiving SetImpacted(true) on every later call.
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
        SetSwitchView(new Vector3(-0.2f, 10.1f, -8f), new Vector3(44, 0, 0), 0.75f);
    }
   

}
