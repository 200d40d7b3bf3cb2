/*
 * Skin trigger that sets this skin's audio clip and eat effect on every Food it touches, and
 * charges any object carrying Food_CanChargeFood.
 */
using Demo.HoleCore;
using UnityEngine;

public class Skin_Electric : MonoBehaviour
{
    public AudioClip audioClip;

    public Effect eatFoodEffect;

    void OnTriggerEnter(Collider other)
    {
        //吃食物
        Food food = other.GetComponent<Food>();
        if (food)
        {
            food.audioClip = audioClip;
            food.eatEffect = eatFoodEffect;
        }

        //充电
        Food_CanChargeFood canChargeFood = other.GetComponent<Food_CanChargeFood>();
        if (canChargeFood)
        {
            canChargeFood.Charge();
        }
    }
}
