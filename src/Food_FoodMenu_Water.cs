/*
 * A food menu item that sets its FoodEnum to Water when it starts.
 */
using UnityEngine;

public class Food_FoodMenu_Water : Food_FoodMenu
{
    [Header("设置材质的UV偏移")]
    public MeshRenderer meshRenderer;
    public Vector2 Offset;
    float x;
    float y;

    private void Start()
    {
        foodEnum = FoodEnum.Water;
    }
}
