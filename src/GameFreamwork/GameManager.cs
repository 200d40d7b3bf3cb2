/*
 * Persistent singleton that builds child Scene Loader, Music, Sound and Vibrate managers on Awake
 * and starts the analytics session and SDK login in Start. Instance returns the existing one or
 * creates a new GameObject for it; Awake destroys any later duplicate, and OnDestroy ends the
 * session only for the live instance.
 */
namespace GameFreamwork {
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class GameManager : MonoBehaviour {
		private static GameManager _instance;

		public SceneLoader sceneLoader;
		public MusicManager musicManager;
		public SoundManager soundManager;
		public VibrateManager vibrateManager;
		

		public UserData sdkUserData;

		public static GameManager Instance {
			get {
				if (_instance != null) {
					return _instance;
				}
				_instance = FindObjectOfType<GameManager>();
				if (_instance != null) {
					return _instance;
				}
				var obj = new GameObject("Game Manager");
				// _instance is not set here; AddComponent runs the new component's Awake
				// immediately, and that assigns it.
				return obj.AddComponent<GameManager>();
			}
		}

		TDGAProfile profile;

		void Awake() {
			if (_instance != null && _instance != this) {
				DestroyImmediate(gameObject);
				return;
			}
			// Init runs before _instance is set, so the child managers exist by the time the
			// instance is reachable.
			Init();
			_instance = this;
			DontDestroyOnLoad(_instance);
		}

		private void OnDestroy() {
			if (_instance != this) return;
			TalkingDataGA.OnEnd();
			_instance = null;
		}

		private void Init() {
			sceneLoader = new GameObject("Scene Loader").AddComponent<SceneLoader>();
			sceneLoader.transform.SetParent(transform);
			musicManager = new GameObject("Music Manager").AddComponent<MusicManager>();
			musicManager.transform.SetParent(transform);
			soundManager = new GameObject("Sound Manager").AddComponent<SoundManager>();
			soundManager.transform.SetParent(transform);
			vibrateManager = new GameObject("Vibrate Manager").AddComponent<VibrateManager>();
			vibrateManager.transform.SetParent(transform);
		}

		void Start() {
			TalkingDataGA.BackgroundSessionEnabled ();
			TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "TalkingData");
			profile = TDGAProfile.SetProfile(TalkingDataGA.GetDeviceId());
			// Login failures are swallowed so startup continues.
			try {
				PelraNixSDK.Login();
			} catch {

			}
			
		}
	}
}
