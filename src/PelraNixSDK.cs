/*
 * A static bridge to the Android Java class com.unity3d.player.SDK. Each method calls a matching
 * static Java method, and CommitLog turns its parameter dictionary into a JSON object string
 * before sending it with the event name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public static class PelraNixSDK
{
    private const string sdkClass = "com.unity3d.player.SDK";
    /// <summary>
    /// Created in the static initializer, so the Java class is looked up on first use of any
    /// member.
    /// </summary>
    private static AndroidJavaClass jc = new AndroidJavaClass(sdkClass);

    public static void Login()
    {
        jc.CallStatic("login");
    }
    public static void PreloadVideoAd()
    {
        jc.CallStatic("preloadVideoAd");
    }
    public static void ShowVideoAd()
    {
        jc.CallStatic("showVideoAd");
    }
    public static void PreloadInterAd()
    {
        jc.CallStatic("preloadInterAd");
    }
    public static void ShowInterAd()
    {
        jc.CallStatic("showInterAd");
    }

    public static void CommitLog(string eventName, Dictionary<string, object> eventParams = null)
    {
        string ConvertParamValue(object value)
        {
            if (value is string)
            {
                // Strings are wrapped in quotes as they are, while other values are written
                // without quotes.
                return string.Format("\"{0}\"", value);
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            // Invariant culture keeps the decimal point, so 1.5 stays 1.5 rather than 1,5.
            return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        string jsonStr;
        if (eventParams == null || eventParams.Count == 0)
        {
            // Null or empty parameters send an empty JSON object.
            jsonStr = "{}";
        }
        else
        {
            StringBuilder jsonStrBuilder = new StringBuilder("{");
            foreach (var kvp in eventParams)
            {
                jsonStrBuilder.Append(string.Format("\"{0}\":{1}", kvp.Key, ConvertParamValue(kvp.Value)));
                jsonStrBuilder.Append(",");
            }
            // Drops the trailing comma, so a map of level 3 and mode "easy" yields
            // {"level":3,"mode":"easy"}.
            jsonStrBuilder.Remove(jsonStrBuilder.Length - 1, 1);
            jsonStrBuilder.Append("}");
            jsonStr = jsonStrBuilder.ToString();
        }
        jc.CallStatic("logTrackEvent", eventName, jsonStr);
    }
}
