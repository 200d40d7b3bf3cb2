/*
 * A level variant that passes when lastFood is eaten. As the hole grows, stepFood entries become
 * impactable in order at their stepRadius sizes, and each area switches the camera to its own
 * offset and rotation once the hole reaches that area's radius.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.HoleCore;
using Demo.Levels;

public class Level_1_YeWai : LevelBase
{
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
        public float time=1;
    }

    public override int level
    {
        get
        {
            return 1;
        }
    }

    public List<Area> area = new List<Area>();
    public AudioClip bgm;

    int areaIndex = 0;

    [Header("步数")]
    [Tooltip("需要解锁的食物")]
    public Food[] stepFood;
    [Tooltip("食物解锁需要的最小尺寸")]
    public float[] stepRadius;
    int stepIndex;

    public Food lastFood;

    int colliderIndex = 0;

    private void Start()
    {
        if (stepFood.Length!=0)
        {
            foreach (var item in stepFood)
            {
                // All step foods start non-impactable until the hole is big enough.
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
    }

    public override void OnFoodTouch(Food food)
    {
        
    }

    public override void OnHoleChanged(HoleController holeController)
    {
        // stepFood and stepRadius are matched by index, and at most one step advances per hole
        // change.
        if (stepRadius.Length!=0&&holeController.holeRadius >= stepRadius[stepIndex])
        {
            // A missing step food halts step progress at this index.
            if (!stepFood[stepIndex]) return;
            stepFood[stepIndex].SetImpacted(true);
            // On the last step the index stays put, so that step is applied again on later
            // changes.
            if (stepIndex < stepRadius.Length - 1)
            {
                stepIndex++;
            }
        }

        // Needs at least one area, and each area fires only once. With radii 1 and 2, reaching 1.5
        // switches to area 0's view and moves on to area 1.
        if (LevelManager.Instance.holeController.holeRadius >= area[areaIndex].unlockNextAreaRadius && !area[areaIndex].isUnlock)
        {
            LevelManager.Instance.levelCamera.SwitchView(area[areaIndex].offset, area[areaIndex].rotation, area[areaIndex].time);
            area[areaIndex].isUnlock = true;
            if (areaIndex < area.Count - 1)
            {
                areaIndex++;
            }
        }
    }

    public override void StartGame()
    {
        base.StartGame();
        base.SetSwitchView(new Vector3(1.4f, 9.1f, -7.7f), new Vector3(42.446335f, 348.79492f, 358.64133f), 0.6f);
    }
}
