/*
 * Pool component holding a private list of game objects; its static Instance accessor looks for a
 * GameObjectPool in the scene and otherwise creates one on a new object named GameObjectPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : MonoBehaviour
{
    private List<GameObject> gameObjectPools = new List<GameObject>();

    static GameObjectPool Instance
    {
        get
        {
            if (Instance)
            {
                return Instance;
            }

            Instance = FindObjectOfType<GameObjectPool>();

            if (Instance)
            {
                return Instance;
            }

            GameObject gameObject = new GameObject("GameObjectPool");
            return gameObject.AddComponent<GameObjectPool>();
        }
        set
        {

        }
    }

    void Awake()
    {
        Instance = this;
    }
}
