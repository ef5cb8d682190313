// Stand-in for the Unity engine's rendering, media and immediate-mode GUI types (nothing is drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Shader : Object
    {
        private static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        // No shader files exist: each name gives one shared Shader of that name.
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public partial class Material : Object
    {
        public Shader shader;
        internal Renderer owner;
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color v) ? v : default;
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture v) ? v : null;
    }

    public partial class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    // Pixels are stored row by row from the bottom (index y * width + x), 8 bits per channel;
    // RGB24 has no alpha channel (alpha reads 1).
    public partial class Texture2D : Texture
    {
        private Color[] pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Store(default);
        }

        private Color Store(Color c)
        {
            float q(float v) => (float)Math.Round(Math.Clamp(v, 0f, 1f) * 255f) / 255f;
            return new Color(q(c.r), q(c.g), q(c.b), format == TextureFormat.RGB24 ? 1f : q(c.a));
        }

        // Coordinates outside the texture repeat, as with Unity's default wrap mode (Repeat).
        public Color GetPixel(int x, int y) => pixels[Wrap(y, height) * width + Wrap(x, width)];

        static int Wrap(int i, int size) => ((i % size) + size) % size;

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = Store(color);
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels: array size does not match the texture");
            for (int i = 0; i < colors.Length; i++) pixels[i] = Store(colors[i]);
        }

        // Bilinear sample at normalized (u, v): texel i lies at u = i / width, so (0, 0) is exactly the
        // bottom-left texel; past the edge the texture repeats.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width, y = v * height;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.LerpUnclamped(a, b, fy);
        }

        public void Apply() { }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        // Nothing reads a sprite's pivot, so it is not kept.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect };
    }

    public partial class Mesh : Object
    {
        public int subMeshCount = 1;
    }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh;
        // Meshes are never edited here, so the per-filter copy the engine makes is not needed.
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public int sortingOrder;
        [SerializeField] private Material[] materialArray = new Material[0];

        // Reading and writing both copy the array, so edits apply only once assigned back.
        public Material[] sharedMaterials
        {
            get => (Material[])materialArray.Clone();
            set => materialArray = value == null ? new Material[0] : (Material[])value.Clone();
        }

        public Material sharedMaterial
        {
            get => materialArray.Length > 0 ? materialArray[0] : null;
            set
            {
                if (materialArray.Length == 0) materialArray = new Material[1];
                materialArray[0] = value;
            }
        }

        // First read replaces the first slot with this renderer's own copy of the material.
        public Material material
        {
            get
            {
                Material m = sharedMaterial;
                if (m == null || ReferenceEquals(m.owner, this)) return m;
                m = new Material(m) { name = m.name + " (Instance)", owner = this };
                materialArray[0] = m;
                return m;
            }
            set => sharedMaterial = value;
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    // Records what was asked of it; no state machine runs.
    public partial class Animator : Behaviour
    {
        public string LastTrigger { get; private set; }
        public string LastState { get; private set; }
        public void SetTrigger(string name) { LastTrigger = name; }
        public void Play(string stateName) { LastState = stateName; }
    }

    // No particles are simulated: it is alive while playing.
    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        // Plays whenever its object becomes active, as Unity's default (play on awake) does.
        void OnEnable() { Play(); }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
        public bool IsAlive(bool withChildren) => isPlaying;
    }

    // No audio device: plays until stopped.
    public partial class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public float panStereo;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static partial class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        static GUI() { Host.OnReset += () => { color = Color.white; depth = 0; }; }

        // True when the host's pending click (GUI coordinates) lies inside the rect.
        public static bool Button(Rect position, string text) =>
            Host.PendingClick.HasValue && position.Contains(Host.PendingClick.Value);

        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static partial class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.Rendering
{
    // Named by OutLineMake's using directive; nothing from here is used.
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Video
{
    // Keeps the settings and the play state; no file is opened or decoded.
    public partial class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        readonly HashSet<ushort> mutedTracks = new HashSet<ushort>();

        public void SetDirectAudioMute(ushort trackIndex, bool mute)
        {
            if (mute) mutedTracks.Add(trackIndex); else mutedTracks.Remove(trackIndex);
        }

        public bool GetDirectAudioMute(ushort trackIndex) { return mutedTracks.Contains(trackIndex); }

        public string url;
        public bool isLooping;
        public float playbackSpeed = 1f;
        public Texture texture => null;
        public uint width => 0;
        public uint height => 0;
        public long frame => 0;
        public ulong frameCount => 0;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isPrepared { get; private set; }

        public void Play() { isPlaying = isPrepared = true; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Stop() { isPlaying = isPaused = isPrepared = false; }
    }
}
