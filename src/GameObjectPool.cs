/*
 * Pool component holding a private list of game objects; its static Instance accessor looks for a
 * GameObjectPool in the scene and otherwise creates one on a new object named GameObjectPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : MonoBehaviour
{
    private List<GameObject> gameObjectPools = new List<GameObject>();
    private static GameObjectPool instance;

    static GameObjectPool Instance
    {
        get
        {
            if (instance)
            {
                return instance;
            }

            instance = FindObjectOfType<GameObjectPool>();

            if (instance)
            {
                return instance;
            }

            GameObject gameObject = new GameObject("GameObjectPool");
            return gameObject.AddComponent<GameObjectPool>();
        }
        set
        {
            instance = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
