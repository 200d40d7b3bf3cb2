/*
 * Level one collects every Food in the scene on wake, plays the ready music, and passes the level
 * when the last food is eaten. Foods are also tracked by area, and emptying an area or reaching
 * its size threshold swings the camera once.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using GameFreamwork;
using Demo.HoleCore;
using Demo.Levels;

public class Level_1 : LevelBase
{
    [System.Serializable]
    public class Area
    {
        [Tooltip("当前区域内的食物")]
        public List<Food> foods;
        [Tooltip("解锁下一个区域所需的尺寸")]
        public float unlockNextArea;
        public bool isUnlock { get; set; }
    }

    public override int level
    {
        get
        {
            return 1;
        }
    }

    public List<Area> area = new List<Area>();
    public AudioClip readyBgm;
    public AudioClip bgm;

    int areaIndex = 0;

    private void Awake()
    {
        // Only finds foods that exist at wake, so foods spawned later have to be added to
        // SceneFoodList separately.
        SceneFoodList = FindObjectsOfType<Food>().ToList();
        GameManager.Instance.musicManager.PlayMusic(readyBgm,true,true);
    }

    public override void OnFoodEat(Food food)
    {
        // An eaten food leaves the scene list here and, below, its area list.
        SceneFoodList.Remove(food);

        if (SceneFoodList.Count == 0)
        {
            Pass();
        }
        else if (area.Count>0)
        {
            // While the current area still has foods, eating removes from that area. Once it is
            // empty, the next eaten food advances areaIndex and is removed from the new area
            // instead.
            if (area[areaIndex].foods.Count > 0)
            {
                area[areaIndex].foods.Remove(food);
                // Either condition triggers the view change, and isUnlock limits it to one switch
                // per area. For example, a holeRadius of 1.2 against an unlockNextArea of 1.0
                // fires even with foods left.
                if ((area[areaIndex].foods.Count == 0 || LevelManager.Instance.holeController.holeRadius >= area[areaIndex].unlockNextArea)&&!area[areaIndex].isUnlock)
                {
                    LevelManager.Instance.levelCamera.SwitchView(new Vector3(5.1f, 8.3f, -2.7f), new Vector3(37.4f, 297.4f, 0), 0.75f);
                    area[areaIndex].isUnlock = true;
                }
            }
            else if (areaIndex < area.Count - 1)
            {
                areaIndex++;
                area[areaIndex].foods.Remove(food);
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
        base.SetSwitchView(new Vector3(3.1f, 4.8f, -1.9f), new Vector3(37.426f, 299.42f, 0), 0.7f);
    }
}
