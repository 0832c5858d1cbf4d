// Stand-in for the Unity engine's values, services and components that the game's scripts call:
// plain replacements that keep their state, and print a line for what a player would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        // As in Unity, vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
        public static void LogError(object message) => Engine.Print("[error] " + message);
    }

    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // A key press lasts one frame; touches are the ones the start or a test holds in Engine.touches.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.IsDown(key);
        public static int touchCount => Engine.touches.Count;
        public static Touch GetTouch(int index) => Engine.touches[index];
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) => Engine.LoadLevel(name);

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Print("[app] quit");
        }

        public static void OpenURL(string url) => Engine.Print("[app] open URL " + url);
    }

    /// <summary>
    /// Kept in a plain key=value text file, one a line, that Open names; null keeps them in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) { return; }
            foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
            {
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;

        public static void Save()
        {
            // With no file named, Save writes nothing and the values last only until the next
            // Open, where Unity writes them to the platform's storage.
            if (file != null) { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
        }
    }

    // Reads from the Resources folder beside the program; null where there is no file.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var dir = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)));
            if (!dir.Exists || dir.GetFiles(Path.GetFileName(path) + ".*").Length == 0) { return null; }
            // Only whether some file of that name exists is checked, and the object returned is
            // new and empty and named with the whole path given, where Unity loads the asset's
            // content and names it by its file name alone.
            return new T { name = path };
        }
    }

    /// <summary>
    /// A local platform: sign-in succeeds, reported progress is kept and listed.
    /// </summary>
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Engine.Print("[social] signed in");
                callback(true);
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Engine.Print($"[social] {achievementID} reported at {progress}%");
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Engine.Print("[social] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Select(a => $"{a.Key} {a.Value}%"))));
        }

        internal static void Reset()
        {
            localUser = new LocalUser();
            achievements.Clear();
        }
    }

    public class Texture2D : Object { }
    public class AudioClip : Object { }
    public class Canvas : Behaviour { }
    public class CanvasRenderer : Component { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public void Play() => Sound(clip, loop ? " (loop)" : "");
        public void PlayOneShot(AudioClip clip) => Sound(clip, "");

        void Sound(AudioClip played, string how)
        {
            Engine.Print($"[sound] {name}: {played?.name}{how}{(mute || AudioListener.volume == 0f ? " (muted)" : "")}");
        }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) => Engine.Print($"[animator] {this.name}: {name} = {value}");
    }
}
