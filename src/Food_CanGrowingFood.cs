/*
 * A Food that grows in steps. Each GrowUp call spends one growth and tints the mesh with the
 * current color. When the growths reach zero it reveals every fruit in turn with its matching
 * effect, then marks itself grown so further calls are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Levels;
using DG.Tweening;
using GameFreamwork;
using Demo.HoleCore;

public class Food_CanGrowingFood : Food
{
    [Tooltip("需要更换的材质")]
    public MeshRenderer meshRenderer;
    [Tooltip("可以成长的次数")]
    public int growthTimes = 2;
    [Tooltip("可以长出的果实")]
    public Food[] foods;
    [Tooltip("每次成长的材质颜色变化")]
    public Color[] colors;
    [Tooltip("成长特效")]
    public Effect[] effect;

    public bool IsGrow { get; set; }
    /// <summary>
    /// Index into colors. It stops at the last entry, so later growths reuse that color.
    /// </summary>
    int colorIndexl=0;
    int foodIndexl=0;
    int effectIndex=0;

    public void GrowUp()
    {
        if (IsGrow) return;
        StartCoroutine(IEGrowUp());
    }

    IEnumerator IEGrowUp()
    {
        growthTimes--;
        meshRenderer.material.SetColor("_Color", colors[colorIndexl]);
        yield return new WaitForSeconds(0.5f);
        // With growthTimes at 2, the first call only changes the color and the second reaches zero
        // and reveals the fruit.
        if (growthTimes==0)
        {
            // effect needs at least as many entries as foods, because both indices advance
            // together.
            while (foods.Length!=0&&foodIndexl< foods.Length)
            {
                foods[foodIndexl].gameObject.SetActive(true);
                effect[effectIndex].gameObject.SetActive(true);
                effect[effectIndex].Play();
                foodIndexl++;
                effectIndex++;
                yield return new WaitForSeconds(0.08f);
            }

            IsGrow = true;
        }
        if (colorIndexl < colors.Length-1)
        {
            colorIndexl++;
        }
    }
}
