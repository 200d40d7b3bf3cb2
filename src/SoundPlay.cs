/*
 * Plays one clip through the shared sound manager, optionally after a delay and optionally on a
 * repeating loop; disabling the object stops the sound manager.
 */
using GameFreamwork;
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    // 是否在开始时播放音效
    public bool playOnStart = true;
    // 音效剪辑
    public AudioClip soundClip;
    // 是否循环
    public bool loop;
    // 循环间隔
    public float loopInterval;
    // 音效播放延时
    public float delay = 0;

    float loopCounter = 0;

    bool canPlay = false;

    void Start()
    {
        if (playOnStart && !loop) Invoke("Play", delay);
    }


    void Update()
    {
        // The delay field itself is counted down, so looping only begins after the start delay has
        // passed.
        if ((delay -= Time.deltaTime) <= 0) canPlay = true;
        if (!canPlay) return;

        if (loop)
        {
            if ((loopCounter -= Time.deltaTime) <= 0) Play();
        }
    }

    void OnDisable()
    {
        if (soundClip == null) return;
        GameManager.Instance.soundManager.Stop();
    }

    void Play()
    {
        PlayAudio(soundClip);
        // The next loop fires after clip length plus interval: a 2 s clip with interval 1 replays
        // every 3 s.
        loopCounter = (soundClip ? soundClip.length : 0) + loopInterval;
    }

    void PlayAudio(AudioClip clip)
    {
        if (soundClip == null) return;

        GameManager.Instance.soundManager.Play(soundClip);
    }
}
