/*
 * Runs the water level, which passes only when lastFood is eaten. Touching the water pot gives the
 * hole a water skin and plays a sound; after that, a touch of any food makes the water rise once
 * it is used. Touching a growing food while water is present enables holeCollider and moves the
 * camera. OnHoleChanged enables step foods and camera areas one at a time as the hole radius
 * crosses their thresholds. StartGame starts a coroutine that tints the tip mesh until water
 * exists.
 */
using DG.Tweening;
using Demo.HoleCore;
using Demo.Levels;
using GameFreamwork;
using GameFreamwork.UISystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_2_YeWai : LevelBase
{
    public AudioClip daoshui;
    public Food lastFood;
    public GameObject holeCollider;
    [Tooltip("需要提示的物体")]
    public MeshRenderer tipMeshRenderer;
    [Tooltip("出现提示前等待的时间")]
    public float tipWaitTime = 0;
    bool isStartTip = false;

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
    Skin_Water water;
    private void Start()
    {
        UIManager.Instance.LoadModule<UIPanel_Tips>("UI/Panel_Tips_02").Open();
        // The collider stays off until a growing food is touched while water is present.
        holeCollider.SetActive(false);
        if (stepFood.Length != 0)
        {
            foreach (var item in stepFood)
            {
                // Every step food starts with SetImpacted(false); OnHoleChanged calls
                // SetImpacted(true) on them one by one.
                item.SetImpacted(false);
            }
        }
    }
    /// <summary>
    /// 碎片吃完正确的食物后则通关
    /// </summary>
    /// <param name="food"></param>
    public override void OnFoodEat(Food food)
    {
        if (food == lastFood)
        {
            Pass();
        }


    }
    /// <summary>
    /// 水触碰到食物后才
    /// </summary>
    /// <param name="food"></param>
    public override void OnFoodTouch(Food food)
    {
        var waterPot = food.GetComponent<Food_FoodMenu_Water>();
        // Looked up again on every touch, so water stays null until a Skin_Water exists under the
        // effect point.
        water = LevelManager.Instance.holeController.effectPoint.GetComponentInChildren<Skin_Water>();
        if (!water && waterPot)
        {
            LevelManager.Instance.holeController.SetHoleSkin(waterPot.newFood, LevelManager.Instance.holeController.effectPoint);
            // The cached reference comes from waterPot.newFood's own component, not from the
            // lookup above.
            water = waterPot.newFood.GetComponent<Skin_Water>();
            GameManager.Instance.soundManager.Play(daoshui);
        }
        else
        {
            if (water && water.IsUsed)
                water.WaterRise();
        }
        if (water) 
        {
            if (food.GetComponent<Food_CanGrowingFood>())
            {
                holeCollider.SetActive(true);
                LevelManager.Instance.levelCamera.SwitchView(area[areaIndex].offset, area[areaIndex].rotation, area[areaIndex].time);

            }
        }
    }

    public override void OnHoleChanged(HoleController holeController)
    {
        if (stepRadius.Length != 0)
        {
            // At most one step advances per call. Example: with stepRadius {0.6, 0.9}, radius 0.7
            // enables stepFood[0] and moves to index 1. If the radius then jumps to 1.0,
            // stepFood[1] is enabled on that later call. The index stops at the last entry, so
            // that food gets SetImpacted(true) again on every later call. stepFood needs at least
            // as many entries as stepRadius.
            if (holeController.holeRadius >= stepRadius[stepIndex])
            {
                stepFood[stepIndex].SetImpacted(true);

                if (stepIndex < stepRadius.Length - 1)
                    stepIndex++;
            }

        }
        // area must hold at least one entry. Each area switches the camera once, and the last area
        // stays current after it unlocks.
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
    }

    public override void StartGame()
    {
        base.StartGame();
        SetSwitchView(new Vector3(-3.3f, 7.6f, -7.5f), new Vector3(39, 21, 0), 0.7f);
        // StartCoroutine runs IEWaitTip up to its first yield, which sets isStartTip before this
        // returns. Calling StartGame again therefore starts no second coroutine.
        if (!isStartTip) StartCoroutine(IEWaitTip());
    }
    IEnumerator IEWaitTip()
    {
        print("开启协程");
        isStartTip = true;
        yield return new WaitForSeconds(tipWaitTime);
        float a = 0;
        // Each frame lerps the material colour from its current value toward white by a. a climbs
        // by the frame time while inside 0..1 and drops by the frame time once past 1. The loop
        // ends only when OnFoodTouch has stored a Skin_Water in water.
        while (water == null)
        {
            if (a >= 0 && a <= 1)
            {
                a += Time.deltaTime;
                Color color = Color.Lerp(tipMeshRenderer.material.color, Color.white, a);
                tipMeshRenderer.material.SetColor("_Color", color);
                yield return null;
            }
            else
            {
                a -= Time.deltaTime;
                Color color = Color.Lerp(tipMeshRenderer.material.color, Color.white, a);
                tipMeshRenderer.material.SetColor("_Color", color);
                yield return null;
            }
        }
    }
}
