/*
 * Sets its FoodEnum to Electric and scrolls the second material's main texture offset every frame.
 * The offset snaps back to zero once its Y reaches 10.
 */
using UnityEngine;

public class Food_FoodMenu_Electric : Food_FoodMenu
{
    [Header("设置材质的UV偏移")]
    public MeshRenderer meshRenderer;
    public Vector2 Offset;
    float x;
    float y;

    private void Start()
    {
        foodEnum = FoodEnum.Electric;
    }

    private void Update()
    {
        if (!meshRenderer) return;
        // Needs at least two materials, since index 1 is read and written every frame.
        if (meshRenderer.materials[1].GetTextureOffset("_MainTex").y < 10)
        {
            x += Offset.x;
            y += Offset.y;
            meshRenderer.materials[1].SetTextureOffset("_MainTex", new Vector2(x, y));
        }
        else
        {
            x = 0;
            y = 0;
            meshRenderer.materials[1].SetTextureOffset("_MainTex", Vector3.zero);
        }
    }
}
