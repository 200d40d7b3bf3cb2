// Stand-in for the vibration plugin (Vibration): only writes the request to the log.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds) { Debug.Log("Vibration.Vibrate(" + milliseconds + ")"); }
}
