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
        var temp = other.GetComponent<Food>();
        if (temp && temp.rig.mass <= 10)
        {
            temp.rig.AddForce((temp.transform.position - transform.position) * 32);
        }
    }
}
