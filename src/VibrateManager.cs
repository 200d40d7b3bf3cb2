/*
 * Applies the saved vibrate setting on Start by writing it back to SaveManager.
 */
using Demo.Manager;
using UnityEngine;

public class VibrateManager : MonoBehaviour
{
    private void Start()
    {
        SetViberateEnable(SaveManager.vibrateEnable);
    }
    public void SetViberateEnable(bool value)
    {
        SaveManager.SetVibrateSvaeData(value);
    }

}
