/*
 * Schedules a recycle of its own game object as soon as it wakes, and lets callers replay a
 * particle system, taking the first child one when none is assigned.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    public ParticleSystem particle;
    public float destroyDelay = 3;
    public string poolTypeName = "烟雾";

    private void Awake()
    {
        if(!particle)particle = GetComponentInChildren<ParticleSystem>();
        DestroyMe();
    }

    /// <summary>
    /// 延迟销毁
    /// </summary>
    public void DestroyMe()
    {
        // Invoke runs Recycle by name after destroyDelay seconds, and each call queues a separate
        // Recycle.
        Invoke("Recycle",destroyDelay);
    }

    /// <summary>
    /// 回收对象
    /// </summary>
    private void Recycle()
    {
        GameFreamwork.ObjectPool.Recycle(gameObject, poolTypeName);
    }

    public void Play()
    {
        if (!particle) return;
        particle.Play();
    }
}
