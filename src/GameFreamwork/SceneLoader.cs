/*
 * Loads scenes behind optional transition prefabs from Resources, one load at a time. LoadScene
 * starts a coroutine that plays the transition's Enter and waits for it to finish. It then starts
 * a load or reuses a preloaded one, feeds progress to Execute each frame until done, and finally
 * plays Exit and waits again. PreloadScene starts a load held back from activation until a later
 * LoadScene by name releases it.
 */
namespace GameFreamwork {
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;
	using GameFreamwork.UISystem;

	public class SceneLoader : MonoBehaviour {
		/// <summary>
		/// Set for the whole coroutine; further LoadScene calls are ignored until it ends.
		/// </summary>
		private bool isLoading { get; set; }
		private const string PATH = "Prefabs/Scenes/Transitions";
		public Dictionary<string, AsyncOperation> sceneDict = new Dictionary<string, AsyncOperation>();
		public Dictionary<string, SceneTransition> transitionDict = new Dictionary<string, SceneTransition>();

		public void LoadScene(string transitionName, string sceneName = null, int sceneIndex = 0, LoadSceneMode loadSceneMode = LoadSceneMode.Single) {
			if (isLoading) {
				return;
			}
			// Valid indices run from 0 to count minus 1; with 3 scenes, 3 or -1 takes this branch.
			if (sceneIndex<0 || sceneIndex > SceneManager.sceneCountInBuildSettings - 1) {
				Debug.LogError("超出场景长度,返回第一个场景");
				LoadScene("UITransition_2");
				for (int i = 0; i < UIManager.Instance.uiCanvas.transform.childCount; i++) {
					Destroy(UIManager.Instance.uiCanvas.transform.GetChild(i).gameObject);
				}
				return;
			}
			StartCoroutine(ILoadScene(transitionName, sceneName, sceneIndex, loadSceneMode));

		}

		/// <summary>
		/// 按索引加载场景
		/// </summary>
		public void LoadScene(int sceneIndex) {
			SceneManager.LoadSceneAsync(sceneIndex);
		}

		/// <summary>
		/// 预加载场景
		/// </summary>
		public void PreloadScene(string sceneName , LoadSceneMode loadSceneMode = LoadSceneMode.Single) {
			var ao = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
			// A held load stops at progress 0.9 and never reports isDone until activation is
			// allowed.
			ao.allowSceneActivation = false;
			sceneDict[sceneName] = ao;
		}

		/// <summary>
		/// 加载场景
		/// </summary>
		/// <param name="transitionName">过渡名</param>
		/// <param name="sceneName">场景名</param>
		/// <param name="sceneIndex">索引</param>
		/// <param name="loadSceneMode">加载模式</param>
		private IEnumerator ILoadScene(string transitionName,string sceneName = null, int sceneIndex = 0 , LoadSceneMode loadSceneMode = LoadSceneMode.Single) {
			isLoading = true;
			var transition = GetTransition(transitionName);
			if (transition != null) {
				transition.Enter();
				yield return new WaitUntil(() => { return transition.isFinished; });
			}
			AsyncOperation ao = null;
			if (sceneName != null) {
				// A preloaded operation is removed from the dictionary and released, so each
				// preload is used once.
				if (sceneDict.ContainsKey(sceneName) && sceneDict[sceneName] != null) {
					ao = sceneDict[sceneName];
					sceneDict.Remove(sceneName);
					ao.allowSceneActivation = true;
					
				}else ao = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
			} else ao = SceneManager.LoadSceneAsync(sceneIndex, loadSceneMode);
			

			while (!ao.isDone) {
					transition?.Execute(ao.progress);
				yield return null;
			}

			if (transition != null) {
				transition.Exit();
				yield return new WaitUntil(() => { return transition.isFinished; });
			}
			isLoading = false;
		}

		private SceneTransition GetTransition(string name) {
			if (string.IsNullOrEmpty(name)) {
				return null;
			}
			if (!transitionDict.ContainsKey(name) || transitionDict[name] == null) {
				// Cached per name; an entry whose instance was destroyed compares equal to null
				// and is loaded again.
				transitionDict[name] = Instantiate(Resources.Load<SceneTransition>(PATH + "/" + name), transform);
			}
			return transitionDict[name];
		}
	}
}
