// Stand-in for the Unity engine's value types, assets and static services (time, input, application, screen,
// player prefs, resources, logging).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public static readonly Vector2 zero = new Vector2(0f, 0f);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
        public static readonly Vector3 one = new Vector3(1f, 1f, 1f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            // The comparison here is exact, while Unity's Vector3 equality also treats vectors
            // within a tiny distance of each other as equal.
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return (x, y, z).GetHashCode();
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color white = new Color(1f, 1f, 1f);

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftControl = 306
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int Range(int min, int max)
        {
            return min >= max ? min : rng.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Input
    {
        public static string inputString = string.Empty;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key) || down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(Key(name));
        }

        public static KeyCode Key(string name)
        {
            return name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0') : Enum.Parse<KeyCode>(name, true);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath = ".";
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            Host.pending = index;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            Host.asked.Add("url " + url);
        }

        public static void Quit()
        {
            Host.quit = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            // A missing key throws KeyNotFoundException here, while Unity returns an empty string;
            // values also live only in memory, not on disk.
            return prefs[key];
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads the file named path plus .txt in the Resources folder under dataPath at once and
        /// ignores type, so the asset is a text asset or null; Unity loads in the background and
        /// matches the type.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            return new ResourceRequest { asset = File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null };
        }
    }

    public class ResourceRequest
    {
        public Object asset;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true from here on and no sound plays; in Unity it turns false when
            // the clip ends.
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state;

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            // Only records the state name; duration, layer and time are ignored, and no blending
            // happens.
            state = stateName;
        }
    }
}
