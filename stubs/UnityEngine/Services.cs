// Stand-in for the game engine's static services (UnityEngine): input, log, application,
// scene loading and saved preferences. Scenes asked for and addresses opened are only recorded in Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>The mouse in screen pixels.</summary>
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => Host.keyDown == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel => Host.sceneIndex;
        public static void LoadLevel(int index) => Host.SceneAsked = index;
        public static void LoadLevel(string name) => Host.SceneAsked = name;
        public static void OpenURL(string url) => Host.UrlsOpened.Add(url);
    }

    /// <summary>Saved values, kept for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.SceneAsked = sceneBuildIndex;
    }
}

// Named only in using lines; a namespace reaches another assembly only through a type in it.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker { }
}
