// Stand-in for the Unity engine, the game's host: its values, saved settings, loading and the
// components the game's scripts touch. Sounds, physics and animations are not played; an
// Animator or Animation keeps only what it was told to play.
using System.Collections.Generic;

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

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f); } }
    }

    public static class Random
    {
        private static System.Random draw = new System.Random();

        public static void InitState(int seed)
        {
            draw = new System.Random(seed);
        }

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return draw.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so this stub never returns maxInclusive, unlike Unity,
            // whose float Range can return the maximum.
            return minInclusive + (float)draw.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        /// <summary>
        /// An empty body: Unity writes the settings to storage here, while this stub keeps them
        /// only in memory.
        /// </summary>
        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Resources
    {
        /// <summary>Missing art: a blank placeholder named after the path's last part.</summary>
        public static Object Load(string path)
        {
            // Unity returns null for a path with no asset; this stub always returns a new object,
            // so nothing loaded is ever missing.
            return new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        /// <summary>Stand-in only: the state it was last told to play.</summary>
        public string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class Animation : Component
    {
        /// <summary>Stand-in only: the clip it was last told to play.</summary>
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
        }
    }

    public class Collider2D : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene active;

        /// <summary>Drops the objects of the scene before.</summary>
        public static void LoadScene(string sceneName)
        {
            // Unity finishes a non-async load in the next frame, but this stub drops the objects
            // and switches the active scene at once.
            MonoBehaviour.DropAll();
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
