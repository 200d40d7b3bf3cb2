/*
 * A Food subtype that only adds a reference to a skin object.
 */
using UnityEngine;
using DG.Tweening;
using Demo.HoleCore;

public class Food_Gravitation : Food
{
    public GameObject skin;
}
