/*
 * Empty data container that JsonUtility serializes for SaveDataManager.
 */
namespace GameFreamwork {
	using UnityEngine;

	public class SaveData {
		
		public SaveData() {
			Init();
		}

		public void Init() {
		
		}
	}
}
