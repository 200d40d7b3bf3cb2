/*
 * A Food that, when fired, becomes impactable and is launched upward with random sideways jitter.
 */
using UnityEngine;
using Demo.HoleCore;

public class Food_Bullet : Food
{
    [Tooltip("爆发力")]
    public float expForce = 3000;
    [Tooltip("偏移量")]
    public Vector2 offset;


    public void AddForce(float power)
    {
        SetImpacted(true);
        // Vertical force is expForce times power, and X and Z are each drawn separately between
        // offset.x and offset.y.
        rig.AddForce(new Vector3(Random.Range(offset.x, offset.y), expForce * power, Random.Range(offset.x, offset.y)));
    }
}
