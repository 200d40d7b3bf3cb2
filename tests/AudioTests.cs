/*
 * Starts the title scene for real and checks the music and sound managers through their
 * AudioSource components and the host log. One test covers looping, fading and stopping of the
 * title music. The other covers how a sound volume reaches sources made before and after it is
 * set.
 */
using GameFreamwork;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AudioTests : GameTest
    {
        /// <summary>
        /// Each access looks the component up again on whichever manager GameManager.Instance holds
        /// at that moment.
        /// </summary>
        static AudioSource Music => GameManager.Instance.musicManager.GetComponent<AudioSource>();
        static AudioSource Sound => GameManager.Instance.soundManager.GetComponent<AudioSource>();

        [Fact]
        public void TitleMusicLoopsAndFadesOutOnStop()
        {
            Start();
            Run("wait 0.1");
            Assert.Contains("play: bgm_标题", Log);
            Assert.True(Music.loop && Music.isPlaying);
            GameManager.Instance.musicManager.SetVolume(0.5f);
            Assert.Equal(0.5f, Music.volume);
            GameManager.Instance.musicManager.Stop();
            // Two seconds after a plain Stop, the volume is only partway down from 0.5 (0.2 to
            // 0.35) and the music still plays. By about 5.1 s it has stopped, and the volume is
            // restored to the 0.5 set before.
            Run("wait 2");
            Assert.InRange(Music.volume, 0.2f, 0.35f);
            Assert.True(Music.isPlaying);
            Run("wait 3.1");
            Assert.False(Music.isPlaying);
            Assert.Equal(0.5f, Music.volume);
            GameManager.Instance.musicManager.PlayMusic(Music.clip, false);
            // With false there is no fade: playback ends at once, with no wait between the call
            // and the check.
            GameManager.Instance.musicManager.Stop(false);
            Assert.False(Music.isPlaying);
        }

        [Fact]
        public void SoundVolumeReachesEverySoundController()
        {
            Start();
            Run("wait 0.1");
            // A exists before SetVolume and B is made after it, so the volume must reach existing
            // controllers and later ones alike.
            var a = new GameObject("A", typeof(SoundController)).GetComponent<AudioSource>();
            GameManager.Instance.soundManager.SetVolume(0.4f);
            var b = new GameObject("B", typeof(SoundController)).GetComponent<AudioSource>();
            Assert.Equal(0.4f, Sound.volume);
            Assert.Equal(0.4f, a.volume);
            Assert.Equal(0.4f, b.volume);
        }
    }
}
