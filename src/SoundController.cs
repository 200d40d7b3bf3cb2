/*
 * Keeps this object's AudioSource volume in step with the shared SoundManager volume through its
 * change event.
 */
using GameFreamwork;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Subscribes first, then applies the current volume at once. The source matches even if no
        // change event ever fires.
        GameManager.Instance.soundManager.OnVolumeChanged += OnVolumeChanged;
        OnVolumeChanged(GameManager.Instance.soundManager.volume);
    }

    private void OnDestroy()
    {
        // Unsubscribes so the event does not call into a destroyed component.
        GameManager.Instance.soundManager.OnVolumeChanged -= OnVolumeChanged;
    }

    private void OnVolumeChanged(float volume)
    {
        audioSource.volume = volume;
    }
}
