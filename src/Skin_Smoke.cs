/*
 * Skin component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class Skin_Smoke : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
