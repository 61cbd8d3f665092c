// Stands in for the Unity engine: time, input, saves, physics against a flat ground, and the engine's small components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// Only P exists in this stub, unlike Unity's full KeyCode list.
    /// </summary>
    public enum KeyCode
    {
        P
    }

    // The host sets these each frame.
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float unscaledDeltaTime;
    }

    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // The scene asked for; the host loads it.
        public static string levelRequested;

        public static void LoadLevel(string name)
        {
            levelRequested = name;
        }
    }

    // Kept in a plain file of key=value lines, so a save outlives the program.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static void Change(Action<Dictionary<string, string>> change)
        {
            Dictionary<string, string> prefs = Read();
            change(prefs);
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static float GetFloat(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static void SetString(string key, string value)
        {
            Change(p => p[key] = value);
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteKey(string key)
        {
            Change(p => p.Remove(key));
        }

        public static void DeleteAll()
        {
            Change(p => p.Clear());
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // The ground is the plane y = 0.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            float distance = direction.y == 0 ? -1 : -origin.y / direction.y;
            hit = new RaycastHit { point = origin + distance * direction };
            return distance >= 0;
        }
    }

    public class Collider : Component
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// This stub only sets the flag, and nothing clears it; Unity plays the clip and reports
        /// isPlaying false once it ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }
}
