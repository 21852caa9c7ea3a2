// Stand-in for the Unity engine, written for this project; not Unity's code.
// The components and assets the scripts use. There is no physics engine, renderer or audio:
// each keeps the values the scripts and the host set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component { public bool isTrigger; }
    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque;
        /// <summary>
        /// Returns the object's transform pose, whereas Unity returns the simulated wheel pose with
        /// suspension travel and spin.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }
    }

    /// <summary>No physics: velocity is a plain value that the host sets.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Light : Behaviour { }

    /// <summary>A clip with a length and no sound.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays its clip for the clip's length, or on and on when it loops; plays when its object wakes if playOnAwake.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        float time;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Stop() { isPlaying = false; }

        /// <summary>
        /// Time advances by the given seconds whatever the pitch, whereas in Unity pitch changes
        /// playback speed and so how soon a clip ends.
        /// </summary>
        internal void Advance(float seconds)
        {
            if (isPlaying && !loop && (time += seconds) >= clip.length) isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public enum WrapMode { Default = 0, Loop = 2 }

    /// <summary>Straight lines between its keys, clamped at the ends, or repeated after the last key with postWrapMode Loop.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode postWrapMode;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            float start = keys[0].time, end = keys[keys.Length - 1].time;
            if (postWrapMode == WrapMode.Loop && time > end) time = start + (time - start) % (end - start);
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped, whereas Unity's Texture2D keeps them as its width and
        /// height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The texture, rect and pivot are ignored, whereas Unity's sprite keeps them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Texture mainTexture;
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class CanvasGroup : Component { public float alpha = 1; }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/NAME.txt beside the build, or null.</summary>
        public static Object Load(string path)
        {
            string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!System.IO.File.Exists(file)) return null;
            return new TextAsset { name = path, text = System.IO.File.ReadAllText(file) };
        }
    }

    public enum SystemLanguage { English, Portuguese, Spanish }

    public static class Application
    {
        /// <summary>From LANG: pt is Portuguese, es Spanish, anything else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = System.Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("pt") ? SystemLanguage.Portuguese : lang.StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English;
            }
        }

        /// <summary>
        /// Only prints the URL instead of opening it as Unity does. Likewise, Quit prints and
        /// raises quitting but, unlike Unity, does not end the process.
        /// </summary>
        public static void OpenURL(string url) { System.Console.WriteLine("url opened: " + url); }
        public static event System.Action quitting;
        public static void Quit() { System.Console.WriteLine("quit"); quitting?.Invoke(); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, whereas Unity writes PlayerPrefs to disk.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input values that the host sets.</summary>
    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// An axis never set gives 0, whereas Unity throws for an axis name not defined in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }

    public enum ShadowQuality { Disable, HardOnly, All }
    public enum ShadowResolution { Low, Medium, High, VeryHigh }

    /// <summary>Three quality levels, one per graphics option; a level sets textures, anti-aliasing and shadows.</summary>
    public static class QualitySettings
    {
        internal const int defaultLevel = 2;
        static readonly int[] textureLimits = { 2, 1, 0 };
        static readonly int[] samples = { 0, 2, 4 };
        static readonly ShadowQuality[] shadowLevels = { ShadowQuality.Disable, ShadowQuality.HardOnly, ShadowQuality.All };
        static readonly ShadowResolution[] resolutions = { ShadowResolution.Low, ShadowResolution.Medium, ShadowResolution.High };
        static int level = defaultLevel;

        public static int masterTextureLimit, antiAliasing;
        public static ShadowQuality shadows;
        public static ShadowResolution shadowResolution;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index)
        {
            level = index;
            masterTextureLimit = textureLimits[index];
            antiAliasing = samples[index];
            shadows = shadowLevels[index];
            shadowResolution = resolutions[index];
        }
    }

    // The attributes the scripts carry; the inspector that reads them is not rebuilt.
    public class HeaderAttribute : System.Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : System.Attribute { }
    public class RangeAttribute : System.Attribute { public RangeAttribute(float min, float max) { } }
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }
    public class CreateAssetMenuAttribute : System.Attribute { public string fileName, menuName; public int order; }
}
