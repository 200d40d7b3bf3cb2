/*
 * Gun skin that shoots bullets from Level_5's shared bullet list. Start loads the fire-button
 * panel and finds the FoodTrigger. Each Fire call moves the current bullet to the muzzle, pushes
 * it out and drops it from both lists, then plays the effect, the sound and a recoil shake.
 */
using Demo.HoleCore;
using Demo.Levels;
using DG.Tweening;
using GameFreamwork;
using GameFreamwork.UISystem;
using System.Collections.Generic;
using UnityEngine;

public class Skin_Gun : MonoBehaviour
{
    public float power = 5;
    public Transform fireTransform;
    public Effect fireEffect;
    public AudioClip audioClip;
    private int bulletIndex = 0;
    private FoodTrigger foodTrigger;

    private void Start()
    {
        UIManager.Instance.LoadModule<UIPanel_Fire>(UIPanel_Fire.path);
        foodTrigger = FindObjectOfType<FoodTrigger>();
    }

    public void Fire()
    {
        if (Level_5.bulletList.Count == 0 || Level_5.bulletList == null)
        {
            return;
        }

        Level_5.bulletList[bulletIndex].transform.position = fireTransform.position;

        Level_5.bulletList[bulletIndex].AddForce(power);

        foodTrigger.foodTriggeredList.Remove(Level_5.bulletList[bulletIndex]);

        Level_5.bulletList.RemoveAt(bulletIndex);

        // The index is checked after removal: with three bullets at index 0, one is removed, 0 is
        // below 1, so the next shot uses index 1; otherwise it wraps to 0.
        if (bulletIndex < Level_5.bulletList.Count - 1)
        {
            bulletIndex++;
        }
        else
        {
            bulletIndex = 0;
        }

        fireEffect.Play();

        GameManager.Instance.soundManager.Play(audioClip);

        transform.DOPunchPosition(Vector3.down, 0.2f, 10);
    }
}
