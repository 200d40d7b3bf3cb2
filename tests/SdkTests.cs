/*
 * Checks that the SDK wrapper's ad and event calls reach Android Java statics, which the test host
 * records as log lines, and that the title's SDK object sets up the vibrator and vibrates on a
 * press only while vibration is enabled in the save data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SdkTests : GameTest
    {
        /// <summary>
        /// Prefix of each static Java call in Host.log; the method name and its arguments follow
        /// it.
        /// </summary>
        const string Sdk = "AndroidJavaClass com.unity3d.player.SDK.CallStatic ";

        [Fact]
        public void AdsAndCommitLogReachTheJavaSdk()
        {
            PelraNixSDK.PreloadVideoAd();
            PelraNixSDK.ShowVideoAd();
            PelraNixSDK.PreloadInterAd();
            PelraNixSDK.ShowInterAd();
            PelraNixSDK.CommitLog("open");
            // Event data is sent as JSON; with no data an empty object {} is sent.
            PelraNixSDK.CommitLog("pass", new Dictionary<string, object> { { "level", "第1关" }, { "time", 12 } });
            Assert.Equal(new[] {
                Sdk + "preloadVideoAd()", Sdk + "showVideoAd()", Sdk + "preloadInterAd()", Sdk + "showInterAd()",
                Sdk + "logTrackEvent(open, {})", Sdk + "logTrackEvent(pass, {\"level\":\"第1关\",\"time\":12})" }, Host.log);
        }

        [Fact]
        public void TitleSdkObjectVibratesOnPress()
        {
            Start();
            Run("wait 0.1");
            Assert.Contains("AndroidJavaClass com.game.util.UnityAndroidVibrator.CallStatic instance()", Log);
            Demo.Manager.SaveManager.SetVibrateSvaeData(false);
            Run("drag 0 0 0.1");
            // With vibration off, a press makes no vibrate call.
            Assert.DoesNotContain("VibrateForGivenDuration", Log);
            Demo.Manager.SaveManager.SetVibrateSvaeData(true);
            Run("drag 0 0 0.1");
            // A 10 ms vibration, then the next log line on its own line.
            Assert.Contains("AndroidJavaObject com.game.util.UnityAndroidVibrator.instance().Call VibrateForGivenDuration(10)\n震动", Log);
        }
    }
}
