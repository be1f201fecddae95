// Stand-in for Unity's built-in components and assets. Nothing is drawn or heard: a renderer keeps
// its colour, sprite and sort order, an animator its parameters and state, an audio source its play state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, whose Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; mainTexture = source.mainTexture;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get; set; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
        Vector2[] geometry;
        ushort[] geometryTriangles;

        // The sprite's own mesh in place of its quad (vertices in pixels from the rectangle's corner).
        public void OverrideGeometry(Vector2[] vertices, ushort[] triangles)
        {
            geometry = Array.ConvertAll(vertices, v => new Vector2((v.x - pivot.x * rect.width) / pixelsPerUnit, (v.y - pivot.y * rect.height) / pixelsPerUnit));
            geometryTriangles = triangles;
        }

        // A sprite is a quad of its rectangle, in units around the pivot, unless its geometry is overridden.
        public Vector2[] vertices
        {
            get
            {
                if (geometry != null) return (Vector2[])geometry.Clone();
                float w = rect.width / pixelsPerUnit, h = rect.height / pixelsPerUnit;
                float x0 = -pivot.x * w, y0 = -pivot.y * h;
                return new[] { new Vector2(x0, y0), new Vector2(x0, y0 + h), new Vector2(x0 + w, y0 + h), new Vector2(x0 + w, y0) };
            }
        }
        public ushort[] triangles { get { return geometryTriangles != null ? (ushort[])geometryTriangles.Clone() : new ushort[] { 0, 1, 2, 2, 3, 0 }; } }
        public Vector2[] uv
        {
            get
            {
                float w = rect.width / pixelsPerUnit, h = rect.height / pixelsPerUnit;
                return Array.ConvertAll(vertices, v => new Vector2(v.x / w + pivot.x, v.y / h + pivot.y));
            }
        }
        public Bounds bounds
        {
            get
            {
                Vector2[] v = vertices;
                Bounds b = new Bounds((Vector3)v[0], Vector3.zero);
                foreach (Vector2 p in v) b.Encapsulate((Vector3)p);
                return b;
            }
        }
    }

    public class Font : Object { }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; }
        public string text { get { return content; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
        public override string ToString() { return content; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
        public Material material
        {
            get
            {
                if (!instanced) { shared = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" }; instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        /// <summary>
        /// One material only: the getter returns a one-element array and the setter keeps just the
        /// first entry, unlike Unity, where a renderer has one material per submesh.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
        public Material[] sharedMaterials { get { return new[] { shared }; } set { if (value.Length > 0) sharedMaterial = value[0]; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Needs no camera, unlike Unity, where isVisible means some camera currently sees the
        /// renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// A box on the transform's position sized by its lossy scale, unlike Unity, whose
        /// Renderer.bounds encloses the rendered geometry in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
    }

    public sealed class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// A paused system counts as stopped here, unlike Unity, where Pause leaves isStopped
        /// false.
        /// </summary>
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { Stop(); }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
    }

    // Keeps its parameters and the state last played.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public string currentState { get; private set; } = "";
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        /// <summary>
        /// A trigger stays set until ResetTrigger, unlike Unity, where the transition that consumes
        /// it clears it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void Rebind() { parameters.Clear(); currentState = ""; }
    }

    public sealed class Animation : Behaviour
    {
        public string playing { get; private set; }
        /// <summary>
        /// Stays playing until Stop, and Play always returns true, unlike Unity, where playback
        /// ends with the clip and Play returns false when there is nothing to play.
        /// </summary>
        public bool isPlaying { get { return playing != null; } }
        public bool Play() { playing = ""; return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public int playCount { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, even for a clip that does not loop, unlike
        /// Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; isPaused = false; playCount++; }
        public void PlayOneShot(AudioClip clip) { playCount++; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { playCount++; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; }
        public float depth { get; set; }
        /// <summary>
        /// Follows Screen and cannot be set, unlike Unity, where a camera's aspect can be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(v.z);
            if (h == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, v.z);
            return new Vector3((v.x / (h * aspect) + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 v = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                Vector3 o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(o, transform.forward);
            }
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable, with fixed defaults, unlike Unity, where Screen.width and Screen.height are
        /// read-only and report the real screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
        public static float dpi { get { return 420f; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class GUIUtility
    {
        public static int hotControl { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; set; }
    }

    // Keeps its exposed parameters.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Every name is stored and true is returned, unlike Unity, which returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
