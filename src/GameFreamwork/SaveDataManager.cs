/*
 * Saves and loads SaveData as JSON files under the persistent data path, optionally stored as
 * Base64 of TripleDES-encrypted UTF-8 with a fixed key. Load returns a fresh SaveData when the
 * file is missing or cannot be parsed or decrypted.
 */
namespace GameFreamwork {
	using UnityEngine;
	using System.Text;
	using System.IO;
	using System.Security.Cryptography;
	using System;

	public static class SaveDataManager  {

		private static string savePath = Application.persistentDataPath;
		private const string KEY = "CHANGE_ME_SAVE_KEY";

		public static SaveData Load(string fileName,bool descrypt = false ) {
			string path = Path.Combine(savePath, fileName);
			SaveData saveData;
			if (File.Exists(path)) {
				var dataJson = File.ReadAllText(path);
				try {
					// Decryption runs inside the try, so a Base64 or cipher error also yields a
					// new SaveData.
					saveData = JsonUtility.FromJson<SaveData>(descrypt ? Decrypt(dataJson) : dataJson);
				} catch {
					Debug.Log("存档错误，创建新存档");
					saveData = new SaveData();
				}
			} else {
				Debug.Log("存档不存在，创建了新存档");
				return new SaveData();
			}
			return saveData;
		}

		public static void Save(string fileName, SaveData saveData ,bool encrypt = false) {
			string jsonData = JsonUtility.ToJson(saveData );
			// The encrypt flag must match descrypt on Load; a mismatched file fails to parse and
			// Load returns a new SaveData.
			File.WriteAllText(Path.Combine(savePath , fileName), encrypt ? Encrypt(jsonData) : jsonData );
		}

		private static string Decrypt(string data) {

			var des3Bytes = Convert.FromBase64String(data);

			var desBytes = TripleDESEncryption.Decrypt(des3Bytes, KEY);

			return Encoding.UTF8.GetString(desBytes);
		}

		private static string Encrypt(string data ) {

			var des3Bytes = TripleDESEncryption.Encrypt(Encoding.UTF8.GetBytes(data), KEY);

			return Convert.ToBase64String(des3Bytes);
		}

		
	}
}
