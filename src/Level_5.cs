/*
 * Runs the cannon level. Start clears the shared bullet list, gathers every Food in the scene and
 * calls SetImpacted(false) on the step foods; the level passes when all gathered foods are eaten.
 * Before that, the first food-menu item eaten gives the hole its skin, and eaten bullets are
 * collected into the static bulletList. The area walk moves the camera once per cleared or
 * outgrown area, and hole growth enables step foods one at a time.
 */
using Demo.HoleCore;
using Demo.Levels;
using GameFreamwork;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 火炮关卡
/// </summary>
public class Level_5 : LevelBase
{
    public override int level
    {
        get
        {
            return 5;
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
    [Header("步数")]
    [Tooltip("需要解锁的食物")]
    public Food[] stepFood;
    [Tooltip("食物解锁需要的最小尺寸")]
    public float[] stepRadius;
    /// <summary>
    /// 区域下标
    /// </summary>
    private int areaIndex;
    private List<Food_FoodMenu> foodMenus=new List<Food_FoodMenu>();
    private int stepIndex;
    /// <summary>
    /// Static, so every Level_5 instance shares it and it keeps its entries between level loads.
    /// Start clears it, and OnFoodEat adds each bullet eaten after that.
    /// </summary>
    public static List<Food_Bullet> bulletList = new List<Food_Bullet>();
    private HoleController holeController;
    private void Start()
    {
        // Cleared before anything is eaten, so bullets from an earlier run of the level are gone.
        bulletList.Clear();
        SceneFoodList = FindObjectsOfType<Food>().ToList();
        holeController = LevelManager.Instance.holeController;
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
        SceneFoodList.Remove(food);
        if (SceneFoodList.Count == 0)
        {
            Pass();
        }
        else
        {
            if (food.GetComponent<Food_FoodMenu>()) 
            {
                foodMenus.Add(food.GetComponent<Food_FoodMenu>());
                // Only the first menu item sets the skin; later ones are just recorded.
                if(foodMenus.Count==1)
                {
                    holeController.SetHoleSkin(
                        food.GetComponent<Food_FoodMenu>().newFood,
                        holeController.holeCenter
                        );
                }
            }
            if(food.GetComponent<Food_Bullet>()) 
            {
                bulletList.Add(food.GetComponent<Food_Bullet>());
                // Each eaten bullet gets SetImpacted(false) right after it is stored.
                food.GetComponent<Food_Bullet>().SetImpacted(false);
            }
            if (area.Count > 0)
            {
                // Example: area 0 holds foods A and B with unlockNextArea 2. Eating A at
                // holeRadius 1 leaves B and changes nothing. Eating B empties the list and
                // switches the camera once. The next food eaten then moves the index to area 1 and
                // is removed from that area's list.
                if (area[areaIndex].foods.Count > 0)
                {
                    area[areaIndex].foods.Remove(food);
                    if (area[areaIndex].foods.Count == 0 || holeController.holeRadius >= area[areaIndex].unlockNextArea)
                    {
                        if (!area[areaIndex].isUnlock)
                        {
                            SetSwitchView(new Vector3(-5.4f, 5.9f, 3.4f), new Vector3(28, 120, 0), 1f);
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
        }
    }

    public override void OnFoodTouch(Food food)
    {
    }

    public override void OnHoleChanged(HoleController holeController)
    {
        if (stepRadius.Length != 0)
        {
            // Steps are enabled one per call, and the index stops at the last entry; stepFood must
            // be at least as long as stepRadius.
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
        SetSwitchView(new Vector3(-1.3f, 2.7f, -1.6f), new Vector3(38.375f, 40, 0), 1.5f);
    }
}
