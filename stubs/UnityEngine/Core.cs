// Stand-in for the Unity engine's runtime services and built-in parts: time, saved preferences,
// the application and its levels, input, debug log, audio, animator, renderer, camera, text, gizmos
// (no drawing) and sphere colliders with raycasts. Plain versions, so the scripts run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    /// <summary>Saved preferences, kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept only in this dictionary for the life of the process, and Save does
        /// nothing, unlike Unity, which stores them on the device between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android }

    /// <summary>A desktop player, not Android. Loading a level empties the scene (no scenes are written).</summary>
    public static class Application
    {
        internal static int level;
        internal static string levelName = "0";

        /// <summary>
        /// This stub always returns LinuxPlayer, so branches for Android never run here, unlike
        /// Unity, which reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return "com.DefaultCompany.game"; } }
        public static int loadedLevel { get { return level; } }
        public static string loadedLevelName { get { return levelName; } }

        public static void OpenURL(string url) { EngineLoop.OpenedURL = url; }
        public static void Quit() { EngineLoop.QuitRequested = true; }

        public static void LoadLevel(int index) { Load(index, index.ToString()); }
        public static void LoadLevel(string name) { Load(int.TryParse(name, out int i) ? i : -1, name); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineLoop.LoadAsync(index); }

        static void Load(int index, string name)
        {
            // The scene is emptied at once, unlike Unity, which switches levels only after the
            // current frame ends.
            EngineLoop.ClearScene();
            level = index;
            levelName = name;
        }
    }

    /// <summary>A level loading in the background: 0.9 a frame after it starts, loaded the frame after.</summary>
    public class AsyncOperation
    {
        readonly int level;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal AsyncOperation(int level) { this.level = level; }

        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = 0.9f;
                return;
            }
            EngineLoop.Loaded(this);
            Application.LoadLevel(level);
            progress = 1f;
            isDone = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineLoop.keys.Contains(key); }
        /// <summary>
        /// This is true in the same frame as GetKeyDown, unlike Unity, which reports key-up on the
        /// later frame when the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return EngineLoop.keys.Contains(key); }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        bool paused;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// The source stays playing until Stop or Pause, unlike Unity, where isPlaying turns false
        /// when a clip that does not loop reaches its end.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        string state;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return weights.TryGetValue(layerIndex, out float w) ? w : 0f; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color { get; set; } = Color.white;
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        Material own;
        /// <summary>
        /// A new white material is made on first read and then kept, unlike Unity, which hands back
        /// a copy of the renderer's shared material.
        /// </summary>
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return EngineLoop.Behaviours().OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera"); }
        }
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    /// <summary>Editor drawing; nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>A sphere of radius about its object.</summary>
    public class Collider : Component
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest collider the ray meets within maxDistance (one it starts inside is not met).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject go in EngineLoop.AllObjects().Where(g => g.activeInHierarchy))
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    Vector3 oc = c.transform.position - origin;
                    float along = Vector3.Dot(oc, d);
                    float off2 = Vector3.Dot(oc, oc) - along * along;
                    float r2 = c.radius * c.radius;
                    if (off2 > r2) continue;
                    float enter = along - (float)Math.Sqrt(r2 - off2);
                    if (enter < 0f || enter > maxDistance || enter >= best) continue;
                    best = enter;
                    hitInfo = new RaycastHit { collider = c };
                }
            return hitInfo.collider != null;
        }
    }
}
