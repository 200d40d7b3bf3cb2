/*
 * Static pool keyed by type name. Recycle parks objects under an inactive per-name holder beneath
 * a persistent root, and Create reuses the first parked child if there is one, otherwise
 * instantiates the prefab. Reused objects get Awake re-sent on leaving the pool and recycled ones
 * get OnDestroy sent on entering it, so pooled components can reinitialize and clean up. Clear
 * destroys every holder and forgets the names.
 */
namespace GameFreamwork {
	using UnityEngine;
	using System.Collections.Generic;
	using System;
	using UnityEngine.SceneManagement;

	public class ObjectPool : MonoBehaviour {

		static Dictionary<string, Transform> rootDict = new Dictionary<string, Transform>();
		static Transform _rootTransform;
		static Transform rootTransform {
			get {
				if (_rootTransform == null) {
					// Creating the root with an ObjectPool component runs its Awake, which hooks
					// scene unloads to Clear.
					_rootTransform = new GameObject("Object Pool", new System.Type[] { typeof(ObjectPool) }).transform;
					DontDestroyOnLoad(_rootTransform);
				}
				return _rootTransform;
			}
		}

		void Awake() {
			SceneManager.sceneUnloaded += (Scene _) => { Clear(); };
		}
		
		/// <summary>
		/// 创建组件
		/// </summary>
		public static T Create<T>(T obj, string typeName) where T : Component {
			if (rootDict.ContainsKey(typeName) && rootDict[typeName].childCount > 0) {
				var tran = rootDict[typeName].GetChild(0);
				tran.SetParent(null);
				// Reparenting to null reactivates the object, since it was inactive only through
				// its holder.
				tran.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
				
				return tran.GetComponent<T>();
			}
			return Instantiate<T>(obj);
		}

		public static T Create<T>(T obj, string typeName, Vector3 pos, Quaternion rot, Transform parent = null) where T : Component {
			if (rootDict.ContainsKey(typeName) && rootDict[typeName].childCount > 0) {
				var tran = rootDict[typeName].GetChild(0);
				tran.position = pos;
				tran.rotation = rot;
				tran.SetParent(parent);
				tran.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
				return tran.GetComponent<T>();
			}
			return Instantiate<T>(obj, pos, rot, parent);
		}

		public static GameObject Create(GameObject go,string typeName) {
			if (rootDict.ContainsKey(typeName) && rootDict[typeName].childCount>0) {
				var tran = rootDict[typeName].GetChild(0);
				tran.SetParent(null);
				
				
				tran.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
				return tran.gameObject;
			}
			return Instantiate<GameObject>(go);
		}

		public static void Recycle(GameObject go,string typeName) {
			try {
				if (!rootDict.ContainsKey(typeName)) {
					var dict = new GameObject(typeName);
					// An inactive holder hides every parked child without changing the child's own
					// active flag.
					dict.SetActive(false);
					dict.transform.SetParent(rootTransform);
					rootDict[typeName] = dict.transform;
				}

				go.SendMessage("OnDestroy", SendMessageOptions.DontRequireReceiver);
				go.transform.SetParent(rootDict[typeName]);
				

			} catch {
				// Any exception while parking falls back to destroying the object instead of
				// pooling it.
				Destroy(go);
				print(go.name + " 回收失败，已销毁");
			}
		}

		public static void Recycle(Component cpt,string typeName) {
			Recycle(cpt.gameObject, typeName);
		}

		public static void Clear() {
			
			foreach (Transform item in rootTransform) {
				Destroy(item.gameObject);
			}
			rootDict.Clear();
		}
	}
}
