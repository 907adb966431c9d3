// Stand-in for the Unity engine, which is not rebuilt here: only the members MainScript and the
// start (example/Program.cs) call, doing plainly what the engine does for them. Art is a blank
// placeholder (a sprite is a name), a sound is a printed line, and the player loop is driven by
// the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    /// <summary>A placeholder for the art: a name only.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        /// <summary>A new object belongs to the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            SceneManager.loaded.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>The components of type T, in the order they were added.</summary>
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public static GameObject Find(string name) { return SceneManager.loaded.Find(o => o.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Canvas : Behaviour
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield; the player loop resumes it at the end of each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) PlayerLoop.coroutines.Add(routine);
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AudioSource : Component
    {
        public void Play() { Console.WriteLine("[sound] " + name); }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            string[] pair = line.Split('=');
                            prefs[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static int GetInt(string key) { return Prefs.GetValueOrDefault(key); }

        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }

        public static void DeleteAll() { Prefs.Clear(); Save(); }

        private static void Save() { File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class Time
    {
        /// <summary>Scaled game time at the start of the frame.</summary>
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        private static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key) { return pressed == key; }

        /// <summary>The host presses a key; it reads as down during the next frame.</summary>
        public static void Press(KeyCode key) { pressed = key; }

        internal static void Release() { pressed = null; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>An int from min to max - 1.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool hasQuit { get; private set; }

        public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }

        public static void Quit() { Console.WriteLine("[quit]"); hasQuit = true; }
    }

    /// <summary>
    /// One frame of the Unity player: Start on each MonoBehaviour not yet started, Update on each
    /// enabled one, coroutines resumed, then the key press cleared and the clock advanced.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void RunFrame()
        {
            MonoBehaviour[] behaviours = SceneManager.loaded.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled)) Send(behaviour, "Update");
            coroutines.RemoveAll(routine => !routine.MoveNext());
            Input.Release();
            Time.time += Time.timeScale / 60f;
        }

        /// <summary>Calls the behaviour's method of that name, private or not, as Unity does.</summary>
        internal static void Send(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    /// <summary>
    /// A small model of the Android calls the script makes: an intent records its action, type and
    /// extras, a chooser wraps it, and the activity shows the share sheet.
    /// </summary>
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>setAction, setType and putExtra on an intent; each returns the intent.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction": fields["action"] = args[0]; break;
                case "setType": fields["type"] = args[0]; break;
                case "putExtra": fields[(string)args[0]] = args[1]; break;
                default: throw new NotSupportedException(className + "." + methodName);
            }
            return (T)(object)this;
        }

        /// <summary>startActivity on the activity: shows the chooser's share sheet.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName != "startActivity") throw new NotSupportedException(className + "." + methodName);
            AndroidJavaObject chooser = (AndroidJavaObject)args[0];
            AndroidJavaObject intent = (AndroidJavaObject)chooser.fields["android.intent.extra.INTENT"];
            string title = (string)chooser.fields["android.intent.extra.TITLE"];
            if ((string)intent.fields.GetValueOrDefault("action") != "android.intent.action.SEND")
            {
                Console.WriteLine("[share] " + title + ": no app can perform this action");
                return;
            }
            Console.WriteLine("[share] " + title + ": " + intent.fields.GetValueOrDefault("type") +
                ", subject \"" + intent.fields.GetValueOrDefault("android.intent.extra.SUBJECT") +
                "\", text \"" + intent.fields.GetValueOrDefault("android.intent.extra.TEXT") + "\"");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// UnityPlayer.currentActivity, and Intent's constants by Android's names: ACTION_SEND is
        /// android.intent.action.SEND, EXTRA_TEXT is android.intent.extra.TEXT.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)currentActivity;
            string[] parts = fieldName.Split('_', 2);
            if (className != "android.content.Intent" || (parts[0] != "ACTION" && parts[0] != "EXTRA")) throw new NotSupportedException(className + "." + fieldName);
            return (T)(object)("android.intent." + parts[0].ToLowerInvariant() + "." + parts[1]);
        }

        /// <summary>Intent.createChooser(intent, title): a chooser intent that wraps the intent.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className != "android.content.Intent" || methodName != "createChooser") throw new NotSupportedException(className + "." + methodName);
            AndroidJavaObject chooser = new AndroidJavaObject(className);
            chooser.fields["action"] = "android.intent.action.CHOOSER";
            chooser.fields["android.intent.extra.INTENT"] = args[0];
            chooser.fields["android.intent.extra.TITLE"] = args[1];
            return (T)(object)chooser;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> loaded = new List<GameObject>();

        /// <summary>The host registers the builder of each scene by its name.</summary>
        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        /// <summary>Drops the loaded scene, builds the named one, then calls Awake on its MonoBehaviours.</summary>
        public static void LoadScene(string sceneName)
        {
            loaded.Clear();
            builders[sceneName]();
            foreach (MonoBehaviour behaviour in loaded.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray()) PlayerLoop.Send(behaviour, "Awake");
        }
    }
}
