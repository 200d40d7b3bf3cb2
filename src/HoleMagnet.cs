/*
 * Tracks the rigidbodies whose colliders are inside its trigger. On every physics step it pulls
 * each one toward centerPoint and drives it hard downward once it is within eatRadius of eatPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using GameFreamwork;
using Demo.HoleCore;
using DG.Tweening;

public class HoleMagnet : MonoBehaviour
{
    public Transform centerPoint;
    public Transform eatPoint;
    public float magnetForce = 50;
    public float eatRadius = 0.5f;

    /// <summary>
    /// A rigidbody with several colliders is added once for each collider that enters and removed
    /// once for each exit.
    /// </summary>
    List<Rigidbody> attractedRigidbodyList = new List<Rigidbody>();

    private void FixedUpdate()
    {
        foreach (var item in attractedRigidbodyList)
        {
            // The pull scales with distance: at 2 units with magnetForce 50 and a 0.02 s fixed
            // step, the force is 50 × 2 × 0.02 = 2 per step.
            item.AddForce((centerPoint.position - item.position) * magnetForce * Time.fixedDeltaTime);
            if (Vector3.Distance(eatPoint.position, item.position) <= eatRadius)
            {
                item.AddForce(Vector3.down * 10000);
            }
        }
    }

    public void SetTransform(Vector3 position, float radius)
    {
        // Radius sets a uniform scale, so the trigger's size follows it.
        transform.localPosition = position;
        transform.localScale = Vector3.one * radius;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody != null)
        {
            attractedRigidbodyList.Add(other.attachedRigidbody);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody != null)
        {
            attractedRigidbodyList.Remove(other.attachedRigidbody);
        }
    }
}
