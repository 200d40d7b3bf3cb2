/*
 * Skin trigger that ignites objects carrying Food_CanFireFood and sets this skin's audio clip and
 * eat effect on every Food it touches.
 */
using Demo.Levels;
using UnityEngine;

public class Skin_Fire : MonoBehaviour
{
    public AudioClip audioClip;

    public Effect eatFoodEffect;

    void OnTriggerEnter(Collider other)
    {
        //燃点
        Food_CanFireFood fireFood = other.GetComponent<Food_CanFireFood>();
        if (fireFood)
        {
            fireFood.Fire();
        }

        //吃食物
        Demo.HoleCore.Food food = other.GetComponent<Demo.HoleCore.Food>();
        if (food)
        {
            food.audioClip = audioClip;
            food.eatEffect = eatFoodEffect;
        }
    }
}
