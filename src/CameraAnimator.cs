/*
 * Plays the game-start camera move: StartGame runs a coroutine that flies the camera to 5 units
 * above the hole while turning it to face straight down, dives it to y -5, then loads the
 * UITransition_2 scene; destroying the object stops the sequence.
 */
using GameFreamwork;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraAnimator : MonoBehaviour
{
    public GameObject hole;

    public void StartGame()
    {
        StartCoroutine(IEStartGame());
    }

    IEnumerator IEStartGame()
    {
        transform.DOMove(new Vector3(hole.transform.position.x, hole.transform.position.y + 5, hole.transform.position.z), 2);
        transform.DORotate(new Vector3(90, 0, 0), 2, RotateMode.Fast);
        // Waits use real time, so the dive starts at 1.8 s and the scene load is requested at
        // about 2.8 s.
        yield return new WaitForSecondsRealtime(1.8f);
        transform.DOMoveY(-5, 2);
        yield return new WaitForSecondsRealtime(1.0f);
        GameManager.Instance.sceneLoader.LoadScene("UITransition_2", null, 1, LoadSceneMode.Single);
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

}
