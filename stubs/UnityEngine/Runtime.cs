// Stand-in for Unity's runtime services (Time, PlayerPrefs, Input, Debug, Application, Screen) and
// the inspector attributes: only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>A fixed 60 frames a second of game time.</summary>
        public static float deltaTime
        {
            get { return timeScale / 60f; }
        }
    }

    /// <summary>Kept in memory; Save writes every key to the file that Load named.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        /// <summary>Reads the saved keys from the file, if it is there; null keeps nothing on disk.</summary>
        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int split = line.IndexOf('=');
                    values[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }

        public static void Save()
        {
            if (path != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in values)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(path, lines);
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key)
        {
            int value;
            return values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static float GetFloat(string key)
        {
            float value;
            return values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message.ToString());
        }

        public static void LogWarning(object message)
        {
            Engine.Print("warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Print("error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>The player setting; the host sets it.</summary>
        public static string bundleIdentifier = string.Empty;

        public static void OpenURL(string url)
        {
            Engine.Print("open " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        /// <summary>Every scene is local, so every scene is fully there.</summary>
        public static float GetStreamProgressForLevel(int levelIndex)
        {
            return 1;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 768;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
