/*
 * Calls a Java plugin for Android vibration. Awake fetches a shared plugin instance into a static
 * field, and every public method does nothing while that field is null. Update gives a 10 ms
 * vibration on each left click or touch when the saved vibrate setting is on.
 */
using Demo.Manager;
using UnityEngine;

/// <summary>
/// 安卓震动
/// </summary>
public class UnityVibrator : MonoBehaviour
{
    static AndroidJavaObject plugin;

    private void Awake()
    {
        // The using block disposes the class handle. Only the returned instance is kept in the
        // static field.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.game.util.UnityAndroidVibrator"))
            plugin = jc.CallStatic<AndroidJavaObject>("instance");
    }

    private void Update()
    {
        // GetMouseButtonDown(0) also fires for the first touch on mobile.
        if (Input.GetMouseButtonDown(0) && SaveManager.vibrateEnable)
        {
            VibrateForGivenDuration(10);
            print("震动");
        }
    }

    public void VibrateCustom()
    {
        if (plugin != null)
            plugin.Call<long>("CustomVibrate", new long[] { 0, 5, 10, 5 });
    }

    public void VibrateForGivenDuration(int DurationInMilliseconds)
    {
        if (plugin != null)
            plugin.Call("VibrateForGivenDuration", DurationInMilliseconds);
    }

    public void StopVibrate()
    {
        if (plugin != null)
            plugin.Call("StopVibrate");
    }

    public void CustomVibrate(long[] Pattern)
    {
        if (plugin != null)
            plugin.Call<long>("CustomVibrate", Pattern);
    }

}
