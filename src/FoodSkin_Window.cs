/*
 * Plays a sound and a tween on start, then on each physics step pushes every light Food inside its
 * trigger away from its own position.
 */
using UnityEngine;
using DG.Tweening;
using GameFreamwork;
using Demo.HoleCore;

public class FoodSkin_Window : MonoBehaviour
{
    public AudioClip audioClip;
    public DOTweenAnimation tweenAnimation;

    private void Start()
    {
        GameManager.Instance.soundManager.Play(audioClip);
        tweenAnimation.DOPlay();
    }

    private void OnTriggerStay(Collider other)
    {
        var food = other.GetComponent<Food>();
        if (food && food.rig.mass <= 10)
        {
            // The force grows with distance: a food of mass 10 or less that is 2 units away gets a
            // push of 64 along that offset.
            food.rig.AddForce((food.transform.position - transform.position) * 32);
        }
    }
}
