// Stand-in for the TalkingData analytics SDK (TalkingDataGA, TDGAProfile): each call only writes a line to the log.
using System;
using UnityEngine;

public static class TalkingDataGA
{
    public static void BackgroundSessionEnabled() { Debug.Log("TalkingDataGA.BackgroundSessionEnabled()"); }

    public static void OnStart(string appId, string channelId) { Debug.Log("TalkingDataGA.OnStart(" + appId + ", " + channelId + ")"); }

    public static void OnEnd() { Debug.Log("TalkingDataGA.OnEnd()"); }

    // Stable per machine: an FNV-1a hash of the machine name (string.GetHashCode differs between runs).
    public static string GetDeviceId()
    {
        uint h = 2166136261;
        foreach (char c in Environment.MachineName) h = (h ^ c) * 16777619;
        string id = "device-" + h.ToString("x8");
        Debug.Log("TalkingDataGA.GetDeviceId() = " + id);
        return id;
    }
}

public class TDGAProfile
{
    public static TDGAProfile SetProfile(string profileId)
    {
        Debug.Log("TDGAProfile.SetProfile(" + profileId + ")");
        return new TDGAProfile();
    }
}
