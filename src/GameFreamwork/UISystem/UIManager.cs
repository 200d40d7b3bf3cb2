/*
 * Persistent UI singleton that builds a screen-space canvas scaled from a 1920x1080 reference,
 * plus an event system if none exists, and caches module prefabs loaded from Resources by path. It
 * also keeps a focus chain of panels: each newly focused panel remembers the previous one, which
 * is paused, and unfocusing the top panel resumes the one beneath it.
 */
namespace GameFreamwork.UISystem {
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;

	public class UIManager : MonoBehaviour {
		
		public Dictionary<string, UIModule> moduleDict = new Dictionary<string, UIModule>();
		private static UIManager _instance;
		public GameObject uiCanvas;
		public static UIManager Instance {
			get {
				if (_instance != null) {
					return _instance;
				}
				_instance = FindObjectOfType<UIManager>();
				if (_instance != null) {
					return _instance;
				}
				var obj = new GameObject("UI Manager");
				// The new component's Awake, run by AddComponent, sets _instance.
				return obj.AddComponent<UIManager>();
			}
		}

		public UIPanel focusedPanel; 

		private void Awake() {
			if (_instance != null && _instance != this) {
				DestroyImmediate(gameObject);
				return;
			}
			Init();
			_instance = this;
			DontDestroyOnLoad(_instance);
		}

		private void OnDestroy() {
			if (_instance == this) _instance = null;
		}

		private void Init() {
			uiCanvas = new GameObject("UI Canvas");
			uiCanvas.transform.SetParent(transform);
			uiCanvas.AddComponent<RectTransform>();
			Canvas canvas = uiCanvas.AddComponent<Canvas>();
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = null;
			canvas.sortingLayerName = "UI";
			CanvasScaler scaler = uiCanvas.AddComponent<CanvasScaler>();
			scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
			scaler.referenceResolution = new Vector2(1920, 1080);
			uiCanvas.gameObject.AddComponent<GraphicRaycaster>();

			if (EventSystem.current == null) {
				// Adding StandaloneInputModule also adds the EventSystem it requires.
				new GameObject("Event System", new System.Type[] { typeof(StandaloneInputModule) }).transform.SetParent(transform);
			}
		}
		
 
		public T LoadModule<T>(string path) where T: UIModule{
			// A cached module that was destroyed compares equal to null and is instantiated again
			// under the same path.
			if (!moduleDict.ContainsKey(path) || moduleDict[path] == null) {
				T module = Instantiate<T>(Resources.Load<T>(path), uiCanvas.transform);
				
				moduleDict[path] = module;
				
				// Naming the instance by its path lets UIModule unload itself by name.
				module.name = path;
			}
			return (T)moduleDict[path];
		}

		public void UnloadModule(string path) {
			if (!moduleDict.ContainsKey(path)) {
				return;
			}
			if (moduleDict[path] != null) {
				Destroy(moduleDict[path].gameObject);
			}
			moduleDict.Remove(path);
		}

		public void UnloadAllModule() {
			List<string> removeList = new List<string>();
			// Keys are copied first because UnloadModule removes entries, which cannot happen
			// while enumerating the dictionary.
			foreach (var key in moduleDict) {
				removeList.Add(key.Key);
			}
				

			foreach (var path in removeList) {
				this.UnloadModule(path);
			}

		}

		public void FocusPanel(UIPanel panel) {
			if (focusedPanel == panel) return;
			if (focusedPanel != null) {
				focusedPanel.OnPause();
			}
			panel.previousPanel = focusedPanel;
			focusedPanel = panel;
			focusedPanel.OnResume();
		}

		public void UnfocusPanel(UIPanel panel) {
			if (focusedPanel != panel) {
				// Unfocusing a panel below the top splices it out of the chain: the top panel now
				// points past it.
				if (focusedPanel != null && focusedPanel.previousPanel == panel) focusedPanel.previousPanel = panel.previousPanel;
				return;
			}
			focusedPanel = panel.previousPanel;
			focusedPanel?.OnResume();
		}
	}
}
