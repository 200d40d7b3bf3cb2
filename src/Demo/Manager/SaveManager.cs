/*
 * Static settings store over PlayerPrefs: music, sound and vibration flags read as enabled when no
 * key is saved and are written back as 1 or 0. AddPlayTimes increments a counter whose missing key
 * reads as 0.
 */
namespace Demo.Manager {
	using UnityEngine;

	public static class SaveManager {
		
		public const string PLAY_TIMES = "times";
		public const string MUSIC = "music";
		public const string SOUND = "sound";
		public const string VIBRATE = "shake";

		public static float playTime;
		
		public static bool musicEnabled { get {
				return (PlayerPrefs.GetInt(MUSIC, 1) == 1);
			}  }

		public static bool soundEnable {
			get {
				return (PlayerPrefs.GetInt(SOUND, 1) == 1);
			}
		}
		public static bool vibrateEnable {
			get {
				return (PlayerPrefs.GetInt(VIBRATE, 1) == 1);
			}
		}

		public static void SetMusicSvaeData(bool value) {
			PlayerPrefs.SetInt(MUSIC, value ? 1 : 0);
		}

		public static void SetSoundSvaeData(bool value) {
			PlayerPrefs.SetInt(SOUND, value ? 1 : 0);
		}

		public static void SetVibrateSvaeData(bool value) {
			PlayerPrefs.SetInt(VIBRATE, value ? 1 : 0);
		}

		public static void AddPlayTimes() {
			// A first call stores 1, because GetInt returns 0 for an absent key.
			PlayerPrefs.SetInt(PLAY_TIMES, PlayerPrefs.GetInt(PLAY_TIMES) + 1);
		}
	}
}
