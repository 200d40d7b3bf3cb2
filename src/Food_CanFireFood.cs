/*
 * A Food that, when fired, either only shows its fire effect or drops amount burned foods one by
 * one from dropCenter. Each drop gets a random force and tints this food's material. After the
 * last drop it hides its own mesh and collider, shows the change effect and the trunk object, and
 * becomes impactable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameFreamwork;
using Demo.HoleCore;
using Demo.Levels;

public class Food_CanFireFood : Food
{
    [Tooltip("灼烧后产生的食物")]
    public Food firedFood;
    [Tooltip("产生的食物数量")]
    public int amount = 3;
    [Tooltip("产生食物的音效")]
    public AudioClip clip;
    [Tooltip("施加的力")]
    public float dropForce = 100;
    [Tooltip("燃烧特效")]
    public GameObject fireEffect;
    [Tooltip("燃烧之后变身特效")]
    public GameObject changeEffect;
    [Tooltip("燃烧之后的树干")]
    public GameObject shugan;
    [Tooltip("掉落中心")]
    public Transform dropCenter;

    [Tooltip("是否只是燃烧")]
    public bool isOnlyFire=false;
    public Color color;

    private void Start()
    {
        // The trunk stays hidden until burning finishes.
        if (shugan) shugan.GetComponent<MeshRenderer>().enabled = false;
        // Not impactable until all the foods have dropped.
        SetImpacted(false);
        fireEffect.SetActive(false);
    }

    public void Fire()
    {
        // Only-fire mode leaves amount untouched and spawns nothing.
        if (isOnlyFire)
        {
            fireEffect.SetActive(true);
            return;
        }
        StartCoroutine(IECretaeFiredFood());
    }

    IEnumerator IECretaeFiredFood()
    {
        while (amount > 0)
        {
            fireEffect.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            // Each spawned food gets a random X rotation and is parented to the current level.
            Food food = Instantiate(firedFood, dropCenter.position, Quaternion.Euler(Random.Range(-360, 360), 0, 0), LevelManager.Instance.curLevel.transform);
            // Integer Random.Range(-8, 9) gives -8 to 8 for X, while Y is 70 and Z is -8, all
            // scaled by dropForce. With the default 100 the upward force is 7000.
            food.rig.AddForce(new Vector3(Random.Range(-8, 9), 70, -8) * dropForce);
            GameManager.Instance.soundManager.Play(clip);
            gameObject.GetComponent<MeshRenderer>().material.SetColor("_Color", color);
            amount--;
            // True only on the last pass, for example after the third drop when amount starts at
            // 3.
            if (amount <= 0)
            {
                changeEffect.SetActive(true);
                SetImpacted(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                gameObject.GetComponent<Collider>().enabled = false;

                if (shugan) shugan.GetComponent<MeshRenderer>().enabled = true;
                fireEffect.SetActive(false);
            }
            // This 1.5 s wait plus the 1 s wait at the top of the loop spaces drops 2.5 s apart.
            yield return new WaitForSeconds(1.5f);
        }
    }
}
