// Stand-in for the Unity engine: application, scenes, time, input and saved settings, written from
// the calls the game's scripts make. Scene loads take effect at the end of the frame (Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static string identifier = "com.Company.ProductName";
        /// <summary>Every URL opened, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static int loadedLevel => Host.sceneIndex;
        public static void LoadLevel(string name) => Host.LoadAtEndOfFrame(Host.IndexOf(name));
        public static void LoadLevel(int index) => Host.LoadAtEndOfFrame(index);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation { sceneIndex = Host.IndexOf(name) };
            Host.loading = operation;
            return operation;
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit() => Console.WriteLine("Quit");
    }

    /// <summary>Its progress rises by a quarter each frame; the frame after it reaches 1 the scene switches.</summary>
    public class AsyncOperation
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1;
        public static float time => (float)Host.clock;
    }

    public enum KeyCode { None, A, B, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        /// <summary>True in the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>Stands in for the Android device's Java objects: each object keeps the calls made on it.</summary>
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>Builder calls such as Intent.setAction give back the object itself.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args) => calls.Add((methodName, args));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>Android's own values for the Intent fields, and the player's one activity.</summary>
        public T GetStatic<T>(string fieldName) => (T)(fieldName switch
        {
            "ACTION_SEND" => "android.intent.action.SEND",
            "EXTRA_SUBJECT" => "android.intent.extra.SUBJECT",
            "EXTRA_TEXT" => "android.intent.extra.TEXT",
            "currentActivity" => (object)currentActivity,
            _ => throw new ArgumentException(className + " has no static " + fieldName),
        });
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
