// Stand-in for the Unity engine, written for this project: time, input, screen, application, resources, prefs and the plain components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static readonly bool[] down = new bool[3];
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>True in the one frame after the host's press.</summary>
        public static bool GetMouseButtonDown(int button) { return down[button]; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static bool fullScreen { get; internal set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static bool isMobilePlatform { get { return Host.Mobile; } }
        public static string productName { get { return Host.ProductName; } }
        public static string version { get { return Host.Version; } }

        /// <summary>Recorded and printed; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            Host.LastUrl = url;
            Console.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            Host.QuitAsked = true;
            Console.WriteLine("[Quit]");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
    }

    public class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5;
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Host.objects)
                    if (obj.tag == "MainCamera" && obj.activeInHierarchy && obj.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }

        /// <summary>Orthographic, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z + point.z);
        }
    }

    public static class Resources
    {
        /// <summary>The asset the host put under that path, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Host.assets.TryGetValue(path, out Object asset);
            return asset as T;
        }

        /// <summary>Done on the next frame.</summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest { loaded = Load<T>(path) };
            Host.operations.Add(request);
            return request;
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }

        /// <summary>Run at the start of each frame; a scene load goes half way a frame, then is carried out.</summary>
        internal virtual void Advance()
        {
            progress = Math.Min(1, progress + 0.5f);
            if (progress < 1) return;
            Host.LoadNow(scene);
            isDone = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return isDone ? loaded : null; } }

        internal override void Advance()
        {
            progress = 1;
            isDone = true;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }

        /// <summary>Writes the file the host named, each value with its type (i, f or s) in front.</summary>
        public static void Save()
        {
            if (file == null) return;
            Dictionary<string, string> stored = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                stored[pair.Key] = kind + ":" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
            File.WriteAllText(file, JsonSerializer.Serialize(stored));
        }

        internal static void Load()
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)))
            {
                string text = pair.Value.Substring(2);
                values[pair.Key] = pair.Value[0] == 'i' ? int.Parse(text, CultureInfo.InvariantCulture)
                    : pair.Value[0] == 'f' ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public AudioClip clip;

        public void Play() { }

        /// <summary>Records the clip it played.</summary>
        public void PlayOneShot(AudioClip clip) { Host.LastSound = clip.name; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
        public void MoveRotation(Quaternion angle) { transform.rotation = angle; }
    }
}
