// Stand-in for Unity's rendering, animation and audio (UnityEngine): plain, nothing is drawn,
// animated or heard: cameras, renderers, materials, sprites, particles and animators only keep
// their settings, and each sound played is written to the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];

        public bool enabled = true;

        // A renderer always has a material: a blank one is made when the host gave none.
        public Material material
        {
            // Returns the stored material itself, so every caller shares and edits one object,
            // unlike Unity, whose getter copies the shared material into an instance owned by this
            // renderer on first access.
            get { if (mats.Length == 0) mats = new[] { new Material() }; return mats[0]; }
            set { if (mats.Length == 0) mats = new[] { value }; else mats[0] = value; }
        }

        public Material[] materials
        {
            get => (Material[])mats.Clone();
            set => mats = value == null ? new Material[0] : (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : default;
    }

    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed = 1f;
        public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        /// <summary>
        /// The body is empty in this stub, so no state change happens; Unity's Animator.Play
        /// switches the animator to the named state.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        internal AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? lengthSamples / (float)frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        float vol = 1f;
        bool playing;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume { get => vol; set => vol = Math.Clamp(value, 0f, 1f); }
        // Playing since Play() until Stop(); a disabled or inactive source is silent.
        public bool isPlaying => playing && Audible;

        bool Audible => enabled && gameObject.activeInHierarchy;

        public void Play()
        {
            if (!Audible || clip == null) return;
            playing = true;
            Debug.Log("play: " + clip.name);
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (!Audible || clip == null) return;
            Debug.Log("play: " + clip.name);
        }
    }
}
