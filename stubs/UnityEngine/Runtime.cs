// Stands in for the Unity engine (not the engine itself): time, input, camera, assets, sound, prefs, logs and scenes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float realtimeSinceStartup { get { return (float)Engine.now; } }
    }

    public enum KeyCode { Space }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input state, set by the host; the down and up flags last one frame.</summary>
    public static class Input
    {
        static readonly HashSet<int> down = new HashSet<int>(), up = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) down.Add(button);
            else up.Add(button);
        }

        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame() { down.Clear(); up.Clear(); keys.Clear(); }

        internal static void Clear()
        {
            EndFrame();
            mousePosition = new Vector3(0, 0);
            EventSystems.EventSystem.current.pointerOverGameObject = false;
        }
    }

    /// <summary>An orthographic camera over a screen of pixelWidth × pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Objects)
                {
                    Camera c = g.GetComponent<Camera>();
                    // Unlike Unity, the camera's enabled flag and its object's active state go
                    // unchecked; the first tagged camera found in Engine.Objects is returned.
                    if (c != null && g.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // World units per pixel: with size 5 and height 720, 10 / 720 ≈ 0.0139. Unlike Unity,
            // the camera's rect and rotation are ignored, and p.z passes through unchanged instead
            // of being taken as a distance from the camera.
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z));
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>Missing art and sound: a blank placeholder asset named by the path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            // Unity gives null for a path with no asset; here every path yields a new blank
            // object.
            return new T { name = path };
        }
    }

    /// <summary>Keeps what would play, for the host to show.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Engine.SoundsPlayed.Add(clip.name); }
    }

    /// <summary>Kept for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }
    }
}
