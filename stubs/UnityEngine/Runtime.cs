// Stand-in for the Unity engine's runtime services and components: time, screen, input, log,
// application, JSON, camera, sprites, audio and 2D physics bodies, as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's persistentDataPath is read-only; this stub lets the host and tests point it at any
    /// folder, and Reset puts back the default.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetKeyUp(KeyCode key) => KeysUp.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " (in " + exception.TargetSite?.DeclaringType?.Name + "." + exception.TargetSite?.Name + ")");
        }
    }

    public enum SystemLanguage
    {
        English,
        German,
        Portuguese,
        Turkish,
        Unknown
    }

    public static class Application
    {
        internal static readonly string DefaultDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");
        static string dataPath = DefaultDataPath;

        /// <summary>
        /// Settable by the host and by tests; the folder is made when it is read, as Unity makes it.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "pt": return SystemLanguage.Portuguese;
                    case "tr": return SystemLanguage.Turkish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static event Action quitting;

        /// <summary>
        /// Only raises quitting here, and the process keeps running, whereas Unity's Quit raises
        /// the same event and then closes the player.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            quitting = null;
            dataPath = DefaultDataPath;
        }
    }

    /// <summary>
    /// The public fields, handed on to System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes and reads public properties that have setters, which
        /// Unity's JsonUtility skips, as it takes fields only.
        /// </summary>
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// A blank placeholder: a name, a size in pixels and pixels per unit.
    /// </summary>
    public class Sprite
    {
        public string name;
        public Rect rect;
        public float pixelsPerUnit;

        public Bounds bounds => new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) };

        public static Sprite Create(string name, float width, float height, float pixelsPerUnit)
        {
            return new Sprite { name = name, rect = new Rect { width = width, height = height }, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag and plays nothing; unlike Unity, a source with no clip still reports
        /// isPlaying as true.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute
    {
    }

    public class AsyncOperation
    {
        internal readonly string SceneName;
        internal int Steps;

        internal AsyncOperation(string sceneName)
        {
            SceneName = sceneName;
        }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
