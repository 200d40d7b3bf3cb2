/*
 * A Food whose hidden window object is revealed and animated the first time Charge is called, with
 * no visible change on later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Demo.Levels;
using GameFreamwork;
using Demo.HoleCore;

public class Food_CanChargeFood : Food
{
    public GameObject foodSkin_Window;
    public DOTweenAnimation tweenAnimation;

    private bool isCharge;

    public override void Awake()
    {
        base.Awake();
        // Hidden on wake so the window only appears after charging.
        foodSkin_Window.SetActive(false);
    }

    private void Start()
    {
        // Paused at start so the tween plays only once the food is charged.
        tweenAnimation.DOPause();
    }

    public void Charge()
    {
        StartCoroutine(IECharge());
    }

    IEnumerator IECharge()
    {
        // isCharge limits the reveal to a single run.
        if (!isCharge)
        {
            foodSkin_Window.SetActive(true);
            tweenAnimation.DOPlay();
            isCharge = true;
        }

        yield return null;
    }
}
