// Stand-in for the rest of the Unity engine API that src/ calls: time, logging, saved settings,
// device calls, input, audio, animation, assets and terrain. Sound and pictures are not made;
// a device call prints one line saying what a device would do (Host.Said keeps it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This is a plain settable field here. In Unity, deltaTime is read-only and the engine
        /// sets it each frame.
        /// </summary>
        public static float deltaTime;
        public static float time { get { return (float)Host.time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e)
        {
            Host.Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }
        /// <summary>
        /// This draws nothing here. In Unity, it draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Ints, floats and strings kept for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory and are lost when the process ends, unlike Unity, which saves them
        /// to disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Host.Say("device: open " + url); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Host.Say("device: vibrate"); }
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int vSyncCount;
        public static int antiAliasing;
        /// <summary>
        /// applyExpensiveChanges is ignored here. In Unity, it decides whether costly changes such
        /// as anti-aliasing are applied.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
            Host.Say("device: quality level " + index);
        }
        public static int GetQualityLevel() { return level; }
    }

    public static class RenderSettings
    {
        static Material sky;
        public static Material skybox
        {
            get { return sky; }
            set
            {
                sky = value;
                if (value != null) Host.Say("device: skybox " + value.name);
            }
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here. In Unity, it is drawn above the field in the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        /// <summary>
        /// This does nothing here. In Unity, it switches the Animator to the named state.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class AsyncOperation
    {
        internal int buildIndex;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        /// <summary>The first enabled terrain on an active object.</summary>
        public static Terrain activeTerrain
        {
            get { return Host.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Terrain>()).FirstOrDefault(t => t != null && t.enabled); }
        }
    }

    public class TerrainData : Object
    {
        float[,,] maps = new float[0, 0, 0];
        public Vector3 size;
        public int alphamapWidth { get { return maps.GetLength(1); } }
        public int alphamapHeight { get { return maps.GetLength(0); } }
        public int alphamapLayers { get { return maps.GetLength(2); } }

        /// <summary>The weights of each layer for the cells [y, x, layer] of that area.</summary>
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var result = new float[height, width, alphamapLayers];
            for (int i = 0; i < height; i++)
                for (int j = 0; j < width; j++)
                    for (int l = 0; l < alphamapLayers; l++) result[i, j, l] = maps[y + i, x + j, l];
            return result;
        }

        /// <summary>Writes the cells at (x, y), growing the map to hold them.</summary>
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            int h = Math.Max(alphamapHeight, y + map.GetLength(0)), w = Math.Max(alphamapWidth, x + map.GetLength(1));
            var grown = new float[h, w, Math.Max(alphamapLayers, map.GetLength(2))];
            for (int i = 0; i < alphamapHeight; i++)
                for (int j = 0; j < alphamapWidth; j++)
                    for (int l = 0; l < alphamapLayers; l++) grown[i, j, l] = maps[i, j, l];
            for (int i = 0; i < map.GetLength(0); i++)
                for (int j = 0; j < map.GetLength(1); j++)
                    for (int l = 0; l < map.GetLength(2); l++) grown[y + i, x + j, l] = map[i, j, l];
            maps = grown;
        }
    }
}
