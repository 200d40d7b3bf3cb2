/*
 * Water skin that sets its sound and effect on touched food. The first growable food that has not
 * yet grown is made to grow, and then the water sinks and hides until WaterRise restores it.
 */
using Demo.Levels;
using DG.Tweening;
using UnityEngine;

public class Skin_Water : MonoBehaviour
{
    public DOTweenAnimation tweenAnimation;

    public AudioClip audioClip;

    public bool IsUsed { get; set; }

    public Effect effect;

    void OnTriggerEnter(Collider other)
    {
        Demo.HoleCore.Food food = other.GetComponent<Demo.HoleCore.Food>();
        if (food)
        {
            food.eatEffect = effect;
            food.audioClip = audioClip;
        }


        Food_CanGrowingFood foodCanGrowingFood = other.GetComponent<Food_CanGrowingFood>();

        if (foodCanGrowingFood && IsUsed == false && foodCanGrowingFood.IsGrow == false)
        {
            foodCanGrowingFood.GrowUp();
            tweenAnimation.transform.DOMoveY(-5, 1.0f);
            // Invoke finds the method by its string name, so renaming SetActiveFalese silently
            // breaks the one-second hide.
            Invoke("SetActiveFalese", 1);
            IsUsed = true;
        }
    }

    public void WaterRise()
    {
        gameObject.SetActive(true);
        IsUsed = false;
        tweenAnimation.DORestart();
    }

    private void SetActiveFalese()
    {
        gameObject.SetActive(false);
    }
}
