/*
 * Saves an empty SaveData as plain JSON and as Triple DES encrypted Base64 text under dataPath,
 * reads both back, and checks that a missing file and an unparsable file each log their own
 * message for a new save.
 */
using System;
using System.IO;
using System.Text;
using GameFreamwork;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveDataTests : GameTest
    {
        [Fact]
        public void SavesPlainOrEncryptedJsonAndLoadsItBack()
        {
            SaveDataManager.Save("plain.sav", new SaveData());
            SaveDataManager.Save("secret.sav", new SaveData(), true);
            // An empty SaveData serialises to {}.
            Assert.Equal("{}", File.ReadAllText(Path.Combine(dataPath, "plain.sav")));
            var bytes = Convert.FromBase64String(File.ReadAllText(Path.Combine(dataPath, "secret.sav")));
            Assert.Equal("{}", Encoding.UTF8.GetString(TripleDESEncryption.Decrypt(bytes, "CHANGE_ME_SAVE_KEY")));
            // A wrong key gives null, not an exception.
            Assert.Null(TripleDESEncryption.Decrypt(bytes, "another key"));
            // Read from the files: neither the missing nor the broken file's message is logged.
            SaveDataManager.Load("plain.sav");
            // The encrypted file is loaded with the same flag it was saved with.
            SaveDataManager.Load("secret.sav", true);
            Assert.Empty(Host.log);
        }

        [Fact]
        public void MissingOrBrokenFileGivesANewSaveData()
        {
            SaveDataManager.Load("missing.sav");
            Assert.Contains("存档不存在，创建了新存档", Log);
            // Text that is not valid JSON takes the error path, not the missing-file path.
            File.WriteAllText(Path.Combine(dataPath, "broken.sav"), "{not json");
            SaveDataManager.Load("broken.sav");
            Assert.Contains("存档错误，创建新存档", Log);
        }
    }
}
