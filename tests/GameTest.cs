// Each test starts from a fresh world: every object gone, the game's statics set up anew, and a
// persistent data folder of its own. The world is one a process, so the tests run one at a time.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        // One folder for the test process, emptied before each test: statics that keep its path stay right.
        protected static readonly string dataPath = Path.Combine(Path.GetTempPath(), "hole-game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            Directory.CreateDirectory(dataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
            Host.echo = false;
            Fresh();
        }

        // A new world in the same data folder, as when the game is started again: the game's static
        // lists and tables are emptied and its static references to objects dropped.
        protected static void Fresh()
        {
            Host.Reset();
            foreach (var type in typeof(GameFreamwork.GameManager).Assembly.GetTypes())
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsLiteral || type.ContainsGenericParameters) continue;
                    if (field.GetValue(null) is IList list) list.Clear();
                    else if (field.GetValue(null) is IDictionary table) table.Clear();
                    else if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
                }
        }

        // Starts the game in a scene of the build list (0 is the title).
        protected static void Start(int scene = 0) => Program.Start(scene);

        protected static T Find<T>(string name = null) where T : UnityEngine.Object =>
            UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(o => name == null || o.name == name);

        protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        protected static Demo.HoleCore.HoleController Hole => Demo.Levels.LevelManager.Instance.holeController;

        // The view the level camera follows the hole from, as the level last switched it.
        protected static Vector3 View => (Vector3)typeof(Demo.HoleCore.LevelCameraController)
            .GetField("posOffset", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Demo.Levels.LevelManager.Instance.levelCamera);

        protected static string Log => string.Join("\n", Host.log);

        protected static bool Run(params string[] commands) => commands.All(Program.Run);

        protected static int Plays(string clip) => Host.log.Count(l => l == "play: " + clip);

        // The pass panel is open and its sound played.
        protected static bool Passed => Find<UIPanel_Pass>() != null && Log.Contains("play: sound_过关");

        public void Dispose()
        {
            Host.Reset();
            if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        }
    }
}
