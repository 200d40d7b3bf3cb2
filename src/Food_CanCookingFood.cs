/*
 * A Food that, when Cooking is called, waits for a delay and then spawns cookingAmount random
 * cooked foods one at a time at the hole's effect point. Each one is added to the current level's
 * scene food list and shakes the level camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameFreamwork;
using Demo.HoleCore;
using Demo.Levels;

public class Food_CanCookingFood : Food
{
    /// <summary>
    /// Counts down as foods spawn, so a Cooking call after the count reaches zero spawns nothing.
    /// </summary>
    public int cookingAmount = 5;
    [Header("烹饪食物参数")]
    public List<Food_CookingFood> cookingFoodList = new List<Food_CookingFood>();
    public float delayCookingTime = 2f;
    public float cookingTimeInterval = 1;

    [Header("相机震动参数")]
    public float duration;
    public float distance;
    public float strength;

    private void OnDestroy()
    {
        // Stops the spawn loop so it does not keep instantiating once this object is gone.
        StopAllCoroutines();
    }

    public void Cooking()
    {
        StartCoroutine(IECooking());
    }

    IEnumerator IECooking()
    {
        yield return new WaitForSeconds(delayCookingTime);

        while (cookingAmount>0)
        {
            // Integer Random.Range excludes the upper bound, so every list entry can be picked.
            // The list needs at least one entry.
            var index = Random.Range(0, cookingFoodList.Count);
            var cookingFood=Instantiate(cookingFoodList[index],LevelManager.Instance.holeController.effectPoint.position,Quaternion.identity);
            LevelManager.Instance.curLevel.SceneFoodList.Add(cookingFood);
            LevelManager.Instance.levelCamera.Shake(duration, distance, strength);
            cookingAmount--;
            yield return new WaitForSeconds(cookingTimeInterval);
        }
    }

}
