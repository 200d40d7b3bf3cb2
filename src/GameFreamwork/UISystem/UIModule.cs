/*
 * Base for UI modules: Awake gives each one its own override-sorted canvas at its layer order,
 * plus a raycaster. It also subscribes to scene unloads, so modules not marked to survive unload
 * themselves through UIManager by their object name. Helpers find a child by name and fetch or add
 * components.
 */
namespace GameFreamwork.UISystem {
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.SceneManagement;


	public abstract class UIModule : MonoBehaviour {

		public abstract int layer {get; }
		public abstract bool dontDestroyOnUnload { get; }

		public virtual void Awake() {
			Canvas canvas = gameObject.AddComponent<Canvas>();
			canvas.overrideSorting = true;
			canvas.sortingLayerName = "UI";
			canvas.sortingOrder = layer;
			this.gameObject.AddComponent<GraphicRaycaster>();
			SceneManager.sceneUnloaded += SceneManager_sceneUnloaded;

		}

		public virtual void OnDestroy() {
			SceneManager.sceneUnloaded -= SceneManager_sceneUnloaded;
		}

		public T GetOrAddComponent<T>() where T : Component {
			var comp = GetComponent<T>();
			if (comp == null) {
				comp = gameObject.AddComponent<T>();
			}
			return comp;
		}

		public T GetOrAddComponentInChildren<T>(string name) where T : Component {
			var go = FindChildGameObject(name);
			var comp = go.GetComponent<T>();
			if (comp == null) {
				comp = go.AddComponent<T>();
			}
			return comp;
		}

		public GameObject FindChildGameObject(string name) {
			// Searches the module itself too, skips inactive children, and returns the first match
			// in hierarchy order.
			var trans = GetComponentsInChildren<Transform>();
			foreach (var t in trans) {
				if (t.name == name) {
					return t.gameObject;
				}
			}
			Debug.LogError("找不到 " + name);
			return null;
		}
		
		private void SceneManager_sceneUnloaded(Scene arg0) {
			if (!dontDestroyOnUnload) {
				UIManager.Instance.UnloadModule(this.name);
			}

		}
	}
}
