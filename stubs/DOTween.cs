// Stand-in for DOTween (DG.Tweening): the Transform shortcut tweens and the DOTweenAnimation component.
// Tweens run on scaled game time (Time.deltaTime), a DOTweenAnimation with isIndependentUpdate on unscaled time;
// they ease with OutQuad, DOTween's default; punches are not eased.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only Fast exists here, and DORotate ignores its mode argument, interpolating straight from
    /// the current rotation. DOTween also offers FastBeyond360, WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast }

    /// <summary>
    /// This is empty, unlike DOTween's Tweener. The object a shortcut returns is not tied to its
    /// coroutine, so once started a tween cannot be killed, paused, re-eased or given callbacks.
    /// </summary>
    public class Tweener { }

    // Hidden host of every shortcut tween's coroutine.
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner runner;

        internal static Tweener Run(Transform target, float duration, bool eased, Func<Action<float>> begin)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            runner.StartCoroutine(Play(target, duration, eased, begin));
            return new Tweener();
        }

        // Starts on the next frame: reads the start value then, and applies progress 0..1 each frame after.
        static IEnumerator Play(Transform target, float duration, bool eased, Func<Action<float>> begin)
        {
            yield return null;
            if (target == null) yield break;
            Action<float> apply = begin();
            float elapsed = 0;
            while (true)
            {
                elapsed += Time.deltaTime;
                float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
                apply(eased ? OutQuad(p) : p);
                if (p >= 1) yield break;
                yield return null;
                if (target == null) yield break;
            }
        }

        internal static float OutQuad(float p) => p * (2 - p);

        // Offset factor of a punch: a zigzag through n = vibrato points at p = i/n, alternately +(1 - i/n) and
        // -(1 - i/n), from 0 at p = 0 back to exactly 0 at p = 1.
        internal static float Punch(float p, int vibrato)
        {
            int n = Math.Max(vibrato, 2);
            if (p >= 1) return 0;
            float s = p * n;
            int i = (int)s;
            return Swing(i, n) + (Swing(i + 1, n) - Swing(i, n)) * (s - i);
        }

        static float Swing(int i, int n) => i <= 0 || i >= n ? 0 : (i % 2 == 1 ? 1 : -1) * (1 - (float)i / n);

        // Shortest signed difference between two angles in degrees.
        internal static float DeltaAngle(float from, float to)
        {
            float d = Mathf.Repeat(to - from, 360);
            return d > 180 ? d - 360 : d;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            DOTweenRunner.Run(t, duration, true, () =>
            {
                Vector3 from = t.position;
                return p => t.position = from + (end - from) * p;
            });

        public static Tweener DOMoveY(this Transform t, float endY, float duration) =>
            DOTweenRunner.Run(t, duration, true, () =>
            {
                float from = t.position.y;
                return p => { Vector3 v = t.position; v.y = from + (endY - from) * p; t.position = v; };
            });

        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTweenRunner.Run(t, duration, true, () =>
            {
                Quaternion from = t.rotation;
                Quaternion to = Quaternion.Euler(end);
                return p => t.rotation = Quaternion.Lerp(from, to, p);
            });

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTweenRunner.Run(t, duration, true, () =>
            {
                Vector3 from = t.localScale;
                return p => t.localScale = from + (end - from) * p;
            });

        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10) =>
            DOTweenRunner.Run(t, duration, false, () =>
            {
                Vector3 from = t.localPosition;
                return p => t.localPosition = from + punch * DOTweenRunner.Punch(p, vibrato);
            });

        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10) =>
            DOTweenRunner.Run(t, duration, false, () =>
            {
                Vector3 from = t.localEulerAngles;
                return p => t.localEulerAngles = from + punch * DOTweenRunner.Punch(p, vibrato);
            });

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10) =>
            DOTweenRunner.Run(t, duration, false, () =>
            {
                Vector3 from = t.localScale;
                return p => t.localScale = from + punch * DOTweenRunner.Punch(p, vibrato);
            });
    }

    /// <summary>
    /// There are three types here against DOTween's many. A DOTweenAnimation here also has no
    /// loops, delay or ease setting: it plays once with OutQuad.
    /// </summary>
    public enum DOTweenAnimationType { LocalMove, Rotate, Scale }

    // A tween set up on a component (by the scene builder), driven from its own Update.
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1;
        public bool autoPlay = true;
        public bool isIndependentUpdate; // runs on unscaled time, ignoring Time.timeScale

        bool captured, playing, paused;
        float elapsed;
        Vector3 start;

        public bool IsPlaying => playing && !paused;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        public void DOPlay()
        {
            if (!captured) Capture();
            playing = true;
            paused = false;
        }

        public void DOPause() { paused = true; }

        public void DORestart()
        {
            if (!captured) Capture();
            elapsed = 0;
            Apply(0);
            playing = true;
            paused = false;
        }

        void Capture()
        {
            captured = true;
            switch (animationType)
            {
                case DOTweenAnimationType.LocalMove: start = transform.localPosition; break;
                case DOTweenAnimationType.Rotate: start = transform.eulerAngles; break;
                case DOTweenAnimationType.Scale: start = transform.localScale; break;
            }
        }

        void Update()
        {
            if (!playing || paused) return;
            elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
            Apply(DOTweenRunner.OutQuad(p));
            if (p >= 1) playing = false;
        }

        void Apply(float p)
        {
            switch (animationType)
            {
                case DOTweenAnimationType.LocalMove: transform.localPosition = start + (endValueV3 - start) * p; break;
                case DOTweenAnimationType.Scale: transform.localScale = start + (endValueV3 - start) * p; break;
                case DOTweenAnimationType.Rotate:
                    // Rotations take the short way per axis.
                    Vector3 d = new Vector3(DOTweenRunner.DeltaAngle(start.x, endValueV3.x),
                        DOTweenRunner.DeltaAngle(start.y, endValueV3.y), DOTweenRunner.DeltaAngle(start.z, endValueV3.z));
                    transform.eulerAngles = start + d * p;
                    break;
            }
        }
    }
}
