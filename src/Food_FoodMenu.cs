/*
 * A Food subtype that adds a FoodEnum value and a replacement newFood object.
 */
using UnityEngine;
using Demo.HoleCore;

public class Food_FoodMenu : Food
{
    public FoodEnum foodEnum;
    [Tooltip("新的食物")]
    public GameObject newFood;
}
