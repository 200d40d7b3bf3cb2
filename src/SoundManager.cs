/*
 * Plays one-shot sound effects on the required AudioSource and owns the effects volume and its
 * change event. Start restores the on/off switch from SaveManager, and each toggle is saved back.
 * SetVolume updates the local source, records the value and notifies listeners such as
 * SoundController.
 */
using Demo.Manager;
using System;
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    private AudioSource audioSource;
    public float volume{private set; get;}
    public Action<float> OnVolumeChanged;
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        SetSoundEnabled(SaveManager.soundEnable);
    }
    /// <summary>
    /// 音效开关
    /// </summary>
    public void SetSoundEnabled(bool enabale)
    {
        // A disabled AudioSource plays nothing, so Play becomes silent without any extra check.
        audioSource.enabled = enabale;
        SaveManager.SetSoundSvaeData(enabale);//保存开关状态
    }
    /// <summary>
    /// 设置音量
    /// </summary>
    public void SetVolume( float volume)
    {
        audioSource.volume = volume;
        this.volume = volume;
        // The null-conditional call means no listeners is not an error.
        OnVolumeChanged?.Invoke(volume);
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    public void Play(AudioClip clip)
    {
        // Unity's bool conversion also rejects destroyed clips, not just null ones.
        if (!clip) { return; }
        // PlayOneShot lets effects overlap instead of replacing the current clip.
        audioSource.PlayOneShot(clip);
    }
    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        audioSource.Stop();
    }
}
