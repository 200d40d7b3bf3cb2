// The start: plays Unity's part. It builds the scenes and prefabs, reads typed commands from standard
// input, one a line, steps frames for them and prints one line of state after each.
using System;
using System.Globalization;
using System.Linq;
using Demo.HoleCore;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Start();
            Console.WriteLine(State());
            string line;
            while ((line = Console.ReadLine()) != null && Run(line)) Console.WriteLine(State());
        }

        public static void Start(int scene = 0)
        {
            Scenes.Register();
            Prefabs.Register();
            Host.Start(scene);
        }

        // Runs one typed command; false when the run should end.
        public static bool Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "click": Click(string.Join(" ", words.Skip(1))); break;
                case "drag": Drag(Number(1), Number(2), Number(3)); break;
                case "key" when Enum.TryParse<KeyCode>(words[1], true, out var key): Key(key); break;
                case "wait": Host.Run(Number(1)); break;
                case "quit": return false;
                default: Console.WriteLine("commands: click NAME, drag DX DY SECONDS, key NAME, wait SECONDS, quit"); break;
            }
            return !Host.quit;
        }

        // Presses the button as a pointer would: enter, click, exit; only an enabled button that no group blocks.
        public static bool Click(string name)
        {
            Host.Step(); // a press comes in a later frame than the command before it
            var button = UnityEngine.Object.FindObjectsOfType<Button>().LastOrDefault(b => b.name == name);
            if (button == null || !button.enabled || !button.interactable ||
                button.GetComponentsInParent<CanvasGroup>().Any(g => !g.interactable))
            {
                Console.WriteLine("no button to click: " + name);
                Host.Step();
                return false;
            }
            var data = new PointerEventData(EventSystem.current);
            try
            {
                foreach (var h in button.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
                button.onClick.Invoke();
                foreach (var h in button.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
            }
            catch (Exception e) { Debug.LogError(e); }
            Host.Step();
            return true;
        }

        // Holds the mouse down, moves it by dx, dy pixels, keeps it there, then lets go.
        public static void Drag(float dx, float dy, float seconds)
        {
            var start = new Vector3(960, 540, 0);
            Host.mousePosition = start;
            Host.mouseHeld = true;
            Host.Step();
            Host.mousePosition = start + new Vector3(dx, dy, 0);
            var data = new PointerEventData(EventSystem.current);
            try { foreach (var h in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IDragHandler>().ToList()) h.OnDrag(data); }
            catch (Exception e) { Debug.LogError(e); }
            Host.Run(seconds);
            Host.mouseHeld = false;
            Host.Step();
        }

        public static void Key(KeyCode key)
        {
            Host.keys.Add(key);
            Host.Step();
        }

        public static string State()
        {
            var hole = UnityEngine.Object.FindObjectOfType<HoleController>();
            var panels = UnityEngine.Object.FindObjectsOfType<UIModule>().Select(m => m.name);
            return string.Format(CultureInfo.InvariantCulture, "scene={0} time={1:0.##} hole={2} foods={3} panels=[{4}]",
                SceneManager.GetActiveScene().name, Time.timeScale,
                hole == null ? "none" : string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}) r={2:0.00}", hole.holeRig.position.x, hole.holeRig.position.z, hole.holeRadius),
                UnityEngine.Object.FindObjectsOfType<Food>().Length, string.Join(", ", panels));
        }
    }
}
