/*
 * Runs the ant level, where eating lastFood passes at once. Eating the meat clears HaveMeat, which
 * sends every ant home and ends spawning; eating an ant lowers eatAmount. CreateAnts moves the
 * camera, then spawns ant prefabs at createTra under this object on a fixed interval. The ants
 * register themselves in antList. Touching a bonfire food with a large enough hole calls
 * SetImpacted(true) on all bonfire foods, and hole growth unlocks camera areas and step foods in
 * order.
 */
using Demo.HoleCore;
using Demo.Levels;
using GameFreamwork;
using GameFreamwork.UISystem;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 野外是蚂蚁关卡
/// </summary>
public class Level_3_YeWai : LevelBase
{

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
    public Food lastFood;
    public Food meat;
    [Tooltip("碰倒烤肉的最小半径")]
    public float minRadius = 0.58f;
    public Food[] bonfire;

    /// <summary>
    /// Filled and emptied by AntsController's Awake and OnDestroy; IECreate reads its Count to cap
    /// how many ants are alive.
    /// </summary>
    public List<AntsController> antList { get; private set; } = new List<AntsController>();
    [Header("蚂蚁")]
    public GameObject ants;
    public Transform createTra;
    public Transform home;
    /// <summary>
    /// AntsController reads home and meet as the targets its ants walk toward.
    /// </summary>
    public Transform meet;
    /// <summary>
    /// Ants still to be eaten before spawning stops; OnFoodEat lowers it by one per eaten ant.
    /// </summary>
    public int eatAmount = 3;
    public int maxAmount = 5;
    public float interval = 3;
    /// <summary>
    /// Cleared by OnFoodEat when the meat is eaten; IECreate keeps spawning only while it is true.
    /// </summary>
    public bool HaveMeat { get; set; }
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
    private void Start()
    {
        UIManager.Instance.LoadModule<UIPanel_Tips>("UI/Panel_Tips_03").Open();
        if (stepFood.Length != 0)
        {
            foreach (var item in stepFood)
            {
                item.SetImpacted(false);
            }
        }
    }
    private void OnDestroy()
    {
        // Stops IECreate so that no ant is spawned once the level object is gone.
        StopAllCoroutines();
    }

    public override void OnFoodEat(Food food)
    {
        if (food == lastFood)
        {
            Pass();
            // Returns so the meat and ant checks do not run for the final food.
            return;
        }
        if (food == meat)
        {
            HaveMeat = false;
        }
        if (food.GetComponent<AntsController>())
        {
            eatAmount -= 1;
        }
    }
    /// <summary>
    /// 碰到烤肉的关键就是，烤肉能不能掉落下来
    /// </summary>
    /// <param name="food"></param>
    public override void OnFoodTouch(Food food)
    {
        // Contains is the LINQ extension on the array. Example: with minRadius 0.58, a touch at
        // holeRadius 0.5 does nothing, while at 0.6 touching any one bonfire food moves all of
        // them to layer 0.
        if (bonfire.Contains(food) && LevelManager.Instance.holeController.holeRadius >= minRadius)
        {
            foreach (var item in bonfire)
            {
                item.gameObject.layer = 0;
                item.SetImpacted(true);
            }
        }
    }

    public override void OnHoleChanged(HoleController holeController)
    {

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
        if (stepRadius.Length!=0)
        {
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
        SetSwitchView(new Vector3(-2.5f, 8.9f, -6.4f), new Vector3(46f, 21f, 0), 0.7f);
    }
    public void CreateAnts()
    {
        StartCoroutine(IECreate());
    }

    private IEnumerator IECreate()
    {
        yield return new WaitForSeconds(0.8f);
        SetSwitchView(new Vector3(-3.7f, 15.6f, -11.5f), new Vector3(39, 17.2f, 0), 0.7f);
        yield return new WaitForSeconds(1f);
        // The condition is checked before each spawn, so if HaveMeat is already false no ant
        // appears. Example: with eatAmount 3, maxAmount 5 and interval 3, one ant is added every 3
        // seconds unless 5 are alive. The loop ends at the first check after three ants or the
        // meat have been eaten.
        while (HaveMeat && eatAmount > 0)
        {
            if (antList.Count < maxAmount)
            {
                Instantiate(ants, createTra.position, Quaternion.identity, transform);
            }
            yield return new WaitForSeconds(interval);
        }
    }
}
