/*
 * A Food that wobbles on start. Once Drop is called it waits, wobbles again, and becomes
 * impactable after a second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Demo.HoleCore;
using Demo.Levels;

public class Food_HangingFood : Food
{
    public float dorpWaitingTime = 2;

    private void Start()
    {
        transform.DOPunchRotation(new Vector3(0, 0, 10), 3, 5);
    }

    public void Drop()
    {
        StartCoroutine(IEDrop());
    }

    IEnumerator IEDrop()
    {
        // The total delay before impact is twice dorpWaitingTime, for example 4 seconds with the
        // default 2.
        yield return new WaitForSeconds(dorpWaitingTime);
        transform.DOPunchRotation(new Vector3(0, 0, 3), dorpWaitingTime, 5);
        yield return new WaitForSeconds(dorpWaitingTime);
        SetImpacted(true);
    }
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
