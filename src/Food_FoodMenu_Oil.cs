/*
 * A food menu item whose Charge call scales it toward 3 by 0.5 by 3 over five seconds and adds one
 * use.
 */
using UnityEngine;
using DG.Tweening;
using Demo.Levels;
using Demo.HoleCore;

public class Food_FoodMenu_Oil:Food_FoodMenu
{
    /// <summary>
    /// 可以使用的次数
    /// </summary>
    public int useTimes = 2;

    public void Charge()
    {
        transform.DOScale(new Vector3(3,0.5f,3),5);
        useTimes++;
    }
}
