/*
 * A Food that, explodeDelay seconds after CreateExplodeFood is called, spawns explodeRig at the
 * hole center and pushes it straight up. It also spawns the explosion effect at the hole's effect
 * point and plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Demo.Levels;
using GameFreamwork;
using Demo.HoleCore;

public class Food_ExplodeFood : Food
{
    [Tooltip("喷射物体")]
    public Rigidbody explodeRig;
    [Tooltip("喷射力")]
    public float explodeForce = 10000;
    [Tooltip("阻力")]
    public float drag = 0.1f;
    [Tooltip("喷射特效")]
    public Effect explodeEffect;
    [Tooltip("喷射音效")]
    public AudioClip explodeClip;
    [Tooltip("延迟喷射时间")]
    public float explodeDelay = 1;

    public void CreateExplodeFood()
    {
        StartCoroutine(IECreateExplodeFood());
    }

    IEnumerator IECreateExplodeFood()
    {
        yield return new WaitForSeconds(explodeDelay);
        Rigidbody explodeBody = Instantiate(explodeRig, LevelManager.Instance.holeController.holeCenter.position, Quaternion.identity);
        explodeBody.drag = drag;
        // The two-argument Vector3 leaves Z at zero, so the force is purely vertical.
        explodeBody.AddForce(new Vector3(0, explodeForce));
        // DestroyMe queues another Recycle on top of the one Effect already scheduled in Awake.
        Instantiate(explodeEffect, LevelManager.Instance.holeController.effectPoint.position, Quaternion.identity).DestroyMe();
        GameManager.Instance.soundManager.Play(explodeClip);
    }
}
