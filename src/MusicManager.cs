/*
 * Plays background music on the required AudioSource, with looping and an optional gradual stop.
 * Start restores the on/off switch from SaveManager. Every toggle is written back, so the saved
 * state follows the live one.
 */
using Demo.Manager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    private void Start()
    {
        // Runs in Start rather than Awake so the AudioSource is already cached. The flag is saved
        // again at the same time.
        SetMusciEnabled(SaveManager.musicEnabled);
    }
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// 设置背景音乐
    /// </summary>
    /// <param name="audioClip">音乐文件</param>
    /// <param name="isLoop">是否循环</param>
    public void PlayMusic(AudioClip audioClip, bool isLoop,bool playOnWake =true)
    {
        audioSource.clip = audioClip;
        audioSource.loop = isLoop;
        audioSource.playOnAwake = playOnWake;
        audioSource.Play();
    }
    /// <summary>
    /// 音乐渐变
    /// </summary>
    public void Stop(bool isTransition = true)
    {
        if (isTransition)
        {
            // The fade runs as a coroutine, so it lasts several frames instead of cutting off at
            // once.
            StartCoroutine(IEMusicTransition());
        }
        else
        {
            audioSource.Stop();
        }
    }
    /// <summary>
    /// 音乐播放开关
    /// </summary>
    public void SetMusciEnabled(bool enabale)
    {
        // Disabling the component silences it without losing the clip or its settings.
        audioSource.enabled = enabale;
        SaveManager.SetMusicSvaeData(enabale);//保存开关状态
    }
    /// <summary>
    /// 设置音量
    /// </summary>
    public void SetVolume(float volume)
    {
        audioSource.volume = volume;
    }
    /// <summary>
    /// Lowers the volume by 0.002 each frame and stops playback at zero. From a volume of 1 this
    /// takes about 500 frames. Afterwards it restores the starting volume, so the next PlayMusic
    /// call is heard at the old level.
    /// </summary>
    IEnumerator IEMusicTransition()
    {
        float volume = audioSource.volume;
        while (audioSource.volume>0)
        {
            audioSource.volume -= 0.002f;
            if (audioSource.volume <= 0) { audioSource.Stop(); }
            yield return null;
        }
        audioSource.volume = volume;
    }
}
