/*
 * A food menu subtype that adds no members of its own.
 */
using UnityEngine;

public class Food_FoodMenu_Smoke : Food_FoodMenu
{

}
