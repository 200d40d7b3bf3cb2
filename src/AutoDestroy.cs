/*
 * Destroys its own game object a configurable number of seconds after Start.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delay = 2f;

    private void Start()
    {
        DelayDestroy(delay);
    }

    public void DelayDestroy(float delay)
    {
        Destroy(gameObject,delay);
    }
}
