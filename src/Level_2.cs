/*
 * Applies level 2's rules for eaten food. Awake gathers every Food in the scene, and each
 * OnFoodEat removes the eaten one and passes the level when none remain. Otherwise it records
 * cookable foods and food-menu items. When a Fire item is the first menu item eaten, the hole gets
 * a new skin, and cookable food is cooked from then on. It also walks the area list to move the
 * camera when an area is cleared or the hole grows large enough. Touch and hole-size events get no
 * reaction.
 */
using DG.Tweening;
using Demo.HoleCore;
using Demo.Levels;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static GameFreamwork.GameManager;

public class Level_2 : LevelBase
{
    public string target;
    /// <summary>
    /// 区域下标
    /// </summary>
    private int areaIndex;
    public override int level
    {
        get
        {
            return 2;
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
    private void Awake()
    {
        // Counts every Food present at Awake. Foods that appear later are not in the list, and
        // eating one of them does not change the count.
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
            if (food.GetComponent<Food_CanCookingFood>())
            {
                canCookingFoodList.Add(food.GetComponent<Food_CanCookingFood>());
                // Once fire is active, each cookable food is cooked as soon as it is eaten.
                if (isFire)
                {
                    if (canCookingFoodList.Count > 0)
                        food.GetComponent<Food_CanCookingFood>().Cooking();
                }
            }
            if (food.GetComponent<Food_FoodMenu>())
            {
                foodMenuList.Add(food.GetComponent<Food_FoodMenu>());
                // Only the first menu item eaten can turn fire on; a Fire item eaten second or
                // later is just recorded.
                if (foodMenuList.Count == 1)
                {
                    if (food.GetComponent<Food_FoodMenu>().foodEnum == FoodEnum.Fire)
                    {
                        isFire = true;
                        LevelManager.Instance.holeController.SetHoleSkin(
                            foodMenuList[0].newFood,
                            LevelManager.Instance.holeController.effectPoint
                            );
                        if (isFire)
                        {
                            // Cookable foods eaten before fire wait in the list, and only the
                            // first of them is cooked here.
                            if (canCookingFoodList.Count > 0)
                                canCookingFoodList[0].Cooking();
                        }

                    }
                }
            }

            if (area.Count > 0)
            {
                // Areas are consumed in order. Example: area 0 holds foods A and B with
                // unlockNextArea 1.5. Eating A at holeRadius 1.6 switches the camera once and
                // marks the area unlocked. Eating B later does nothing more, since isUnlock is
                // already set.
                if (area[areaIndex].foods.Count > 0)
                {
                    area[areaIndex].foods.Remove(food);
                    if (area[areaIndex].foods.Count == 0 || LevelManager.Instance.holeController.holeRadius >= area[areaIndex].unlockNextArea)
                    {
                        if (!area[areaIndex].isUnlock)
                        {
                            LevelManager.Instance.levelCamera.SwitchView(new Vector3(6, 8.5f, -4), new Vector3(37.4f, 302, 0), 1.1f);
                            area[areaIndex].isUnlock = true;
                        }
                    }
                }
                else
                {
                    // If the current area's list is already empty, the index moves to the next
                    // area and the food is removed there without an unlock check. On the last area
                    // nothing happens.
                    if (areaIndex < area.Count - 1)
                    {
                        areaIndex++;
                        area[areaIndex].foods.Remove(food);
                    }
                }
            }
        }
    }
    bool isFire;
    List<Food_FoodMenu> foodMenuList = new List<Food_FoodMenu>();
    List<Food_CanCookingFood> canCookingFoodList = new List<Food_CanCookingFood>();

    public override void OnFoodTouch(Food food)
    {
    }

    public override void OnHoleChanged(HoleController holeController)
    {
    }

    public override void StartGame()
    {
        base.StartGame();
        SetSwitchView(new Vector3(1.9f, 5.8f, -3.6f),new Vector3(41.533005f, 330.88f, 1.4989996f), 0.5f);
    }
}
