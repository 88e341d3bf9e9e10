// Stand-in for Unity (not Unity itself): values, input, physics parts, preferences and logging.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static float Distance(Vector2 a, Vector2 b)
        {
            return System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        // A negative step moves away from the target.
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta || distance == 0 ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public void Normalize()
        {
            float length = System.MathF.Sqrt(x * x + y * y + z * z);
            this = length > 1e-5f ? this * (1 / length) : default;
        }
    }

    // A turn about z only, in degrees.
    public struct Quaternion
    {
        internal float angle;

        internal Quaternion(float angle)
        {
            this.angle = angle;
        }

        public static Quaternion identity => default;
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Atan2(float y, float x) => System.MathF.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Always the 0.02 step here, where Unity's deltaTime varies from frame to frame outside
        /// FixedUpdate.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { E, F, R }

    public static class Input
    {
        // Host side: the held axes and pointer, and what is down for the next frame.
        public static Vector2 axes;
        public static Vector3 mousePosition;
        internal static HashSet<string> down = new HashSet<string>();

        public static void Press(string keyOrButton)
        {
            down.Add(keyOrButton);
        }

        /// <summary>
        /// Any name but Horizontal reads the vertical axis, and no axis or button name is refused,
        /// where Unity throws for names not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? axes.x : axes.y;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public enum ForceMode2D { Impulse }

    // A body of mass 1 that keeps the velocity that impulses give it.
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity, drag or mass act on this velocity, unlike a dynamic Unity body, which falls
        /// under gravity by default.
        /// </summary>
        internal Vector2 velocity;

        public Vector2 position { get => transform.position; set => transform.position = value; }
        public float rotation { get => transform.rotation.angle; set => transform.rotation = new Quaternion(value); }

        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force;
        }
    }

    // An upright box about the object's position.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // Kept in a file, one "key<tab>value" a line, written at each change.
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, string> values;

        // Host side: chooses the file.
        public static string file { set { path = value; values = null; } }

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static string GetString(string key) => Values.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // The file is written at every change, where Unity writes on Save or on quitting.
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;
        /// <summary>
        /// Unity's maxValue setter clamps the value again; this field does not, so a value set
        /// while maxValue is still 1 stays at 1 after maxValue is raised.
        /// </summary>
        public float maxValue = 1;
        public float value { get => current; set => current = System.Math.Clamp(value, 0, maxValue); }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.Component
    {
        public string text = "";
    }
}
