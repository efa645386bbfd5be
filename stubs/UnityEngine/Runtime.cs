// Stand-in for the Unity engine's static services, assets and audio, which cannot run here; only
// the members that the game and the start use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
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
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { A, B }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string identifier;

        // There is no browser here, so the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    /// <summary>
    /// Kept as key=value lines in a text file beside the program, so values stay over restarts.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // Like Unity's int overload, max is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class TextAsset
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<path>.json from the program's folder.
        public static T Load<T>(string path) where T : TextAsset, new() =>
            new T { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) };
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>
    /// Blank placeholder for a sound asset: only its name.
    /// </summary>
    public class AudioClip
    {
        public string name;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Blank placeholder for an image asset: only its name.
    /// </summary>
    public class Sprite
    {
        public string name;

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Plays nothing: it only keeps whether its clip is playing until Stop.
    /// </summary>
    public class AudioSource : Component
    {
        public bool mute;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
